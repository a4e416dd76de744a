/*
 * Turns its GameObject into a debug button on the UI layer. With first_forward set, pressing it
 * shows the first-forward image while held, and that image hides on release or when the pointer
 * drags off. Otherwise, releasing on it calls o.ui.Delete and resets Steam achievements.
 */
using UnityEngine;

public class OriginDebug : MonoBehaviour {
	public static bool debug_first_forward = false;
	public bool first_forward;

	private void Update(){
		if(Input.GetMouseButtonUp(0)){
			// A release counts only if it lands on this same object; the static flag stops a
			// second hide call.
			Vector2 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			GameObject hit = Utils.GetObject(o.camera_ui,pos,UI.MASK_UI);
			if(hit == gameObject){
				if(first_forward){
					if(debug_first_forward){
						o.ui.ShowFirstForwardImg(false);
						debug_first_forward = false;
					}
				}else{
					o.ui.Delete();
					SteamWrapper.ResetAchievement ();
				}
			}
		}else if(Input.GetMouseButtonDown(0)){
			if(first_forward){
				Vector2 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
				GameObject hit = Utils.GetObject(o.camera_ui,pos,UI.MASK_UI);
				if(hit == gameObject){
					o.ui.ShowFirstForwardImg(true);
					debug_first_forward = true;
				}
			}
		}else if(Input.GetMouseButton(0)){
			if(first_forward){
				Vector2 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
				GameObject hit = Utils.GetObject(o.camera_ui,pos,UI.MASK_UI);
				if(hit != gameObject){
					if(debug_first_forward){
						o.ui.ShowFirstForwardImg(false);
						debug_first_forward = false;
					}
				}
			}
		}
	}
}
