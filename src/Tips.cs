/*
 * Runs one animated help box that pages through the text entries for a help topic. ShowTips finds
 * the text and arrow children, plays the box animation and starts SetTouchEnabled. That coroutine
 * shows the current page, blocks touches for one second, then shows an arrow. The arrow reads next
 * if pages remain and end otherwise. Touched advances the page, or on the last page starts
 * EndTips, which reverses the box animation, notifies the UI box and destroys the object after one
 * second.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Tips : Module {
	private Data.eHELP tips;
	private Animation anim;

	private CustomText text;

	private Animation arrow_anim;
	private int tips_index;
	private bool touch_enabled;

	public void ShowTips(Data.eHELP _tips) {
		tips = _tips;

		{
			Transform target = transform.FindChild("text");
			text = target.gameObject.GetComponent<CustomText>();
			text.Init();
			text.Clear(0f);
			text.SetTiming(null, 0.1f, 0.5f, -1f);
		}

		anim = gameObject.GetComponent<Animation>();
		anim.Play();

		GameObject tips_frame = transform.FindChild("tips_frame").gameObject;
		arrow_anim = tips_frame.transform.FindChild("arrow_bg/arrow").GetComponent<Animation>();
		StartCoroutine("SetTouchEnabled");
	}

	/// <summary>
	/// Returns false only when closing starts; touches during the one-second lock are ignored but
	/// still return true.
	/// </summary>
	public bool Touched() {
		if (touch_enabled) {
			if (tips_index + 1 < o.ts.TipsTextLength(tips)) {
				tips_index++;
				StartCoroutine("SetTouchEnabled");
			}
			else {
				StartCoroutine("EndTips");
				return false;
			}
		}
		return true;
	}
	
	private IEnumerator SetTouchEnabled() {
		touch_enabled = false;
		arrow_anim.gameObject.SetActive(false);
		// On the second page of the hint topic, when the steam flag is set, the steam hint text
		// replaces the normal page text.
		if (tips == Data.eHELP.HINT && o.d.steam && tips_index == 1) {
			text.ReadAll(o.ts.SteamText(TextSet.SteamData.eTYPE.HINT_TIPS), 1f, 0f);
		}
		else {
			text.ReadAll(o.ts.TipsText(tips, tips_index), 1f, 0f);
		}
		yield return new WaitForSeconds(1f);
		touch_enabled = true;
		ShowArrow();
	}

	private IEnumerator EndTips() {
		arrow_anim.gameObject.SetActive(false);
		touch_enabled = false;
		text.Clear(1f);

		// Plays the opening animation backwards from its end to close the box.
		anim["box_tips"].normalizedTime = 1f;
		anim["box_tips"].speed = -1f;
		anim.Play();

		if (o.ui._box != null) {
			o.ui._box.EndTips(tips);
		}

		yield return new WaitForSeconds(1f);
		Destroy(gameObject);
	}

	private void ShowArrow() {
		arrow_anim.gameObject.SetActive(true);

		if (tips_index + 1 < o.ts.TipsTextLength(tips)) {
			arrow_anim["arrow_next"].time = 0f;
			arrow_anim["arrow_next"].speed = 1f;
			arrow_anim.Play("arrow_next");
		}
		else {
			arrow_anim["arrow_end"].time = 0f;
			arrow_anim["arrow_end"].speed = 1f;
			arrow_anim.Play("arrow_end");
		}
	}
}
