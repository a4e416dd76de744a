/*
 * Tests for the game rules. Each test starts a session through Game.InGame, advances it with Loop,
 * and reads the results from the shared state reached through o. The cases cover hit tests across
 * the two cameras, when an interstitial ad is due, text that types out and reports back to its
 * module, and how the clock carries stored seconds into minutes.
 */
using UnityEngine;
using Xunit;

/// <summary>The rules: hit tests, ad counts, text reading, the clock.</summary>
public class RuleTests {
	[Fact]
	public void HitTestTakesThePointThroughTheScreenIntoTheOtherCamera() {
		Game.InGame();
		// The main camera is moved and zoomed so that its world coordinates no longer line up with
		// the UI camera's.
		Camera.main.transform.position += new Vector3(37f, -12f, 0f);
		Camera.main.orthographicSize = 9f;
		GameObject icon = GameObject.Find("camera_ui/ui_box_icon/box_icon");
		// Converts the icon's UI-camera position to a screen point and then to a main-camera world
		// point, so GetObject has to map the point back through the screen to find the icon.
		Vector2 pos = Camera.main.ScreenToWorldPoint(o.camera_ui.WorldToScreenPoint(icon.transform.position));
		Assert.Same(icon, Utils.GetObject(o.camera_ui, pos, UI.MASK_UI));
		// The same point checked against the item mask finds nothing, so the mask filters the hit.
		Assert.Null(Utils.GetObject(o.camera_ui, pos, UI.MASK_ITEM));
		GameObject spot = GameObject.Find("world/layer_0/spot_sea");
		Assert.Same(spot, Utils.GetObject(Camera.main, spot.transform.position, UI.MASK_ITEM));
	}

	[Fact]
	public void InterstitialIsDueEveryThirdOpeningWhileAdsRun() {
		Game.InGame(platform: RuntimePlatform.Android);
		string due = "";
		for (int i = 0; i < 6; i++) {
			Utils.SetInterstitialCount(false);
			due += Utils.IsPossibleShowInterstitial() ? "x" : "-";
		}
		// Out of six openings, only the third and the sixth report an interstitial as due.
		Assert.Equal("--x--x", due);
		o.d.SetAds(0);
		Assert.False(Utils.IsPossibleShowInterstitial());
		o.d.SetAds(1);
		o.d.steam = true;
		Assert.False(Utils.IsPossibleShowInterstitial());
		o.d.steam = false;
		Assert.True(Utils.IsPossibleShowInterstitial());
		// Ad removal bought from the store: none, even with ads switched back on.
		o.purchaser.Set();
		Loop.Frame();
		Game.Buy(() => o.purchaser.BuyNonConsumable(Purchaser.eTYPE.ADS));
		o.d.SetAds(1);
		Assert.False(Utils.IsPossibleShowInterstitial());
		// An interstitial stays blocked after the purchase, both after this count call and with
		// the steam flag set.
		Utils.SetInterstitialCount(true);
		o.d.steam = true;
		Assert.False(Utils.IsPossibleShowInterstitial());
	}

	/// <summary>
	/// Counts FinishedSpecificPrefab callbacks, so the test can see when the text reports back to
	/// its module.
	/// </summary>
	class Reader : Module {
		public int finished;
		public override void FinishedSpecificPrefab(SpecificPrefab sp) { finished++; }
	}

	[Fact]
	public void TextIsTypedOutAndReportedReadAfterItsLimit() {
		Game.InGame();
		Reader reader = new GameObject("reader").AddComponent<Reader>();
		GameObject g = new GameObject("text");
		g.AddComponent<TextMesh>();
		g.AddComponent<CustomText>();
		SpecificPrefab sp = g.AddComponent<SpecificPrefab>();
		sp.type = SpecificPrefab.eTYPE.TEXT;
		sp.vases_text_index = 3;
		sp.text_destroy_limit = 1f;
		sp.Set(reader);
		string text = o.ts.VasesText(3);
		TextMesh mesh = g.GetComponent<TextMesh>();

		Loop.Run(0.35f);
		Assert.True(mesh.text.Length > 0 && mesh.text.Length < text.Length);
		Assert.StartsWith(mesh.text, text);
		// Allows a tenth of a second per character, which is long enough for the whole text to
		// appear.
		Loop.Run(text.Length * 0.1f);
		Assert.Equal(text, mesh.text);
		Assert.Equal(0, reader.finished);
		// 1.2 s is past the 1 s text_destroy_limit, so the text has now reported once and
		// destroyed its object.
		Loop.Run(1.2f);
		Assert.Equal(1, reader.finished);
		Assert.True(g == null);
		Game.NoErrors();
	}

	[Fact]
	public void ClockCarriesAMinuteAFrameAndShowsTheHourOfTheDay() {
		Game.InGame();
		o.d.SetTime(new Data.sTIME { hour = 25, minute = 59 });
		o.d.SetElapsedTime(25f);
		// One frame carries only one minute: 25:59 becomes 26:00, and 26 % 24 shows as 02:00. The
		// next frame carries one more minute and the third frame carries none, which leaves about
		// 5 s of stored time.
		Loop.Frame();
		Assert.Equal(26 * 60, Game.Minutes());
		Assert.Equal("02:00", Game.Text("camera_ui/ui_time/time/text"));
		Loop.Frame();
		Assert.Equal(26 * 60 + 1, Game.Minutes());
		Assert.Equal("02:01", Game.Text("camera_ui/ui_time/time/text"));
		Loop.Frame();
		Assert.Equal(26 * 60 + 1, Game.Minutes());
		Assert.InRange(o.d.ElapsedTime(), 5.09f, 5.11f);
	}
}
