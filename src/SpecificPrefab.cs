/*
 * Drives a spawned prefab that either plays an animation or reveals a piece of text, then destroys
 * itself when finished. With an invoker set, it always destroys itself and notifies the invoker.
 * Without one, it destroys itself only when destroy_type is AUTO.
 */
using UnityEngine;


public class SpecificPrefab : Module {
	//====================
	// Define Setting
	//====================
	public enum eTYPE {
		ANIMATION = 0,
		TEXT,

		IGNORE = -1,	// 特殊処理用
	}

	public enum eDESTROY {  
		INVOKER = 0,
		AUTO,
	}

	//====================
	// Editor List
	//====================
	public eTYPE type;
	public eDESTROY destroy_type;
	public int vases_text_index;
	public float text_destroy_limit;

	//====================
	// External List
	//====================
	CustomText custom_text;

	Animation anim;
	Animator animator;

	// 呼び出し主
	Module	invoker;

	public void Set(Module _invoker, string animation_name=null) {
		// Animation
		invoker = _invoker;
		// A legacy Animation takes priority. An Animator state is played only when an animation
		// name is given.
		anim = GetComponent<Animation>();
		if ( anim != null ) {
			anim.Play();
		} else {
			animator = GetComponent<Animator>();
			if ( animator != null && animation_name != null ) {
				Utils.Play(animator, animation_name, 1f);
			}
		}


		//  If there is a TextManager.
		if ( type == eTYPE.TEXT ) {
			custom_text = GetComponent<CustomText>();
			custom_text.Init();
			custom_text.Clear(0f);
			// Passes this object as the timing receiver.
			custom_text.SetTiming(this, 0.1f, 1f, text_destroy_limit);
			custom_text.Read(o.ts.VasesText(vases_text_index), o.ts.VasesTextSize(vases_text_index));
		}
	}

	void Update() {
		if ( type == eTYPE.ANIMATION ) {
			// If neither animation component exists, IsPlaying is false, so the prefab finishes on
			// its first Update.
			if ( IsPlaying() == false ) {
				if ( invoker != null ) {
					// Destroy takes effect at the end of the frame, so the invoker still receives
					// a live object.
					Destroy(gameObject);
					invoker.FinishedSpecificPrefab(this);
				} else {
					if ( destroy_type == eDESTROY.AUTO ) {
						Destroy(gameObject);
					}
				}
			}
		}
	}

	private bool IsPlaying() {
		if ( anim != null ) {
			return anim.isPlaying;
		} else if ( animator != null ) {
			return Utils.IsPlaying(animator);
		}
		return false;
	}

	// 文字描画の終了
	public override void FinishedRead() {
		// The text counterpart of the animation check in Update, applying the same invoker and
		// AUTO rules.
		if ( type == eTYPE.TEXT ) {
			if ( invoker != null ) {
				Destroy(gameObject);
				invoker.FinishedSpecificPrefab(this);
			} else {
				if ( destroy_type == eDESTROY.AUTO ) {
					Destroy(gameObject);
				}
			}
		}
	}

	// アニメーション終了時
	public void HeroScorch() {
		o.GetHero().Scorch();
	}
}
