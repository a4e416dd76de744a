/*
 * Tests for the start of a session. Game.Boot starts from the opening roll and returns the save
 * data as a string. Passing that string back to a later Boot stands for the next start of the app.
 * The cases cover the title states, the screen bands, the clock rate, fast-forward, the exit
 * prompt, and saving on pause or quit.
 */
using UnityEngine;
using Xunit;

/// <summary>The start: opening roll, title, clock, fast-forward, exit prompt, saving.</summary>
public class StartTests {
	[Fact]
	public void OpeningRollAndTitleLeadIntoTheGame() {
		Game.Boot();
		Assert.Equal(Title.eSTATE.OPENING, o.ui._title.state);
		// Seven seconds into the roll, the first title text is shown. After another 55 s the title
		// state is reached.
		Loop.Run(7f);
		Assert.Equal(o.ts.TitleText(0), Game.Text("camera_ui/title/title_text"));
		Loop.Run(55f);
		Assert.Equal(Title.eSTATE.TITLE, o.ui._title.state);

		// The first tap only moves the title to READY. A second tap after 2 s removes the title,
		// and 5 s later the game mode begins with the prologue event set to 1.
		Loop.Tap("camera_ui/title");
		Assert.Equal(Title.eSTATE.READY, o.ui._title.state);
		Loop.Run(2f);
		Loop.Tap("camera_ui/title");
		Assert.Null(GameObject.Find("camera_ui/title"));
		Loop.Run(5f);
		Assert.Equal(Data.eMODE.GAME, o.d.Mode());
		Assert.Equal(1, o.d.Event(Data.eEVENT.PROLOGUE));
		// The HUD: the clock and the box icon are shown.
		Assert.Equal(1f, Game.Get<Animation>("camera_ui/ui_time/time")["ui_show_time"].speed);
		Assert.True(Game.Get<Animator>("camera_ui/ui_box_icon/box_icon").speed > 0f);
		Game.NoErrors();
	}

	/// <summary>
	/// A tall 1080x1920 screen gets horizontal bands and a wide 2560x1080 screen gets vertical
	/// ones.
	/// </summary>
	[Theory]
	[InlineData(1080, 1920, DispManager.eBAND.HORIZONTAL)]
	[InlineData(2560, 1080, DispManager.eBAND.VERTICAL)]
	public void TallOrWideScreensGetABandOnEachSideOfTheStrip(int width, int height, DispManager.eBAND band) {
		Game.Boot(width: width, height: height);
		Loop.Run(1f);
		Assert.Equal(band, o.dm.Band);
		Vector3 a = o.dm.band_1.transform.position, b = o.dm.band_2.transform.position;
		Vector3 centre = o.camera_ui.transform.position;
		// The two bands are different objects placed symmetrically about the UI camera's centre,
		// so their midpoint is that centre.
		Assert.Equal(centre.x, (a.x + b.x) / 2f, 3);
		Assert.Equal(centre.y, (a.y + b.y) / 2f, 3);
		Assert.NotEqual(a, b);
		Game.NoErrors();
	}

	[Fact]
	public void ClockAdvancesAMinuteEveryTenSeconds() {
		Game.InGame();
		int start = Game.Minutes();
		// 5 s already stored plus 30 s run makes 35 s. At ten seconds a minute that carries three
		// minutes and leaves 5 s over.
		o.d.SetElapsedTime(5f);
		Loop.Run(30f);
		Assert.Equal(start + 3, Game.Minutes());
		Data.sTIME t = o.d.Time();
		// The display wraps the hour modulo 24, so an hour of 26 shows as 02.
		Assert.Equal((t.hour % 24).ToString("00") + ":" + t.minute.ToString("00"), Game.Text("camera_ui/ui_time/time/text"));
		Game.NoErrors();
	}

	[Fact]
	public void FastForwardRunsTimeWhileHeld() {
		// The session starts from data that has NORMAL_END set.
		Game.InGame(d => d.SetEvent(1, Data.eEVENT.NORMAL_END, true));
		AnimationState steam = Game.Get<Animation>("world/layer_0/house_0")["steam"];
		// Holding the button sets time_speed to 10 and speeds the house steam animation to match.
		Loop.Press("camera_ui/ui_first_forward/first_forward");
		Assert.Equal(10, o.d.time_speed);
		Assert.Equal(10f, steam.speed);
		Assert.NotNull(GameObject.Find("camera_ui/first_forward_img"));
		int start = Game.Minutes();
		Loop.Run(3f);
		// Three seconds at ten times speed would be 30 s of game time, or three minutes. The test
		// only requires two, which leaves slack.
		Assert.True(Game.Minutes() - start >= 2);

		Loop.Release();
		Assert.Equal(1, o.d.time_speed);
		Assert.Equal(1f, steam.speed);
		Assert.Null(GameObject.Find("camera_ui/first_forward_img"));
		Game.NoErrors();
	}

	[Fact]
	public void EscapeOpensTheExitPromptWhoseCancelClosesItAndOkQuits() {
		// The returned data is kept so that the start after quitting can be checked.
		string data = Game.Boot();
		Loop.Key(KeyCode.Escape);
		Assert.Equal(o.ts.VasesText(Vases.eVASES.MSG_22), Game.Text("camera_ui/exit_prompt/desc"));
		Loop.Run(1f);
		Loop.Tap("camera_ui/exit_prompt/b_cancel");
		Loop.Run(1f);
		Assert.Null(GameObject.Find("camera_ui/exit_prompt"));
		// Cancel closes the prompt without setting the quitting flag.
		Assert.False(Loop.quitting);
		// The cancel cut the opening roll short; its run goes on into the game.
		Loop.Run(1f);
		Loop.Tap("camera_ui/title");
		Loop.Run(1f);
		Loop.Tap("camera_ui/title");
		Loop.Run(5f);

		Loop.Key(KeyCode.Escape);
		Loop.Run(1f);
		Loop.Tap("camera_ui/exit_prompt/b_ok");
		Loop.Run(1f);
		Assert.True(Loop.quitting);
		Game.NoErrors();
		// The next start plays the run's music.
		Game.Boot(data: data);
		Game.NoErrors();
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void PauseOrQuitSavesAndTheNextStartLoadsIt(bool quit) {
		// Both pause and quit must save. The same data string is booted again afterwards.
		string data = Game.InGame();
		Loop.Run(25f);
		Data.sTIME t = o.d.Time();
		if (quit) Loop.Quit(); else Loop.Pause(true);

		Game.Boot(data: data);
		// The clock reached after 25 s of play comes back unchanged.
		Assert.Equal(t, o.d.Time());
		// The prologue was seen: the title goes straight to its logo.
		Assert.Equal(Title.eSTATE.NONE, o.ui._title.state);
		Assert.Equal(1f, Game.Get<Animation>("camera_ui/title")["title"].speed);
		Game.NoErrors();
	}
}
