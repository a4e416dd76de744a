/*
 * Drives the box menu through taps on scene paths and checks what each page shows and changes in
 * o.d. Each test first brings a run into play with Game.InGame, usually with a state lambda that
 * is saved before a restart. It then uses Open to tap the icon and pick a tab, Tap to let frames
 * run after each tap, and Close to tap the icon again. Some tests boot again from the returned
 * data folder to check what a new start keeps. Most end with Game.NoErrors, so anything written to
 * the error stream fails them.
 */
using UnityEngine;
using Xunit;

/// <summary>The box menu: its pages and what each one does.</summary>
public class BoxTests {
	/// <summary>
	/// The same icon both opens and closes the box, so Open and Close tap this one path.
	/// </summary>
	const string ICON = "camera_ui/ui_box_icon/box_icon";
	const string BOX = "camera_ui/box/";
	const string CH = BOX + "category/character/";

	// A tap, then the frames its answer takes.
	static void Tap(string path, float seconds = 1f) {
		// Loop.Tap only delivers the tap, and the box answers over later frames, so Run follows.
		// Tab switches and page openings pass longer waits than the default second.
		Loop.Tap(path);
		Loop.Run(seconds);
	}

	/// <summary>
	/// With a null tab the box stays on its first page, which the first test shows is the character
	/// page. Checking RUN here makes a box that failed to open fail at once rather than at a later
	/// lookup.
	/// </summary>
	static void Open(string tab = null) {
		Tap(ICON);
		Assert.Equal(BoxManager.eSTATE.RUN, o.ui._box.state);
		if (tab != null) {
			// Tab names are child object names under category_selector, such as "item", "key",
			// "setting" or "data".
			Tap(BOX + "category_selector/" + tab, 1.5f);
		}
	}

	/// <summary>
	/// Expects the box gone after 1.5 seconds. On mobile every third closing waits for an ad, so
	/// that test taps the icon with Loop.Tap instead of calling Close.
	/// </summary>
	static void Close() {
		Tap(ICON, 1.5f);
		Assert.Null(o.ui._box);
	}

	[Fact]
	public void BoxOpensPausedSwitchesTabsAndCloses() {
		Game.InGame();
		int minutes = Game.Minutes();
		Open();
		Assert.Equal(o.ts.CategoryName(BoxManager.eCATEGORY.CHARACTER), Game.Text(BOX + "category/name"));
		// Opening the box raises the pause count to 1.
		Assert.Equal(1, o.d.pause);
		Tap(BOX + "category_selector/item", 1.5f);
		Assert.Equal(o.ts.CategoryName(BoxManager.eCATEGORY.ITEM), Game.Text(BOX + "category/name"));
		Assert.True(GameObject.Find(BOX + "category/item").activeInHierarchy);
		// Twenty seconds with the box open leave the clock where it was, so time stops while the
		// box is up.
		Loop.Run(20f);
		Assert.Equal(minutes, Game.Minutes());
		Close();
		Assert.Equal(0, o.d.pause);
		// After closing, the box object is gone from the scene, not just hidden.
		Assert.Null(GameObject.Find("camera_ui/box"));
		Game.NoErrors();
	}

	[Fact]
	public void CharacterPageDescribesACharacterAndChangesTheTarget() {
		Game.InGame(d => d.SetCharacterReg(1, Character.eTYPE.MOUSE));
		Open();
		// Registered characters first: the hero, then the mouse; the rest black.
		Assert.Equal(Color.black, Game.Get<SpriteRenderer>(CH + "container/parts_3/contents/sprite").color);
		Tap(CH + "container/parts_2");
		Assert.Equal(o.ts.CharacterName(Character.eTYPE.MOUSE), Game.Text(CH + "container/desc/name"));
		Assert.Equal(o.ts.CharacterDesc(Character.eTYPE.MOUSE), Game.Text(CH + "container/desc/desc"));
		// The info text is read right after this tap, with no Run between them.
		Loop.Tap(CH + "container/desc/target_mark");
		Assert.Equal(o.ts.InfoText(Info.eINFO.TARGET), Game.Text("camera_ui/ui_info/info/text"));
		Close();
		// The target change is checked only after the box has closed and three seconds have run.
		Loop.Run(3f);
		// Data and map must agree on the new target.
		Assert.Equal(Character.eTYPE.MOUSE, o.d.Target());
		Assert.Same(o.character[(int)Character.eTYPE.MOUSE], o.map.Target());
		Game.NoErrors();
	}

	[Fact]
	public void TargetFrameStaysOnItsCellAcrossATabSwitch() {
		Game.InGame(d => {
			// Registers every type from 1 up to, but not including, WITCH.
			for (int i = 1; i < (int)Character.eTYPE.WITCH; i++) d.SetCharacterReg(1, (Character.eTYPE)i);
		});
		Open();
		// Tapping cell 13 only selects it, so after the round trip through the item tab the frame
		// must be back on cell 1, the hero's.
		Tap(CH + "container/parts_13", 2f);
		Tap(BOX + "category_selector/item", 1.5f);
		Tap(BOX + "category_selector/character", 1.5f);
		Assert.Equal(Game.Get<Transform>(CH + "container/parts_1").localPosition, Game.Get<Transform>(CH + "container/target_frame").localPosition);
	}

	[Fact]
	public void TargetChangeIsRefusedForTheHeroInTheOpening() {
		Game.Boot();
		// Plain Boot leaves the title up, and the data is changed directly instead of through
		// InGame's restart.
		o.d.SetCharacterReg(1, Character.eTYPE.MOUSE);
		// The opening (it lasts while the prologue runs).
		o.d.UpdateMode();
		// Two updates move the mode on to OPENING, as the next assert checks.
		o.d.UpdateMode();
		Assert.Equal(Data.eMODE.OPENING, o.d.Mode());
		Tap(ICON);
		Tap(CH + "container/parts_2");
		Loop.Tap(CH + "container/desc/target_mark");
		// The refusal shows VasesText(16), and the box's target stays the hero.
		Assert.Equal(o.ts.VasesText(16), Game.Text(CH + "message/prompt/desc"));
		Assert.Same(o.GetHero(), o.ui._box.GetTarget());
	}

	[Fact]
	public void RetryStartsTheRunAgainKeepingTheInheritedData() {
		// The rod is set before the restart, so it is part of the saved run. The returned folder
		// is booted again at the end.
		string data = Game.InGame(d => d.SetItem(1, Data.eITEM.ROD));
		// These are set after the restart. Afterwards the key must be dropped while the event,
		// achievement, help flag and language are kept.
		o.d.SetKey(40, Data.eKEY.DIARY);
		o.d.SetEvent(1, Data.eEVENT.BAD_END, true);
		o.d.SetAchievement(1, Data.eACHIEVEMENT.BAD_END);
		o.d.SetHelp(Data.eHELP.KEY, 1);
		o.d.SetLang(Data.eLANG.EN);
		Open();
		// The first tap on retry only shows a confirmation prompt, and the second tap confirms it.
		Tap(CH + "retry_area/b_retry", 0.5f);
		Assert.Equal(o.ts.RetryDesc(), Game.Text(CH + "retry_area/prompt/desc"));
		Tap(CH + "retry_area/b_retry", 2f);
		Assert.Null(o.ui._box);
		Assert.Equal(0, o.d.Item(Data.eITEM.ROD));
		Assert.Equal(Data.eMODE.INIT, o.d.Mode());
		Assert.NotNull(o.ui._title);
		Assert.Equal(o.ts.InfoText(Info.eINFO.RETRY), Game.Text("camera_ui/ui_info/info/text"));
		Assert.Equal(0, o.d.pause);
		// The run is dropped; what it gained for good stays, also at the next start.
		Assert.Equal(0, o.d.Key(Data.eKEY.DIARY));
		// The prologue event back at 0 means the next run plays the prologue again.
		Assert.Equal(0, o.d.Event(Data.eEVENT.PROLOGUE));
		Assert.Equal(1, o.d.Event(Data.eEVENT.BAD_END));
		Assert.Equal(1, o.d.Achievement(Data.eACHIEVEMENT.BAD_END));
		Assert.Equal(1, o.d.Help(Data.eHELP.KEY));
		Assert.Equal(Data.eLANG.EN, o.d.lang);
		Game.NoErrors();

		// Booting from the same folder shows that the retry's result was saved: the rod is still
		// gone, and the bad end and language stay.
		Game.Boot(data: data);
		Assert.Equal(0, o.d.Item(Data.eITEM.ROD));
		Assert.Equal(1, o.d.Event(Data.eEVENT.BAD_END));
		Assert.Equal(1, o.d.Achievement(Data.eACHIEVEMENT.BAD_END));
		Assert.Equal(Data.eLANG.EN, o.d.lang);
	}

	const string IT = BOX + "category/item/";

	[Fact]
	public void ItemPageCountsDescribesAndReadsTheDiaryToItsEvent() {
		Game.InGame(d => {
			d.SetItem(1, Data.eITEM.DIARY);
			d.SetItem(2, Data.eITEM.FISH_FAT);
			d.SetItem(3, Data.eITEM.ROPE);
		});
		Open("item");
		// Counts come from the state above: fish fat 2 shows "2", and rope 3 shows "3/5".
		Assert.Equal("2", Game.Text(IT + "parts_8/item_count"));
		Assert.Equal("3/5", Game.Text(IT + "parts_13/item_count"));
		// Cell 6 holds the diary.
		Tap(IT + "parts_6");
		Assert.Equal(o.ts.ItemName(Data.eITEM.DIARY), Game.Text(IT + "desc/name"));
		Assert.Equal(o.ts.ItemDesc(Data.eITEM.DIARY), Game.Text(IT + "desc/desc"));
		// Use, then zoom, opens the diary's word pages.
		Tap(IT + "desc/use");
		Tap(IT + "desc/zoom");
		for (int page = 0; page < o.ts.DiaryTextLength(); page++) {
			Assert.Equal(o.ts.DiaryText(page), Game.Text(IT + "word/prompt/desc"));
			// Next is tapped on every page but the last. The last page is left with back below.
			if (page + 1 < o.ts.DiaryTextLength()) Loop.Tap(IT + "word/b_next");
		}
		// The page after the last: the box closes and the diary's event runs.
		Loop.Tap(IT + "word/b_back");
		// Play taps through whatever narration and notices the diary event shows, stopping once
		// the box is gone and nothing is paused.
		Game.Play(60f, () => o.ui._box == null && o.d.pause == 0);
		Assert.Null(o.ui._box);
		Assert.Equal(1, o.d.Event(Data.eEVENT.READ_DIARY));
		Game.NoErrors();
	}

	[Fact]
	public void UsingTheRodAtTheSeaStartsFishing() {
		Game.InGame(d => d.SetItem(1, Data.eITEM.ROD));
		// Eight seconds let the hero reach the sea before the box opens.
		Tap("world/layer_0/spot_sea", 8f);
		Open("item");
		// Cell 3 holds the rod.
		Tap(IT + "parts_3");
		Tap(IT + "desc/use", 1.5f);
		Assert.Null(o.ui._box);
		Assert.Equal(Character.eSTATE.FISHING, o.GetHero()._state);
		// A tap on the ground pulls the line: the first catch is fish fat.
		Loop.Tap("world/layer_0/ground_0");
		Game.Play(5f);
		Assert.Equal(Character.eSTATE.STAY, o.GetHero()._state);
		Assert.Equal(1, o.d.Item(Data.eITEM.FISH_FAT));
		// Game.shown holds the note texts that Play collected, so the catch must have been
		// announced.
		Assert.Contains(o.ts.ItemName(Data.eITEM.FISH_FAT), Game.shown);
		Game.NoErrors();
	}

	[Fact]
	public void FishFatMakesFishOilAndAMisplacedUseSaysWhy() {
		Game.InGame(d => {
			d.SetItem(2, Data.eITEM.FISH_FAT);
			d.SetItem(1, Data.eITEM.ROD);
		});
		Open("item");
		Tap(IT + "parts_8");
		// With 2 fish fat, one use makes 1 fish oil and leaves the count at "1".
		Loop.Tap(IT + "desc/use");
		Assert.Equal(1, o.d.Item(Data.eITEM.FISH_OIL));
		Assert.Equal("1", Game.Text(IT + "parts_8/item_count"));
		Assert.Equal(o.ts.InfoText(Info.eINFO.ITEM), Game.Text("camera_ui/ui_info/info/text"));
		Loop.Run(1f);
		// After a second the word prompt shows the text for the CREATE_FISH_OIL result.
		Assert.Equal(o.ts.ItemFailed(Item.eUSE_ITEM_RESULT.CREATE_FISH_OIL), Game.Text(IT + "word/prompt/desc"));
		Tap(IT + "word/b_back");

		// The rod used away from the sea is refused with NOT_HERE, and the box stays open.
		Tap(IT + "parts_3");
		Tap(IT + "desc/use");
		Assert.Equal(o.ts.ItemFailed(Item.eUSE_ITEM_RESULT.NOT_HERE), Game.Text(IT + "word/prompt/desc"));
		Assert.NotNull(o.ui._box);
		Game.NoErrors();
	}

	const string KEY = BOX + "category/key/";

	// The key page past its tips, with the diary's hints to open.
	static void Hints(Data d) {
		d.SetKey(100, Data.eKEY.WITCH_TREASURE);
		d.SetHelp(Data.eHELP.KEY, 1);
		d.SetHelp(Data.eHELP.HINT, 1);
	}

	// The diary's first hint, opened through its prompt.
	static void OpenFirstHint(string prompt) {
		// Callers pass the prompt they expect, which differs between desktop and mobile. After
		// play confirms, the diary's first hint is marked opened and its text replaces the row
		// label.
		Tap(KEY + "hint/contents/hint_1");
		Assert.Equal(prompt, Game.Text(KEY + "video/prompt/desc"));
		Tap(KEY + "video/b_play", 2f);
		Data.eEVENT hint = o.d.GetHint(Data.eKEY.DIARY, 0);
		Assert.Equal(1, o.d.Hint(hint));
		Assert.Equal(o.ts.HintText(hint), Game.Text(KEY + "hint/contents/hint_1/text"));
	}

	[Fact]
	public void KeyPageShowsProgressDescriptionAndOpensAHintByTheTimer() {
		Game.InGame(d => {
			Hints(d);
			d.SetKey(40, Data.eKEY.DIARY);
		});
		Open("key");
		// "40%" is the diary key's value of 40 set in the state.
		Assert.Equal("40%", Game.Text(KEY + "contents/parts_2/per"));
		Assert.Equal(o.ts.KeyText(Data.eKEY.DIARY), Game.Text(KEY + "contents/parts_2/name"));
		Tap(KEY + "contents/parts_2", 2f);
		Assert.Equal(o.ts.KeyDescText((int)Data.eKEY.DIARY), Game.Text(KEY + "desc/text"));
		// Before opening, the first hint row reads "UNOPENED".
		Assert.Equal("UNOPENED", Game.Text(KEY + "hint/contents/hint_1/text"));

		OpenFirstHint(o.ts.SteamText(TextSet.SteamData.eTYPE.HINT_PROMPT));
		// The next hint waits for the timer.
		Assert.StartsWith("TIME 09:5", Game.Text(KEY + "hint/timer"));
		// A clip time of 3 marks a row waiting for the timer. The Steam timer test sees it change
		// to 2 once the timer runs out.
		Assert.Equal(3f, Game.Get<Animation>(KEY + "hint/contents/hint_2")["box_hint_parts"].time);
		Game.NoErrors();
	}

	static Vector3 At(string path) {
		return Game.Get<Transform>(path).localPosition;
	}

	[Fact]
	public void KeyPageLeftInTheMiddleOfItsScrollsComesBackWhole() {
		Game.InGame(d => {
			Hints(d);
			d.SetAchievement(1, Data.eACHIEVEMENT.NORMAL_END);
		});
		Open("key");
		// The list positions are recorded before any scrolling, to compare after the tab round
		// trip.
		Vector3 rows = At(KEY + "contents");
		Tap(KEY + "contents/parts_2", 2f);
		Vector3 hints = At(KEY + "hint/contents");
		// Both lists are scrolled, the hint list down and the key rows by b_updown, before leaving
		// the tab.
		Loop.Tap(KEY + "hint/b_down");
		Loop.Tap(KEY + "b_updown");
		Tap(BOX + "category_selector/item", 1.5f);
		Tap(BOX + "category_selector/key", 1.5f);
		Assert.Equal(rows, At(KEY + "contents"));
		Tap(KEY + "contents/parts_2", 2f);
		Assert.Equal(hints, At(KEY + "hint/contents"));
		Assert.Equal("UNOPENED", Game.Text(KEY + "hint/contents/hint_1/text"));
		// The first row, blanked while scrolled out, opens again.
		OpenFirstHint(o.ts.SteamText(TextSet.SteamData.eTYPE.HINT_PROMPT));
		Game.NoErrors();
	}

	[Fact]
	public void LockedSwordRowScrolledIntoViewStaysLocked() {
		Game.InGame(d => {
			d.SetHelp(Data.eHELP.KEY, 1);
			d.SetAchievement(1, Data.eACHIEVEMENT.NORMAL_END);
		});
		Open("key");
		Tap(KEY + "b_updown", 1.5f);
		Tap(KEY + "contents/parts_7", 2f);
		Assert.Null(GameObject.Find(KEY + "desc"));
	}

	[Fact]
	public void OnMobileAHintOpensAfterTheRewardedVideo() {
		// Hints is passed as the state, and Android makes the hint prompt a rewarded-video offer.
		Game.InGame(Hints, RuntimePlatform.Android);
		Open("key");
		Tap(KEY + "contents/parts_2", 3f);
		OpenFirstHint(o.ts.VideoDesc());
		Game.NoErrors();
	}

	const string ACH = BOX + "category/achievement/";

	[Fact]
	public void AchievementPageDescribesAGainedOneAndTitlesALockedOne() {
		Game.InGame(d => d.SetAchievement(1, Data.eACHIEVEMENT.SAD_END_1));
		Open("achievement");
		Tap(ACH + "parts_2");
		Assert.Equal(o.ts.AchievementName(Data.eACHIEVEMENT.SAD_END_1), Game.Text(ACH + "desc/name"));
		Assert.Equal(o.ts.AchievementDesc(Data.eACHIEVEMENT.SAD_END_1), Game.Text(ACH + "desc/desc"));
		// The second tap on the same cell comes before a different cell is tapped.
		Tap(ACH + "parts_2");
		Tap(ACH + "parts_10");
		// A locked achievement shows only its name plus VasesText(2), on two lines.
		Assert.Equal(o.ts.AchievementName(Data.eACHIEVEMENT.TRUE_END) + "\n" + o.ts.VasesText(2), Game.Text(ACH + "title_only/text"));
		Game.NoErrors();
	}

	const string SET = BOX + "category/setting/";

	[Fact]
	public void DesktopSettingsSetVolumeLanguageFullScreenAndLinksAndAreKept() {
		string data = Game.InGame();
		Open("setting");
		// Volume starts at MAX. One step down gives "9", and the listener volume 0.9 is compared
		// to three decimal places.
		Assert.Equal("MAX", Game.Text(SET + "sound_steam/volume"));
		Assert.Equal("version: " + Application.version, Game.Text(SET + "version"));
		Loop.Tap(SET + "sound_steam/b_down");
		Assert.Equal("9", Game.Text(SET + "sound_steam/volume"));
		Assert.Equal(0.9f, AudioListener.volume, 3);

		// The category title before the language switch, to show that switching changes it.
		string ja = o.ts.CategoryName(BoxManager.eCATEGORY.SETTING);
		Tap(SET + "lang/b_en");
		Assert.Equal(Data.eLANG.EN, o.d.lang);
		Assert.NotEqual(ja, o.ts.CategoryName(BoxManager.eCATEGORY.SETTING));
		Assert.Equal(o.ts.CategoryName(BoxManager.eCATEGORY.SETTING), Game.Text(BOX + "category/name"));

		// On desktop the ads row is a full-screen switch, not an ad setting.
		Assert.Equal("FULL\nSCREEN", Game.Text(SET + "ads/title"));
		Loop.Tap(SET + "ads/b_on");
		Assert.True(Screen.fullScreen);
		Loop.Tap(SET + "ads/b_off");
		Assert.False(Screen.fullScreen);
		Assert.False(GameObject.Find(SET + "b_link") != null);
		// The link button opens a URL, which the test finds in the game's log.
		Loop.Tap(SET + "b_twitter");
		Assert.Contains("OpenURL: https://social.example/sampledev", Game.log.ToString());
		Close();

		// A new boot from the same folder keeps both the language and the volume step.
		Game.Boot(data: data);
		Assert.Equal(Data.eLANG.EN, o.d.lang);
		Assert.Equal(9, o.d.Volume());
		Assert.Equal(0.9f, AudioListener.volume, 3);
		Game.NoErrors();
	}

	[Fact]
	public void MobileSettingsSwitchSoundAndTheStoreRefusesPurchases() {
		Game.InGame(platform: RuntimePlatform.Android);
		Open("setting");
		// On mobile the sound row is on/off, and off sets both the stored volume and the listener
		// to 0.
		Loop.Tap(SET + "sound/b_off");
		Assert.Equal(0, o.d.Volume());
		Assert.Equal(0f, AudioListener.volume);

		// Turning ads off asks to buy ad removal. Outside Game.Buy the store refuses, so the
		// purchase stays 0 and ads stay on.
		Tap(SET + "ads/b_off");
		Assert.Equal(o.ts.PurchasesText(TextSet.PurchaseData.eTYPE.ADS_DESC), Game.Text("camera_ui/box_ads/prompt/desc"));
		Tap("camera_ui/box_ads/b_ok");
		Assert.Equal(o.ts.PurchasesText(TextSet.PurchaseData.eTYPE.FAILURE), Game.Text("camera_ui/box_purchase_success/prompt/desc"));
		Assert.Equal(0, o.d.Purchase(Purchaser.eTYPE.ADS));
		Assert.Equal(1, o.d.ads);
		Tap("camera_ui/box_purchase_success/exit");
		Assert.Null(GameObject.Find("camera_ui/box_purchase_success"));

		Tap(SET + "donation/b_do");
		// The prompt holds every tap but its own until it is answered.
		Tap(ICON);
		Assert.NotNull(o.ui._box);
		Tap("camera_ui/box_donation/b_price_1");
		Assert.Equal(o.ts.PurchasesText(TextSet.PurchaseData.eTYPE.FAILURE), Game.Text("camera_ui/box_purchase_success/prompt/desc"));
		Assert.Equal(0, o.d.Donation(Purchaser.eTYPE.DONATION_1));
		Game.NoErrors();
	}

	[Fact]
	public void WithAdRemovalBoughtTheAdsRowSwitchesAdsOffAndOn() {
		Game.InGame(platform: RuntimePlatform.Android);
		Open("setting");
		Tap(SET + "ads/b_off");
		// Only inside Game.Buy does the store approve, so this purchase succeeds and ads turn off.
		Game.Buy(() => Loop.Tap("camera_ui/box_ads/b_ok"));
		Assert.Equal(1, o.d.Purchase(Purchaser.eTYPE.ADS));
		Assert.Equal(0, o.d.ads);
		Loop.Tap(SET + "ads/b_on");
		Assert.Equal(1, o.d.ads);
		Loop.Tap(SET + "ads/b_off");
		Assert.Equal(0, o.d.ads);
		// Once ad removal is owned, the row toggles ads directly and no purchase prompt appears.
		Assert.Null(GameObject.Find("camera_ui/box_ads"));
		Loop.Tap(SET + "ads/b_on");
		Assert.Equal(1, o.d.ads);
	}

	[Fact]
	public void OnIPhoneRestorePurchasesAsksTheStore() {
		Game.InGame(platform: RuntimePlatform.IPhonePlayer);
		Open("setting");
		// On iPhone, restore only asks the store, seen through its log line.
		Tap(SET + "b_restore", 0.5f);
		Assert.Contains("RestorePurchases continuing", Game.log.ToString());
		Game.NoErrors();
	}

	const string DATA = BOX + "category/data/";

	// A button on slot 1, confirmed by the OK of its prompt.
	static void OnSlot(string button, int prompt, float seconds) {
		Loop.Tap(DATA + "data_1");
		Tap(DATA + button, 0.5f);
		Assert.Equal(o.ts.VasesText(prompt), Game.Text(DATA + "restore_area/prompt/desc"));
		Tap(DATA + "restore_area/b_ok", seconds);
	}

	[Fact]
	public void DataSlotsSaveRestoreAndDelete() {
		Game.InGame();
		o.d.SetItem(1, Data.eITEM.ROD);
		o.d.SetKey(40, Data.eKEY.DIARY);
		// Twenty seconds move the clock on, so the saved time differs from the one later
		// overwritten.
		Loop.Run(20f);
		Data.sTIME saved = o.d.Time();
		Open("data");
		Assert.Equal("EMPTY", Game.Text(DATA + "data_1/date"));
		OnSlot("b_save", 18, 0.5f);
		Assert.StartsWith("DATA.1\n", Game.Text(DATA + "data_1/date"));
		// The slot shows hour modulo 24 and a two-digit minute, so hour 25 and minute 5 would read
		// "1:05".
		Assert.Equal(saved.hour % 24 + ":" + saved.minute.ToString("00"), Game.Text(DATA + "data_1/time/text"));
		Close();

		// Time goes on; the restore takes the run back to the saved one, and keeps what is gained for good.
		Loop.Run(30f);
		// Changes after the save: the rod count goes to 0, and an achievement is gained that
		// restore must keep.
		o.d.SetItem(0, Data.eITEM.ROD);
		o.d.SetAchievement(1, Data.eACHIEVEMENT.BAD_END);
		Assert.NotEqual(saved, o.d.Time());
		Open("data");
		OnSlot("b_restore", 20, 2f);
		Assert.Null(o.ui._box);
		Assert.Equal(saved, o.d.Time());
		Assert.Equal(1, o.d.Item(Data.eITEM.ROD));
		Assert.Equal(40, o.d.Key(Data.eKEY.DIARY));
		Assert.Equal(1, o.d.Achievement(Data.eACHIEVEMENT.BAD_END));
		Assert.Equal(o.ts.InfoText(Info.eINFO.RESTORE), Game.Text("camera_ui/ui_info/info/text"));

		Open("data");
		OnSlot("b_delete", 19, 0.5f);
		Assert.Equal("EMPTY", Game.Text(DATA + "data_1/date"));
		// Deleting removes the slot's stored date key as well as the label.
		Assert.False(PlayerPrefs.HasKey("data1.date"));
		Game.NoErrors();
	}

	[Fact]
	public void SavingOutsideTheGameIsRefused() {
		// With no run started, saving is refused with VasesText(21), and slot 2 stays empty.
		Game.Boot();
		Open("data");
		Loop.Tap(DATA + "data_2");
		Tap(DATA + "b_save", 0.5f);
		Assert.Equal(o.ts.VasesText(21), Game.Text(DATA + "message/prompt/desc"));
		Assert.Equal("EMPTY", Game.Text(DATA + "data_2/date"));
	}

	[Fact]
	public void TipsPageOnceASecondAndTheLastPageMarksTheHelpSeen() {
		// The key help is left unseen, so the first row opens the tips.
		Game.InGame(d => d.SetKey(100, Data.eKEY.WITCH_TREASURE));
		Open("key");
		Tap(KEY + "contents/parts_1", 0.5f);
		Assert.Equal(o.ts.TipsText(Data.eHELP.KEY, 0), Game.Text("camera_ui/box_tips/text"));
		// Within the first second a tap is taken but does not page.
		Loop.Tap("camera_ui/box_tips");
		Assert.Equal(o.ts.TipsText(Data.eHELP.KEY, 0), Game.Text("camera_ui/box_tips/text"));
		// Each later page needs 1.2 seconds before its tap.
		for (int page = 1; page < o.ts.TipsTextLength(Data.eHELP.KEY); page++) {
			Loop.Run(1.2f);
			Loop.Tap("camera_ui/box_tips");
			Assert.Equal(o.ts.TipsText(Data.eHELP.KEY, page), Game.Text("camera_ui/box_tips/text"));
		}
		Assert.Equal(0, o.d.Help(Data.eHELP.KEY));
		// A tap past the last page marks the KEY help seen, and the tips close within 1.5 seconds.
		Loop.Run(1.2f);
		Loop.Tap("camera_ui/box_tips");
		Assert.Equal(1, o.d.Help(Data.eHELP.KEY));
		Loop.Run(1.5f);
		Assert.Null(GameObject.Find("camera_ui/box_tips"));
		Game.NoErrors();
	}

	[Fact]
	public void SteamHintTimerIsKeptAcrossAStartAndFreesTheNextHintWhenItRunsOut() {
		string data = Game.InGame(d => {
			Hints(d);
			// Starts the hint timer before the state is saved.
			d.SteamUpdateHintTime();
		});
		Assert.False(o.d.SteamIsValidOpenHint());
		// The timer stands near its full 600 seconds.
		Assert.InRange(o.d.SteamTimeReminder(), 590, 600);

		// Eight seconds left, as saved.
		PlayerPrefs.SetInt("steam_hint", 8);
		PlayerPrefs.Save();
		Game.Boot(data: data);
		Assert.Equal(8, o.d.SteamTimeReminder());
		Open("key");
		Tap(KEY + "contents/parts_2", 0.5f);
		Assert.StartsWith("TIME 00:0", Game.Text(KEY + "hint/timer"));
		Assert.Equal(3f, Game.Get<Animation>(KEY + "hint/contents/hint_1")["box_hint_parts"].time);
		// Open (1 + 1.5), the row tap (0.5) and these 6 seconds make 9, more than the 8 that were
		// left, so a hint can open.
		Loop.Run(6f);
		Assert.True(o.d.SteamIsValidOpenHint());
		Assert.Equal("", Game.Text(KEY + "hint/timer"));
		Assert.Equal(2f, Game.Get<Animation>(KEY + "hint/contents/hint_1")["box_hint_parts"].time);
		Game.NoErrors();
	}

	[Fact]
	public void OnMobileEveryThirdClosingOfTheBoxShowsAnInterstitial() {
		Game.InGame(platform: RuntimePlatform.Android);
		// Two plain open and close rounds show no ad.
		for (int i = 0; i < 2; i++) {
			Open();
			Close();
		}
		Assert.DoesNotContain("interstitialAdShowed", Game.log.ToString());
		Open();
		// The third closing uses Loop.Tap because the box stays until the ad is shown, which Close
		// would not allow.
		Loop.Tap(ICON);
		// The box stays until the ad reports it was shown.
		Assert.NotNull(o.ui._box);
		Loop.Run(1.5f);
		Assert.Contains("interstitialAdShowed", Game.log.ToString());
		Assert.Null(o.ui._box);
		Assert.Equal(0, o.d.pause);
		Game.NoErrors();
	}
}
