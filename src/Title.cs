/*
 * Runs the title screen and its opening sequence through the states NONE, OPENING, TITLE and
 * READY. OpeningRoll creates a text object and starts doOpeningRoll, which waits, plays sounds and
 * shows each title text page, then switches the BGM and shows the title through SetTitle.
 * ShowTitleLogo cuts the roll short, plays the hide animation and moves to TITLE. In READY it
 * instead enables the collider, and HideTitleLogo disables it again. Every wait is split into ten
 * steps, each of which checks the static skip flag.
 */
using UnityEngine;
using System.Collections;

public class Title : Module {
	public enum eSTATE {
		NONE,
		OPENING,
		TITLE,
		READY
	}
	public eSTATE state;

	// OPENING
	private static readonly float[] tWAIT_TIME = {
		2, 4, 4,
		2, 2, 2, 2
	};
	/// <summary>
	/// Clip to play after each page; -1 plays nothing.
	/// </summary>
	private static readonly int[] audio_index = {
		-1, -1, 2,
		4, 5, -1, -1
	};

	public CustomText text_prefab;
	public AudioClip[] audio_clip;
	/// <summary>
	/// Static, so a skip request stays set until some wait loop consumes it, even across instances.
	/// </summary>
	private static bool skip = false;

	public Sprite logo_sprite;
	public Sprite logo_sprite_en;

	private CustomText text;
	private Animation logo;
	private AudioSource audio;

	private Coroutine fadein_coroutine = null;


	public void Init() {
		audio = GetComponent<AudioSource>();
		logo = GetComponent<Animation>();

		SetLogo();

		logo["title"].time = 0f;
		logo["title"].speed = -1f;
		logo.Play("title");

		state = eSTATE.NONE;
	}

	public void SetLogo() {
		SpriteRenderer logo_img = logo.transform.FindChild("logo").GetComponent<SpriteRenderer>();

		// The English logo uses its own sprite with a smaller scale and a small offset; other
		// languages use the default sprite at 0.5 scale.
		if(o.d.lang == Data.eLANG.EN) {
			logo_img.sprite = logo_sprite_en;
			logo_img.transform.localScale = new Vector3(0.35f, 0.35f, 1f);
			logo_img.transform.localPosition = new Vector3(-0.011f, 0.05f, 0f);
		} else {
			logo_img.sprite = logo_sprite;
			logo_img.transform.localScale = new Vector3(0.5f, 0.5f, 1f);
			logo_img.transform.localPosition = new Vector3(0f, 0f, 0f);
		}
	}
	
	public void SetTitle() {
		logo["title"].time = 0f;
		logo["title"].speed = 1f;
		logo.Play("title");
		AudioPlay(3, false);

		SetLogo();
	}
	
	public void EndTitle() {
		state = eSTATE.TITLE;
	}
	
	public void OpeningRoll() {
		state = eSTATE.OPENING;

		text = Instantiate(text_prefab, transform, false) as CustomText;
		text.Init();
		text.Clear(0f);
		text.SetTiming(null, 0.1f, 0.1f, -1f);
		StartCoroutine("doOpeningRoll");
	}

	/// <summary>
	/// Stopping the coroutine by name matches how it was started; the text object is destroyed so a
	/// later roll makes a fresh one.
	/// </summary>
	void EndOpeningRoll() {
		StopCoroutine("doOpeningRoll");
		
		if(text != null) {
			Destroy(text.gameObject);
			text = null;
		}
	}

	public void ShowTitleLogo(bool early = false) {
		SetLogo();

		if (state != eSTATE.READY) {
			EndOpeningRoll();

			// Early jumps the hide animation to its final frame. Otherwise it plays from the start
			// at double speed.
			if (early) {
				logo["title_hide"].normalizedTime = 1f;
				logo["title_hide"].speed = 1f;
			}
			else {
				logo["title_hide"].normalizedTime = 0f;
				logo["title_hide"].speed = 2f;
			}
			logo.Play("title_hide");
			EndTitle();
		} else {
			BoxCollider2D col = GetComponent<BoxCollider2D>();
			col.enabled = true;
		}
	}

	public void HideTitleLogo() {
		if (state != eSTATE.READY) {
			logo["title_hide"].normalizedTime = 1f;
			// Plays the hide animation backwards from its end, which reverses ShowTitleLogo's
			// hide.
			logo["title_hide"].speed = -1.5f;
			logo.Play("title_hide");
		} else {
			BoxCollider2D col = GetComponent<BoxCollider2D>();
			col.enabled = false;
		}
	}

	public void Ready() {
		logo["title_ready"].normalizedTime = 1f;
		logo["title_ready"].speed = -1.5f;
		logo.Play("title_ready");

		state = eSTATE.READY;
		AudioPlay(0, false);
	}

	private IEnumerator doOpeningRoll() {
		for(int i=0; i<10; i++) {
			yield return new WaitForSeconds(0.3f);

			// A skip ends only the current ten-step wait and clears the flag, so each further skip
			// jumps one more stage: 10 × 0.3 s = 3 s here.
			if(skip) {
				skip = false;
				break;
			}
		}

		AudioPlay(1, false);
		
		for(int i=0; i<10; i++) {
			yield return new WaitForSeconds(0.3f);
			
			if(skip) {
				skip = false;
				break;
			}
		}

		for (int i=0; i<o.ts.TitleTextLength(); i++) {
			// Each page stays up for ten steps of 0.6 s, 6 s in all, unless skipped.
			text.ReadAll(o.ts.TitleText(i), 2f, 0f);

			for(int j=0; j<10; j++) {
				yield return new WaitForSeconds(0.6f);

				if(skip) {
					skip = false;
					break;
				}
			}
			text.Clear(0.5f);

			// The entry is divided twice, so an entry of 2 gives 0.2 s in total: ten waits of 0.02
			// s.
			float time = tWAIT_TIME[i] / 10f;
			for(int j=0; j<10; j++) {
				yield return new WaitForSeconds(time / 10f);
				
				if(skip) {
					skip = false;
					break;
				}
			}

			if (audio_index[i] != -1) {
				AudioPlay(audio_index[i], false);
			}
		}

		o.sound.ChangeBGM(SoundListener.eBGM.FIELD, 0f, true);
		
		for(int i=0; i<10; i++) {
			yield return new WaitForSeconds(0.2f);
			
			if(skip) {
				skip = false;
				break;
			}
		}

		SetTitle();
	}
	
	public void AudioPlay(int index, bool loop) {
		// Switching clips cuts off any sound still playing on this source.
		audio.clip = audio_clip[index];

		if(fadein_coroutine != null) {
			StopCoroutine(fadein_coroutine);
		}

		audio.Play();
	}
	 	
	public void SetSkip() {
		skip = true;
	}
}
