/*
 * Shows one notice popup at a time. The static SetNotice destroys any current popup, instantiates
 * the notice prefab under the UI camera and keeps it in a static field. Each touch or back key
 * shows the next text line for the type. When no lines are left, the clip plays in reverse, and
 * Update then destroys the popup and calls the invoker's FinishedNotice.
 */
using UnityEngine;

public class Notice : Module {
	private const string CLIP_NOTICE="notice";
	private const string CLIP_NOTICE_MINI="notice_mini";
	/// <summary>
	/// Indexed by (int)eTYPE, so it needs an entry for each type before MAX; all of them currently
	/// use the mini clip.
	/// </summary>
	private static readonly string[] tCLIP_TABLE = {
			CLIP_NOTICE_MINI,
			CLIP_NOTICE_MINI,
			CLIP_NOTICE_MINI,
			CLIP_NOTICE_MINI,
			CLIP_NOTICE_MINI,
			CLIP_NOTICE_MINI,
			CLIP_NOTICE_MINI,
			CLIP_NOTICE_MINI,
		};

	public enum eTYPE{
		GET_VASES,
		FISHING_FAILED,
		FISHING_FISH_FAT,
		FISHING_FISH_MINI,
		OPEN_BASEMENT,
		PUT_AX,
		CURSE_OFF,
		LIHGT_UP,
		MAX,
	}

	private eTYPE type;
	private static Notice notice;

	private Module invoker;
	private int queue_index;
	private Animator animator;

	private CustomText text;
	private int text_index;
	private bool finished;

	public static void SetNotice(eTYPE type,Module _invoker,int _queue_index){
		if(notice != null){
			Destroy(notice.gameObject);
		}
		string path = "prefabs/notice";
		GameObject prefab = (GameObject)Resources.Load(path);
		GameObject go = (GameObject)Instantiate(prefab,o.camera_ui.transform,false);

		notice = go.GetComponent<Notice>();
		notice.Init(type,_invoker,_queue_index);
	}
	
	private void Init(eTYPE _type,Module _invoker,int _queue_index){
		type = _type;
		invoker = _invoker;
		queue_index = _queue_index;
		animator = GetComponent<Animator>();
		text = transform.FindChild("desc").GetComponent<CustomText>();
		text.Init();
		finished = false;
		UpdateText();
		StartAnimation();
		o.sound.SystemOneShot(SoundListener.eSYSTEM_SE.NOTICE);
	}
	
	private void Update(){
		// finished is set only after the last line has been shown, so the popup stays up until
		// that happens and the reverse playback ends.
		if(finished && !Utils.IsReversePlaying(animator)){
			Destroy(gameObject);
			// The static reference is cleared before the callback, so IsShowing already reports
			// false when FinishedNotice runs.
			notice = null;
			finished = false;
			if(invoker != null) {
				invoker.FinishedNotice(type,queue_index);
			}
		}
	}

	private bool UpdateText(){
		// text_index starts at 0 on each new instance and is never reset, so each popup walks its
		// lines once; false means none were left.
		if(text_index < o.ts.NoticeTextLength(type)){
			text.ReadAll(o.ts.NoticeText(type,text_index),1,o.ts.NoticeTextSize(type));
			text_index++;
			return true;
		}
		return false;
	}

	private void StartAnimation(){
		Utils.Play(animator,tCLIP_TABLE[(int)type],1f);
	}

	private void EndAnimation(){
		Utils.Reverse(animator,tCLIP_TABLE[(int)type],1f);
	}

	/// <summary>
	/// Returns true whenever a notice exists, so the caller stops handling the touch; the popup
	/// advances or closes wherever the touch landed.
	/// </summary>
	public static bool TouchNotice(GameObject obj){
		if(notice != null){
			if(!notice.UpdateText()){
				notice.finished = true;
				notice.EndAnimation();
			}
			return true;
		}
		return false;
	}

	public static bool BackKey(){
		if(notice != null){
			if(!notice.UpdateText()){
				notice.finished = true;
				notice.EndAnimation();
			}
			return true;
		}
		return false;
	}

	public static bool IsShowing(){
		return notice != null;
	}

}
