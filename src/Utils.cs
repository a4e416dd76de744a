using UnityEngine;

namespace Beltelio { }

public static class Utils {
	// An interstitial ad is due on every INTERSTITIAL_INTERVAL-th opening of the box.
	private const int INTERSTITIAL_INTERVAL = 3;
	private static int interstitial_count;

	/// <summary>
	/// The object whose collider (in `mask`) is at `pos`. pos is a point in Camera.main's world; it is
	/// taken through the screen into cam's world.
	/// </summary>
	public static GameObject GetObject(Camera cam, Vector2 pos, int mask) {
		Vector3 screen = Camera.main.WorldToScreenPoint(pos);
		Vector2 point = cam.ScreenToWorldPoint(screen);
		Collider2D col = Physics2D.OverlapPoint(point, mask);
		return col != null ? col.gameObject : null;
	}

	public static void Play(Animator animator, string state, float speed = 1f, float normalizedTime = 0f) {
		animator.speed = speed;
		animator.Play(state, 0, normalizedTime);
	}

	public static void Reverse(Animator animator, string state, float speed = 1f, float start = 1f) {
		animator.speed = -speed;
		animator.Play(state, 0, start);
	}

	public static void Stop(Animator animator) {
		animator.speed = 0f;
	}

	public static bool IsPlaying(Animator animator) {
		return animator.speed > 0f && animator.GetCurrentAnimatorStateInfo(0).normalizedTime < 1f;
	}

	public static bool IsReversePlaying(Animator animator) {
		return animator.speed < 0f && animator.GetCurrentAnimatorStateInfo(0).normalizedTime > 0f;
	}

	public static Color Alpha(Color color, float a) {
		color.a = a;
		return color;
	}

	public static bool Approximately(Vector2 a, Vector2 b) {
		return Mathf.Approximately(a.x, b.x) && Mathf.Approximately(a.y, b.y);
	}

	public static string Date(System.DateTime date) {
		return date.ToString("yyyy/MM/dd HH:mm", System.Globalization.CultureInfo.InvariantCulture);
	}

	public static string SecToMinute(int sec) {
		return (sec / 60).ToString("00") + ":" + (sec % 60).ToString("00");
	}

	public static void Log(object message) {
		Debug.Log(message);
	}

	/// <summary>
	/// Packs a target index and a value into one FuncData argument: index * 1000 + value.
	/// </summary>
	public static int SetBitmap(int index, int value) {
		return index * 1000 + value;
	}

	/// <summary>
	/// false counts one opening of the box; true starts the count again (a purchase or a video
	/// this opening, so no interstitial).
	/// </summary>
	public static void SetInterstitialCount(bool reset) {
		if (reset) {
			interstitial_count = 0;
		} else {
			interstitial_count++;
		}
	}

	public static bool IsPossibleShowInterstitial() {
		if (o.d.steam || o.d.ads == 0 || o.d.Purchase(Purchaser.eTYPE.ADS) == 1) {
			return false;
		}
		return interstitial_count > 0 && interstitial_count % INTERSTITIAL_INTERVAL == 0;
	}
}
