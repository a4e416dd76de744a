/*
 * Places a marker sprite on the map. It starts hidden at zero alpha, then SetPointer moves it
 * beside the current map target at that target's focus position and plays its clip.
 */
using UnityEngine;

public class Pointer : MonoBehaviour {
	public const float ALPHA=0.6f;
	[HideInInspector]
	private SpriteRenderer _sprite;
	private Animation _anim;

	private void Start(){
		_sprite = GetComponent<SpriteRenderer>();
		_anim = GetComponent<Animation>();
		Clear();
	}

	public void Clear(){
		_sprite.color = new Color(1,1,1,0);
	}

	public void SetPointer(Vector2 pos){
		transform.parent = o.map.Target().transform.parent;
		transform.localPosition = o.map.LocalPos(pos,o.d.Focus(o.map.Target()._type));
		_anim["pointer"].speed = 1;
		_anim.Play();
	}
}
