/*
 * Checks story events run by o.events: an event pauses the game, shows narration and notices, and
 * writes events, items, keys and achievements into o.d. Endings finish in a retry that resets the
 * run but keeps inherited data, which is checked again by booting from the same folder. Other
 * tests build Event.EventQueue steps by hand to check step order, delays scaled by time speed,
 * refusal of a second waiting queue and Clear. They also drive the UI pause stack directly.
 * Game.Play taps pages along and records them in Game.shown for the Contains checks.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>Story events through the Event runner, endings, the pause stack, narration and notices.</summary>
public class EventTests {
	[Fact]
	public void StoryEventRunsToItsEnd() {
		Game.InGame();
		// Tapping the vases in the world starts GET_VASES, which pauses the game at once.
		Loop.Tap("world/layer_0/item_vases");
		Assert.Equal(1, o.d.pause);
		Game.Play(40f, () => o.d.pause == 0);
		Assert.Equal(1, o.d.Event(Data.eEVENT.GET_VASES));
		Assert.Equal(1, o.d.Item(Data.eITEM.VASES));
		Assert.Equal(100, o.d.Key(Data.eKEY.WITCH_TREASURE));
		Assert.Contains(o.ts.NarrationText(6, 1), Game.shown);
		Assert.Contains(o.ts.NoticeText(Notice.eTYPE.GET_VASES, 1), Game.shown);
		Assert.Contains(o.ts.ItemName(Data.eITEM.VASES), Game.shown);
		// The info line names the key with its new value, " 100%".
		Assert.Equal(o.ts.KeyText(Data.eKEY.WITCH_TREASURE) + " 100%", Game.Text("camera_ui/ui_info/info/text"));
		Assert.Equal(0, o.d.pause);
		// Every entry pushed on the pause stack during the event has been popped.
		Assert.Empty(o.ui._pause_counter);
		Game.NoErrors();
	}

	[Fact]
	public void EndingRetriesWithTheInheritedData() {
		string data = Game.InGame();
		o.d.SetItem(1, Data.eITEM.ROD);
		// OccurEvent returns true when the event is accepted, and the map marks the ending at
		// once.
		Assert.True(o.events.OccurEvent(Data.eEVENT.ENDING));
		Assert.True(o.map._ending);
		Game.Play(60f);
		// Retry started the run again: the title, no items, the prologue to come.
		Assert.Equal(Data.eMODE.INIT, o.d.Mode());
		Assert.NotNull(o.ui._title);
		Assert.Equal(0, o.d.Item(Data.eITEM.ROD));
		Assert.Equal(0, o.d.Event(Data.eEVENT.PROLOGUE));
		Assert.False(o.map._ending);
		// What the ending gained is kept, and announced after the retry.
		Assert.Equal(1, o.d.Event(Data.eEVENT.SAD_END_1));
		Assert.Equal(1, o.d.Achievement(Data.eACHIEVEMENT.SAD_END_1));
		Assert.Equal(1, o.d.Achievement(Data.eACHIEVEMENT.FIRST_CLEAR));
		// SteamWrapper records achievements by name.
		Assert.Contains("SAD_END_1", SteamWrapper.achieved);
		Assert.Contains(o.ts.AchievementName(Data.eACHIEVEMENT.FIRST_CLEAR), Game.shown);
		Assert.Equal(0, o.d.pause);
		Game.NoErrors();

		Game.Boot(data: data);
		Assert.Equal(1, o.d.Event(Data.eEVENT.SAD_END_1));
		Assert.Equal(1, o.d.Achievement(Data.eACHIEVEMENT.FIRST_CLEAR));
	}

	[Fact]
	public void NormalEndRetriesIntoARunWithTheCastRegisteredAndShownAgain() {
		// With DOC at 100 the ending goes to NORMAL_END, as the later assert shows, and the key
		// itself is reset.
		string data = Game.InGame(d => d.SetKey(100, Data.eKEY.DOC));
		Assert.True(o.events.OccurEvent(Data.eEVENT.ENDING));
		Game.Play(120f, () => o.d.Mode() == Data.eMODE.INIT);
		Assert.Equal(Data.eMODE.INIT, o.d.Mode());
		Assert.Equal(1, o.d.Event(Data.eEVENT.NORMAL_END));
		Assert.Equal(0, o.d.Key(Data.eKEY.DOC));
		Assert.Equal(1, o.d.CharacterReg(Character.eTYPE.THIEF_1));
		Assert.Equal(1, o.d.CharacterReg(Character.eTYPE.SACRIFICE_FEMALE));
		Assert.Equal(0, o.d.CharacterReg(Character.eTYPE.WITCH));
		// The ending hid the cast and left speech lines up: the next run shows the cast again, and
		// the ending's cast no longer keeps moving through its pauses.
		Assert.True(o.GetHero()._sprite.enabled);
		Assert.Null(GameObject.Find("world/layer_0/thief_2/speech"));
		// No character is left exempt from pauses after the retry.
		Assert.Empty(TimeMng.GetArrowList());
		Game.Boot(data: data);
		Assert.Equal(1, o.d.CharacterReg(Character.eTYPE.THIEF_1));
	}

	[Fact]
	public void BadEndBurnsTheHeroThroughAnEffectThatDestroysItself() {
		Game.InGame();
		Assert.True(o.events.OccurEvent(Data.eEVENT.BAD_END));
		// Plays until the scorch effect appears on the hero.
		Game.Play(30f, () => o.GetHero().transform.FindChild("scorch") != null);
		Transform scorch = o.GetHero().transform.FindChild("scorch");
		Assert.True(scorch != null, "no burning effect");
		Assert.True(scorch.GetComponent<Animation>().isPlaying);
		Game.Play(5f, () => o.GetHero().transform.FindChild("scorch") == null);
		// Its animation event scorched the hero before the effect went.
		Assert.True(o.GetHero().transform.FindChild("scorch") == null);
		// The hero's sprite is left at 0.2 grey, opaque.
		Assert.Equal(new Color(0.2f, 0.2f, 0.2f, 1f), o.GetHero()._sprite.color);
		Game.NoErrors();
	}

	[Fact]
	public void AnEventThatStopsAllFreezesTheWorldUntilItsQueueEnds() {
		Game.InGame();
		AnimationState steam = Game.Get<Animation>("world/layer_0/house_0")["steam"];
		Animation hero = o.GetHero().GetComponent<Animation>();
		// Narration 3 with IGNORE stops the whole world: clock, scene animations and the hero's
		// animation.
		Assert.True(o.events.OccurEvent(Data.eEVENT.NARRATION, null, Character.eTYPE.IGNORE, 3));
		int minutes = Game.Minutes();
		Loop.Run(20f);
		Assert.Equal(minutes, Game.Minutes());
		Assert.Equal(1, o.d.pause);
		Assert.Equal(0f, steam.speed);
		Assert.False(hero.enabled);

		Game.Play(5f);
		Assert.Contains(o.ts.NarrationText(3, 1), Game.shown);
		Assert.Equal(0, o.d.pause);
		Assert.Equal(1f, steam.speed);
		Assert.True(hero.enabled);
		Loop.Run(20f);
		// Once the queue ends, the clock runs again.
		Assert.True(Game.Minutes() > minutes);
		Game.NoErrors();
	}

	[Fact]
	public void PauseStackResumesWhatItsTopEntryStopped() {
		Game.InGame();
		Hero hero = o.GetHero();
		Animation walk = hero.GetComponent<Animation>();
		Animation thief = o.character[(int)Character.eTYPE.THIEF_1].GetComponent<Animation>();
		// Sends the hero walking so that a stopped position can be compared.
		Loop.Tap("world/layer_0/spot_sea");

		// THIEF_1 is exempt from this pause: its animation stays on, and it is in TimeMng's list.
		UI.PauseAll(new List<Character.eTYPE> { Character.eTYPE.THIEF_1 });
		Vector3 at = hero.transform.position;
		Loop.Run(1f);
		Assert.Equal(at, hero.transform.position);
		Assert.False(walk.enabled);
		Assert.True(thief.enabled);
		Assert.True(TimeMng.IsArrow(Character.eTYPE.THIEF_1));

		// An exclusive pause on top lets the animations run; time stays stopped.
		UI.PauseExclusiveAnimation();
		Assert.True(walk.enabled);
		Assert.Equal(1, o.d.pause);
		UI.ResumeExclusiveAnimation();
		Assert.False(walk.enabled);
		Assert.Equal(1, o.d.pause);

		// Popping the last entry restores everything and drops the thief from the list.
		UI.ResumeAll();
		Assert.True(walk.enabled);
		Assert.Equal(0, o.d.pause);
		Assert.False(TimeMng.IsArrow(Character.eTYPE.THIEF_1));
		Loop.Run(1f);
		Assert.NotEqual(at, hero.transform.position);
	}

	[Fact]
	public void RunnerPlaysStepsInOrderWaitingOnScaledDelaysAndRefusesASecondWaitingQueue() {
		Game.InGame();
		List<int> done = new List<int>();
		// Adding a control queue returns its id, and later Adds with that id append steps in
		// order.
		int id = o.events.Add(new Event.EventQueue(Event.eTIME_CTRL.NONE), Data.eEVENT.NONE);
		o.events.Add(new Event.EventQueue(Event.eTYPE.FUNC, new Event.FuncData(done.Add, 1)), id);
		o.events.Add(new Event.EventQueue(Event.eTYPE.DELAY, 1f), id);
		o.events.Add(new Event.EventQueue(Event.eTYPE.FUNC, new Event.FuncData(done.Add, 2)), id);
		o.events.Add(new Event.EventQueue(Event.eTYPE.DELAY, 1f), id);
		o.events.Add(new Event.EventQueue(Event.eTYPE.FUNC, new Event.FuncData(done.Add, 3)), id);
		Assert.True(o.events.Execute(id));
		// A narration waits too: refused while this queue runs.
		Assert.False(o.events.OccurEvent(Data.eEVENT.NARRATION, null, Character.eTYPE.IGNORE, 0));

		// The first FUNC runs on the first frame. The one-second delay has not passed at 0.9
		// seconds but has at 1.1.
		Loop.Frame();
		Assert.Equal(new[] { 1 }, done);
		Loop.Run(0.9f);
		Assert.Equal(new[] { 1 }, done);
		Loop.Run(0.2f);
		Assert.Equal(new[] { 1, 2 }, done);
		// Fast-forwarded, a delay passes ten times as fast.
		o.d.SetTimeSpeed(10);
		Loop.Run(0.2f);
		Assert.Equal(new[] { 1, 2, 3 }, done);
		// The refused narration never showed.
		Assert.False(o.narration.visible);
	}

	[Fact]
	public void ClearSparesTheQueueWhoseStepIsRunning() {
		Game.InGame();
		List<int> done = new List<int>();
		int waiting = o.events.Add(new Event.EventQueue(Event.eTIME_CTRL.NONE), Data.eEVENT.NONE);
		// This queue waits 0.5 seconds, so it is still waiting when Clear runs.
		o.events.Add(new Event.EventQueue(Event.eTYPE.DELAY, 0.5f), waiting);
		o.events.Add(new Event.EventQueue(Event.eTYPE.FUNC, new Event.FuncData(done.Add, 2)), waiting);
		Assert.True(o.events.Execute(waiting));
		int clearing = o.events.Add(new Event.EventQueue(Event.eTIME_CTRL.NONE), Data.eEVENT.NONE);
		// The queue that calls Clear keeps running to its POST and its last step, while the
		// waiting queue is dropped, leaving only 1.
		o.events.Add(new Event.EventQueue(Event.eTYPE.FUNC, new Event.FuncData(a => o.events.Clear())), clearing);
		o.events.Add(new Event.EventQueue(Event.eTYPE.POST), clearing);
		o.events.Add(new Event.EventQueue(Event.eTYPE.FUNC, new Event.FuncData(done.Add, 1)), clearing);
		Assert.True(o.events.Execute(clearing));
		Loop.Run(2f);
		Assert.Equal(new[] { 1 }, done);
	}

	[Fact]
	public void NarrationPagesOnTheArrowOrTheBackKeyOnlyOnceAPageIsUpAndThenTheBackKeyQuits() {
		// Android is used so that Escape acts as the back key.
		Game.InGame(platform: RuntimePlatform.Android);
		o.events.OccurEvent(Data.eEVENT.NARRATION, null, Character.eTYPE.IGNORE, 3);
		Loop.Run(0.1f);
		// Still opening: the tap is not taken.
		Loop.Tap("camera_ui/narration/arrow_bg");
		Loop.Run(1f);
		Assert.Equal(o.ts.NarrationText(3, 0), Game.Text("camera_ui/narration/text"));
		Loop.Tap("camera_ui/narration/arrow_bg");
		Loop.Run(1f);
		Assert.Equal(o.ts.NarrationText(3, 1), Game.Text("camera_ui/narration/text"));
		Assert.True(o.narration.visible);
		// Back closes the narration and ends the pause, without quitting.
		Loop.Key(KeyCode.Escape);
		Loop.Run(1f);
		Assert.False(o.narration.visible);
		Assert.Equal(0, o.d.pause);
		Assert.False(Loop.quitting);
		// With nothing up to take it, the back key quits.
		Loop.Key(KeyCode.Escape);
		Assert.True(Loop.quitting);
		Game.NoErrors();
	}

	[Fact]
	public void NoticePagesOnAnyTapAndReportsWhenClosed() {
		Game.InGame();
		// FISHING_FAILED shows a two-page notice. The first tap pages, and the second closes it.
		o.events.OccurEvent(Data.eEVENT.FISHING_FAILED);
		Loop.Run(1f);
		Assert.Equal(o.ts.NoticeText(Notice.eTYPE.FISHING_FAILED, 0), Game.Text("camera_ui/notice/desc"));
		Loop.Tap("camera_ui/notice");
		Assert.Equal(o.ts.NoticeText(Notice.eTYPE.FISHING_FAILED, 1), Game.Text("camera_ui/notice/desc"));
		Assert.Equal(1, o.d.pause);
		Loop.Tap("camera_ui/notice");
		Loop.Run(1f);
		Assert.False(Notice.IsShowing());
		Assert.Equal(0, o.d.pause);
		// Closing the notice sets FISHING_START.
		Assert.Equal(1, o.d.Event(Data.eEVENT.FISHING_START));
		Game.NoErrors();
	}
}
