/*
 * Runs a narration box as a state machine advanced each frame in Update. SetNarration arms INIT
 * with a delay; after it, the first page is read in and the open clip plays. START waits for that
 * clip, DISP waits for input, and Touched or BackKey play the clip backwards and pick NEXT for
 * another page or END to close. Init must run first, since every other step uses the child
 * components it looks up.
 */
using UnityEngine;

public class Narration : Module {

	public enum eSTATE{
		NONE = -1,
		INIT = 0,
		START,
		DISP,
		NEXT,
		END,
	}
	
	private const string ANIM_NARRATION = "narration";
	
	private string anim_name = ANIM_NARRATION;
	public bool visible;
	
	public eSTATE state = eSTATE.NONE;

	private Animation anim;
	private CustomText text;
	private SpriteRenderer arrow;
	private Animation arrow_anim;
	private Color default_color;

	private Module invoker;
	private Data.eEVENT events;

	private int queue_index=-1;
	private float _elapsed_time;
	private float _delay_limit;
	private int data_index;
	private int text_index;

	private void Update(){
		switch(state){
		case eSTATE.NONE: break;

		case eSTATE.INIT:
			// The delay is scaled by the game's time speed, so at time_speed 2 a 1 s delay passes
			// after 0.5 s of real time.
			_elapsed_time += Time.deltaTime * o.d.time_speed;
			if(_elapsed_time >= _delay_limit){
				_delay_limit = 0;
				_elapsed_time = 0;
				state = eSTATE.START;
				text.Clear(0);
				text.ReadAll(o.ts.NarrationText(data_index,0),1,o.ts.NarrationSize(data_index));
				SetAnimation(true,ANIM_NARRATION);
				o.sound.PlaySystem(SoundListener.eSYSTEM_SE.NARRATION);
			}
			break;
		case eSTATE.START:
			if(!anim.isPlaying) state = eSTATE.DISP;
			if(!arrow_anim.isPlaying && arrow_anim.gameObject.activeSelf){
				// Last-page check: with three pages NarrationTextLength is 3, so index 2 plays
				// arrow_end and indices 0 and 1 play arrow_next.
				if(text_index >= (o.ts.NarrationTextLength(data_index)-1)){
					arrow_anim.Play("arrow_end");
				}else{
					arrow_anim.Play("arrow_next");
				}
			}
			break;
		case eSTATE.DISP: break;
		case eSTATE.NEXT:
			// Waits for the reversed clip started by Touched or BackKey to finish closing before
			// reading the next page and replaying the clip forward.
			if(!anim.isPlaying){
				text.ReadAll(o.ts.NarrationText(data_index,text_index),1,o.ts.NarrationSize(data_index));
				SetAnimation(true,anim_name);
				state = eSTATE.START;
			}
			break;
			
		case eSTATE.END:
			if(!anim.isPlaying){
				text.Clear(0.5f);
				state = eSTATE.NONE;
				visible = false;

				// invoker is cleared after the callback, so FinishedNarration fires once per
				// narration with the stored event and queue index.
				if(invoker != null) {
					invoker.FinishedNarration(events,queue_index);
					invoker = null;
				}
			}
			break;
		}

	}

	public void Init(){
		text = transform.Find("text").gameObject.GetComponent<CustomText>();
		text.Init();
		text.Clear(0);
		arrow = transform.Find("arrow_bg").gameObject.GetComponent<SpriteRenderer>();
		GameObject go_arrow = arrow.transform.Find("arrow").gameObject;
		arrow_anim = go_arrow.GetComponent<Animation>();
		arrow_anim.Stop();
		anim = GetComponent<Animation>();
		// Playing the clip backwards from time 0 leaves the box in its closed pose at start-up.
		anim[ANIM_NARRATION].time = 0;
		anim[ANIM_NARRATION].speed = -1;
		anim.Play(ANIM_NARRATION);
	}

	public void Clear(){
		visible = false;
		text.Clear(0);
		state = eSTATE.NONE;
	}

	/// <summary>
	/// Calls the short overload first because it resets invoker to null; the caller's values are
	/// stored only after it returns.
	/// </summary>
	public void SetNarration(int index,float delay_time,Module _invoker,Data.eEVENT _event,int _queue_index=-1){
		SetNarration(index,delay_time);
		invoker = _invoker;
		queue_index = _queue_index;
		events = _event;
		_delay_limit = delay_time;
	}
	public void SetNarration(int index,float delay_time){
		invoker = null;
		state = eSTATE.INIT;
		data_index = index;
		text_index = 0;
		_elapsed_time = 0;
		_delay_limit = delay_time;
		visible = true;
	}

	private void SetAnimation(bool disp,string anim_name){
		if(disp){
			anim[anim_name].time = 0f;
			anim[anim_name].speed = 1;
			
		}else{
			// Reverse play starts 0.3 s into the clip and runs back toward 0.
			anim[anim_name].time = 0.3f;
			anim[anim_name].speed = -1;
			arrow_anim.Stop(anim_name);
		}
		anim.Play(anim_name);
	}

	/// <summary>
	/// Acts only in DISP and only when the UI hit is named arrow_bg. It returns true when the touch
	/// was used. text_index is advanced here, so NEXT reads the following page.
	/// </summary>
	public bool Touched(Vector2 pos){
		if(state == eSTATE.DISP){
			GameObject hit = Utils.GetObject(o.camera_ui,pos,UI.MASK_UI);
			if(hit != null && hit.name == "arrow_bg"){
				SetAnimation(false,ANIM_NARRATION);
				if(text_index >= (o.ts.NarrationTextLength(data_index)-1)){
					state = eSTATE.END;
				}else{
					state = eSTATE.NEXT;
					text.Clear(0);
					text_index++;
				}
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Same page advance as Touched, but with no hit test, so any back key press in DISP moves on.
	/// </summary>
	public bool BackKey(){
		if(state == eSTATE.DISP){
			SetAnimation(false,ANIM_NARRATION);
			if(text_index >= (o.ts.NarrationTextLength(data_index)-1)){
				state = eSTATE.END;
			}else{
				state = eSTATE.NEXT;
				text.Clear(0);
				text_index++;
			}
			return true;
		}
		return false;
	}

}
