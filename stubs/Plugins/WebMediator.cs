// Stand-in for the native ad-mediation bridge. Without native (desktop) every call does nothing; on Android
// and iPhone a load succeeds and a play or show completes, answered on the next frame the way the native side
// answers: a message to the object "manager".
using UnityEngine;

public static class WebMediator {
	public static bool no_native {
		get { return Application.platform != RuntimePlatform.Android && Application.platform != RuntimePlatform.IPhonePlayer; }
	}

	public static void LoadVideo() { Answer("videoAdLoaded"); }
	public static void PlayVideo() { Answer("videoAdPlayed"); }
	public static void LoadInterstitial() { Answer("interstitialAdLoaded"); }
	public static void ShowInterstitial() { Answer("interstitialAdShowed"); }

	public static string GetVersion() { return Application.version; }

	static void Answer(string message) {
		if (no_native) return;
		Loop.Later(() => {
			GameObject manager = GameObject.Find("manager");
			if (manager != null) manager.SendMessage(message, "");
		});
	}
}
