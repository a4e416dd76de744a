using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// Boots the game the way the player does: a fresh data folder, GameObject "o" with `o`, one frame.
/// The game's log and its errors are kept per boot.
/// </summary>
static class Game {
	public static StringWriter log, errors;
	// The narration and notice pages and the notes that Play saw.
	public static List<string> shown = new List<string>();

	public static string Boot(RuntimePlatform platform = RuntimePlatform.LinuxPlayer, string data = null, int width = 1920, int height = 1080) {
		if (data == null) {
			// A new process: no achievements on the Steam client, the ad count from zero.
			SteamWrapper.ResetAchievement();
			Utils.SetInterstitialCount(true);
		}
		shown.Clear();
		log = new StringWriter();
		errors = new StringWriter();
		Console.SetOut(log);
		Console.SetError(errors);
		data = data ?? Path.Combine(Path.GetTempPath(), "game-tests", Path.GetRandomFileName());
		Loop.Reset(data, platform, width, height);
		new GameObject("o").AddComponent<o>();
		Loop.Frame();
		return data;
	}

	/// <summary>
	/// A new run played into GAME: the opening roll skipped by taps, the title tapped through, the
	/// prologue run. With a state, that state is saved and the game started again into GAME.
	/// </summary>
	public static string InGame(Action<Data> state = null, RuntimePlatform platform = RuntimePlatform.LinuxPlayer) {
		string data = Boot(platform);
		for (int i = 0; i < 200 && o.ui._title.state == Title.eSTATE.OPENING; i++) {
			Loop.Tap("camera_ui/title");
		}
		TitleToGame();
		if (state != null) {
			state(o.d);
			o.d.SaveData();
			Boot(platform, data);
			TitleToGame();
		}
		return data;
	}

	static void TitleToGame() {
		for (int i = 0; i < 5 && o.ui._title != null; i++) {
			Loop.Run(1f);
			Loop.Tap("camera_ui/title");
		}
		Loop.Run(3f);
		Assert.Equal(Data.eMODE.GAME, o.d.Mode());
	}

	/// <summary>
	/// Runs the game (until `until` holds), reading each narration and notice page as it shows and
	/// tapping it on.
	/// </summary>
	public static void Play(float seconds, Func<bool> until = null) {
		for (float t = 0f; t < seconds && !Loop.quitting && (until == null || !until()); t += 0.2f) {
			Loop.Run(0.2f);
			GameObject note = GameObject.Find("camera_ui/note");
			if (note != null && !shown.Contains(Text("camera_ui/note"))) shown.Add(Text("camera_ui/note"));
			if (o.narration.state == Narration.eSTATE.DISP) {
				shown.Add(Text("camera_ui/narration/text"));
				Loop.Tap("camera_ui/narration/arrow_bg");
			} else if (Notice.IsShowing() && (shown.Count == 0 || shown[shown.Count - 1] != Text("camera_ui/notice/desc"))) {
				// A tap on the last page closes it; one more would start the closing again.
				shown.Add(Text("camera_ui/notice/desc"));
				Loop.Tap("camera_ui/notice");
			}
		}
	}

	/// <summary>A purchase that the store approves: the test's own call, and only for it.</summary>
	public static void Buy(Action purchase) {
		UnityEngine.Purchasing.UnityPurchasing.approve = true;
		try {
			purchase();
			Loop.Run(0.5f);
		} finally {
			UnityEngine.Purchasing.UnityPurchasing.approve = false;
		}
	}

	public static T Get<T>(string path) where T : Component {
		GameObject g = GameObject.Find(path);
		Assert.True(g != null, "no object " + path);
		return g.GetComponent<T>();
	}

	public static string Text(string path) {
		return Get<TextMesh>(path).text;
	}

	public static int Minutes() {
		return o.d.Time().hour * 60 + o.d.Time().minute;
	}

	public static void NoErrors() {
		Assert.Equal("", errors.ToString());
	}
}
