/*
 * Plays background music and sound effects from three AudioSources on this object. The first two
 * take turns as BGM players, so one track can fade out while the next fades in, and the third
 * plays system, box and effect sounds. bgm_audio_index marks the active BGM player, and the
 * current track is stored through o.d so Init can resume it after a map change. At most one
 * fade-in and one fade-out coroutine are tracked at a time.
 */
using UnityEngine;
using System.Collections;

public class SoundListener : Module {
	//====================
	// Define Setting
	//====================
	public enum eBGM {
		/// <summary>
		/// NONE has no clip, so clip_bgm is indexed with type - 1: FIELD uses clip_bgm[0].
		/// </summary>
		NONE = 0,
		FIELD,
		MEMORY,
		WITCH,
		LAST,
		TITLE,
		SEISMIC,
		THIEF,
		VASES,
		TRUE_END,
		BASEMENT,
		SOUNDLESS,
		MAX,
	}

	public enum eSYSTEM_SE { 
		TITLE_TO_GAME = 0,
		NARRATION,
		TALK_RESUME,
		FLASH_BACK,
		HEART_BEAT,
		INFO,
		NOTICE,
		MAX,
	};

	public enum eBOX_SE {
		OPEN = 0,
		SHOWING,
		CATEGORY_CHG,
		CONTENTS_DESC,
		TAP,
		DESIDE,
		CURSOR,
		POPUP,
		ERROR,
		TARGET,
		BOOK,
		MAX,
	};

	public enum eEFFECT {
		CURSE = 0,
		BELL,
		DESTROY,
		TALK,
		MAX,
	};

	//====================
	// Editor List
	//====================
	public AudioClip[] clip_bgm = new AudioClip[(int)eBGM.MAX];
	public AudioClip[] clip_system = new AudioClip[(int)eSYSTEM_SE.MAX];
	public AudioClip[] clip_box = new AudioClip[(int)eBOX_SE.MAX];
	public AudioClip[] clip_effect = new AudioClip[(int)eEFFECT.MAX];

	//====================
	// List
	//====================
	private float _default_volume = -1f;

	private AudioSource[] bgm = new AudioSource[2];
	private AudioSource system;
	private AudioReverbZone reverb;

	private Coroutine fadein_coroutine;
	private Coroutine fadeout_coroutine;

	public int bgm_audio_index;

	public void Init() {
		// 次につかう便利なやつを取得
		AudioSource[] audio_array = GetComponents<AudioSource>();
		// Requires at least three AudioSources on this object, in this order.
		bgm[0] = audio_array[0];	// BGM Player
		bgm[1] = audio_array[1];	// BGM Player
		system = audio_array[2];	// Sound Player

		reverb = transform.FindChild("reverb").GetComponent<AudioReverbZone>();		// 反響効果

		// The -1 sentinel captures the base volume only once, so a later Init after fades have
		// changed the volume does not overwrite it.
		if ( _default_volume == -1f ) {
			_default_volume = bgm[0].volume;
		}

		if ( o.d.Event(Data.eEVENT.PROLOGUE) == 1 ) {
			// 再生中のBGMセットがあれば再生する（マップ遷移）
			eBGM saved_bgm = o.d.Bgm();
			// In GAME mode the saved track starts at once without a fade.
			if ( o.d.Mode() == Data.eMODE.GAME ) {
				bgm[bgm_audio_index].clip = clip_bgm[(int)saved_bgm-1];
				bgm[bgm_audio_index].Play();
			} else if ( saved_bgm != SoundListener.eBGM.SOUNDLESS ) {
				PlayFadeinBGM(saved_bgm, bgm_audio_index);
			}
		}
	}


	//--------------
	// 音を聞く耳の設置
	// type => 聞く対象
	//--------------
	public void SetListener(Character.eTYPE type) {
		transform.parent = o.character[(int)type].transform;
		transform.localPosition = new Vector2(0, 0);
	}


	public void ChangeBGM(eBGM type, float delay = 0f, bool force = false) {
		// force replays the track even when it is already current.
		if ( o.d.Bgm() != type || force == true ) {
			// Fades out the current player before switching to the other one, which gives a
			// crossfade.
			StopFadeoutBGM();

			bgm_audio_index++;
			if ( bgm_audio_index == bgm.Length ) {
				bgm_audio_index = 0;
			}

			if ( type != eBGM.SOUNDLESS ) {
				// fadeinplay
				PlayFadeinBGM(type, bgm_audio_index, delay);
			}

			// 次に流すBGMをセット
			o.d.SetBGM(type);
		}
	}

	public void ChangeQuickBGM(eBGM type) {
		if ( o.d.Bgm() != type ) {
			// Pauses the current player and starts the next one at full clip volume, with no fade.
			StopBGM();

			bgm_audio_index++;
			if ( bgm_audio_index == bgm.Length ) {
				bgm_audio_index = 0;
			}

			if ( type != eBGM.SOUNDLESS ) {
				bgm[bgm_audio_index].clip = clip_bgm[(int)type - 1];
				bgm[bgm_audio_index].Play();
			}

			// 次に流すBGMをセット
			o.d.SetBGM(type);
		}
	}

	public void StopBGM() {
		bgm[bgm_audio_index].Pause();
	}

	public void PlayFadeinBGM(eBGM type, int index, float delay = 0f) {
		bgm[index].clip = clip_bgm[(int)type-1];

		// Stops any earlier fade-in, so two fade-ins never raise volumes at the same time.
		if ( fadein_coroutine != null ) {
			StopCoroutine(fadein_coroutine);
		}
		fadein_coroutine = StartCoroutine(Fadein(bgm[index], delay, _default_volume));
	}

	public void StopFadeoutBGM(float value = 0.02f) {
		if ( fadeout_coroutine != null ) {
			StopCoroutine(fadeout_coroutine);
		}
		fadeout_coroutine = StartCoroutine(Fadeout(bgm[bgm_audio_index], value));
	}


	public void SetBGMVolume(bool minimum) {
		if ( minimum ) {
			// Ducks the music to 40% of the base volume.
			bgm[bgm_audio_index].volume = _default_volume * 0.4f;
		} else {
			bgm[bgm_audio_index].volume = _default_volume;
		}
	}

	public IEnumerator Fadein(AudioSource audio, float delay = 0f, float default_volume = 1f) {
		yield return new WaitForSeconds(delay);
		audio.volume = 0f;
		audio.Play();

		// とりあえず6秒間だけ
		for ( int i=0; i < 60; i++ ) {
			if ( audio.volume >= default_volume ) {
				break;
			}
			audio.volume += 0.02f;
			yield return new WaitForSeconds(0.1f);
		}
	}

	public IEnumerator Fadeout(AudioSource audio, float value = 0.02f) {
		// At the default step of 0.02, fading from 1.0 takes 50 steps, about 5 seconds. The volume
		// is reset to 1 after the stop.
		while ( audio.volume != 0f ) {
			audio.volume -= value;
			yield return new WaitForSeconds(0.1f);
		}
		audio.Stop();
		audio.volume = 1f;
	}


	public void PlaySystem(eSYSTEM_SE type) {
		system.clip = clip_system[(int)type];
		system.Play();
	}

	public void StopSystem() {
		system.Stop();
	}




	public void PauseBGM(int index) {
		bgm[index].Pause();
	}

	public void ResumeBGM(int index) {
		bgm[index].Play();
	}

	public void SystemOneShot(eSYSTEM_SE type) {
		// PlayOneShot lets sounds overlap on the system source, while PlaySystem replaces its
		// clip.
		system.PlayOneShot(clip_system[(int)type]);
	}

	public void BoxOneShot(eBOX_SE type) {
		system.PlayOneShot(clip_box[(int)type]);
	}

	public void EffectOneShot(eEFFECT type) {
		system.PlayOneShot(clip_effect[(int)type]);
	}

	public void SetReverb(bool enable) {
		reverb.gameObject.SetActive(enable);
	}
}
