using UnityEngine;

/// <summary>
/// Short HUD note (ui_info/info): a character registered, an item made, a restore, a retry, a new
/// target, or a key's progress. It hides by itself after SHOW_TIME seconds.
/// </summary>
public class Info : Module {
	public enum eINFO {
		CHARACTER = 0,
		ITEM,
		RESTORE,
		RETRY,
		TARGET,
	}

	private const float SHOW_TIME = 3f;

	private CustomText text;
	private float show_time;

	public void Init() {
		text = transform.FindChild("text").GetComponent<CustomText>();
		text.Init();
		text.Clear(0f);
		show_time = 0f;
	}

	public void Set(eINFO info) {
		Show(o.ts.InfoText(info));
	}

	public void Set(Data.eKEY key) {
		Show(o.ts.KeyText(key) + " " + o.d.Key(key) + "%");
	}

	private void Show(string str) {
		text.ReadAll(str, 0.3f, 0f);
		show_time = SHOW_TIME;
	}

	void Update() {
		if (show_time > 0f) {
			show_time -= Time.deltaTime;
			if (show_time <= 0f) {
				text.Clear(0.5f);
			}
		}
	}
}
