using UnityEngine;

/// <summary>
/// Shows a text through the TextMesh on its object (or on its child "text"): all at once with a
/// fade-in (ReadAll), or typed out one character each interval (Read).
/// </summary>
public class CustomText : MonoBehaviour {
	public TextMesh _text_mesh;

	private Module invoker;
	private float interval;
	private float fade;
	private float limit;
	private float default_alpha = 1f;

	private string read_text;
	private int read_count = -1;
	private float read_time;
	private float limit_time = -1f;

	private float fade_from;
	private float fade_to;
	private float fade_time;
	private float fade_elapsed;
	private bool clear_after_fade;

	private TextMesh Mesh() {
		if (_text_mesh == null) {
			_text_mesh = GetComponent<TextMesh>();
			if (_text_mesh == null) {
				_text_mesh = transform.Find("text").GetComponent<TextMesh>();
			}
		}
		return _text_mesh;
	}

	public void Init() {
		Mesh();
		read_count = -1;
		limit_time = -1f;
		fade_time = 0f;
	}

	public void SetTiming(Module _invoker, float _interval, float _fade, float _limit) {
		invoker = _invoker;
		interval = _interval;
		fade = _fade;
		limit = _limit;
	}

	public void SetDefaultAlpha(float alpha) {
		default_alpha = alpha;
	}

	public void SetColor(Color color) {
		fade_time = 0f;
		Mesh().color = color;
	}

	public void ChgAlpha(float alpha) {
		fade_time = 0f;
		Mesh().color = Utils.Alpha(Mesh().color, alpha);
	}

	/// <summary>
	/// Fades the text out over `time` seconds and then empties it (at once when time is 0).
	/// </summary>
	public void Clear(float time) {
		read_count = -1;
		limit_time = -1f;
		if (time <= 0f) {
			fade_time = 0f;
			Mesh().text = string.Empty;
			return;
		}
		StartFade(Mesh().color.a, 0f, time, true);
	}

	/// <summary>
	/// Shows the whole text, fading in over `time` seconds. size 0 keeps the character size.
	/// </summary>
	public void ReadAll(string text, float time, float size) {
		read_count = -1;
		limit_time = -1f;
		SetSize(size);
		Mesh().text = text;
		StartFade(0f, default_alpha, time, false);
	}

	/// <summary>
	/// Types the text out at the SetTiming interval; the invoker gets FinishedRead when it is
	/// read (and `limit` seconds later when limit > 0).
	/// </summary>
	public void Read(string text, float size) {
		SetSize(size);
		read_text = text;
		read_count = 0;
		read_time = 0f;
		limit_time = -1f;
		Mesh().text = string.Empty;
		StartFade(0f, default_alpha, fade, false);
	}

	private void SetSize(float size) {
		if (size > 0f) {
			Mesh().characterSize = size;
		}
	}

	private void StartFade(float from, float to, float time, bool clear) {
		fade_from = from;
		fade_to = to;
		fade_time = time;
		fade_elapsed = 0f;
		clear_after_fade = clear;
		Mesh().color = Utils.Alpha(Mesh().color, time > 0f ? from : to);
	}

	void Update() {
		if (fade_time > 0f) {
			fade_elapsed += Time.deltaTime;
			float rate = Mathf.Min(fade_elapsed / fade_time, 1f);
			_text_mesh.color = Utils.Alpha(_text_mesh.color, Mathf.Lerp(fade_from, fade_to, rate));
			if (rate >= 1f) {
				fade_time = 0f;
				if (clear_after_fade) {
					_text_mesh.text = string.Empty;
				}
			}
		}

		if (read_count >= 0) {
			read_time += Time.deltaTime;
			while (read_count < read_text.Length && read_time >= interval) {
				read_time -= interval;
				read_count++;
			}
			_text_mesh.text = read_text.Substring(0, read_count);
			if (read_count >= read_text.Length) {
				read_count = -1;
				if (limit > 0f) {
					limit_time = limit;
				} else {
					Finished();
				}
			}
		} else if (limit_time > 0f) {
			limit_time -= Time.deltaTime;
			if (limit_time <= 0f) {
				Finished();
			}
		}
	}

	private void Finished() {
		limit_time = -1f;
		if (invoker != null) {
			invoker.FinishedRead();
		}
	}
}
