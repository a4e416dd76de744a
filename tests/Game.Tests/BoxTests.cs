using UnityEngine;
using Xunit;

/// <summary>The box menu: its pages and what each one does.</summary>
public class BoxTests {
	const string ICON = "camera_ui/ui_box_icon/box_icon";
	const string BOX = "camera_ui/box/";
	const string CH = BOX + "category/character/";

	static void Open(string tab = null) {
		Loop.Tap(ICON);
		Loop.Run(1f);
		Assert.Equal(BoxManager.eSTATE.RUN, o.ui._box.state);
		if (tab != null) {
			Loop.Tap(BOX + "category_selector/" + tab);
			Loop.Run(1.5f);
		}
	}

	static void Close() {
		Loop.Tap(ICON);
		Loop.Run(1.5f);
		Assert.Null(o.ui._box);
	}

	[Fact]
	public void BoxOpensPausedSwitchesTabsAndCloses() {
		Game.InGame();
		int minutes = Game.Minutes();
		Open();
		Assert.Equal(o.ts.CategoryName(BoxManager.eCATEGORY.CHARACTER), Game.Text(BOX + "category/name"));
		Assert.Equal(1, o.d.pause);
		Loop.Tap(BOX + "category_selector/item");
		Loop.Run(1.5f);
		Assert.Equal(o.ts.CategoryName(BoxManager.eCATEGORY.ITEM), Game.Text(BOX + "category/name"));
		Assert.True(GameObject.Find(BOX + "category/item").activeInHierarchy);
		Loop.Run(20f);
		Assert.Equal(minutes, Game.Minutes());
		Close();
		Assert.Equal(0, o.d.pause);
		Assert.Null(GameObject.Find("camera_ui/box"));
		Game.NoErrors();
	}

	[Fact]
	public void CharacterPageDescribesACharacterAndChangesTheTarget() {
		Game.InGame(d => d.SetCharacterReg(1, Character.eTYPE.MOUSE));
		Open();
		// Registered characters first: the hero, then the mouse; the rest black.
		Assert.Equal(Color.black, Game.Get<SpriteRenderer>(CH + "container/parts_3/contents/sprite").color);
		Loop.Tap(CH + "container/parts_2");
		Loop.Run(1f);
		Assert.Equal(o.ts.CharacterName(Character.eTYPE.MOUSE), Game.Text(CH + "container/desc/name"));
		Assert.Equal(o.ts.CharacterDesc(Character.eTYPE.MOUSE), Game.Text(CH + "container/desc/desc"));
		Loop.Tap(CH + "container/desc/target_mark");
		Assert.Equal(o.ts.InfoText(Info.eINFO.TARGET), Game.Text("camera_ui/ui_info/info/text"));
		Close();
		Loop.Run(3f);
		Assert.Equal(Character.eTYPE.MOUSE, o.d.Target());
		Assert.Same(o.character[(int)Character.eTYPE.MOUSE], o.map.Target());
		Game.NoErrors();
	}

	[Fact]
	public void TargetChangeIsRefusedForTheHeroInTheOpening() {
		Game.Boot();
		o.d.SetCharacterReg(1, Character.eTYPE.MOUSE);
		// The opening (it lasts while the prologue runs).
		o.d.UpdateMode();
		o.d.UpdateMode();
		Assert.Equal(Data.eMODE.OPENING, o.d.Mode());
		Loop.Tap(ICON);
		Loop.Run(1f);
		Loop.Tap(CH + "container/parts_2");
		Loop.Run(1f);
		Loop.Tap(CH + "container/desc/target_mark");
		Assert.Equal(o.ts.VasesText(16), Game.Text(CH + "message/prompt/desc"));
		Assert.Same(o.GetHero(), o.ui._box.GetTarget());
	}

	[Fact]
	public void RetryStartsTheRunAgain() {
		Game.InGame(d => d.SetItem(1, Data.eITEM.ROD));
		Open();
		Loop.Tap(CH + "retry_area/b_retry");
		Loop.Run(0.5f);
		Assert.Equal(o.ts.RetryDesc(), Game.Text(CH + "retry_area/prompt/desc"));
		Loop.Tap(CH + "retry_area/b_retry");
		Loop.Run(2f);
		Assert.Null(o.ui._box);
		Assert.Equal(0, o.d.Item(Data.eITEM.ROD));
		Assert.Equal(Data.eMODE.INIT, o.d.Mode());
		Assert.NotNull(o.ui._title);
		Assert.Equal(o.ts.InfoText(Info.eINFO.RETRY), Game.Text("camera_ui/ui_info/info/text"));
		Assert.Equal(0, o.d.pause);
		Game.NoErrors();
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
		Assert.Equal("2", Game.Text(IT + "parts_8/item_count"));
		Assert.Equal("3/5", Game.Text(IT + "parts_13/item_count"));
		Loop.Tap(IT + "parts_6");
		Loop.Run(1f);
		Assert.Equal(o.ts.ItemName(Data.eITEM.DIARY), Game.Text(IT + "desc/name"));
		Assert.Equal(o.ts.ItemDesc(Data.eITEM.DIARY), Game.Text(IT + "desc/desc"));
		Loop.Tap(IT + "desc/use");
		Loop.Run(1f);
		Loop.Tap(IT + "desc/zoom");
		Loop.Run(1f);
		for (int page = 0; page < o.ts.DiaryTextLength(); page++) {
			Assert.Equal(o.ts.DiaryText(page), Game.Text(IT + "word/prompt/desc"));
			if (page + 1 < o.ts.DiaryTextLength()) Loop.Tap(IT + "word/b_next");
		}
		// The page after the last: the box closes and the diary's event runs.
		Loop.Tap(IT + "word/b_back");
		Game.Play(60f, () => o.ui._box == null && o.d.pause == 0);
		Assert.Null(o.ui._box);
		Assert.Equal(1, o.d.Event(Data.eEVENT.READ_DIARY));
		Game.NoErrors();
	}

	[Fact]
	public void UsingTheRodAtTheSeaStartsFishing() {
		Game.InGame(d => d.SetItem(1, Data.eITEM.ROD));
		Loop.Tap("world/layer_0/spot_sea");
		Loop.Run(8f);
		Open("item");
		Loop.Tap(IT + "parts_3");
		Loop.Run(1f);
		Loop.Tap(IT + "desc/use");
		Loop.Run(1.5f);
		Assert.Null(o.ui._box);
		Assert.Equal(Character.eSTATE.FISHING, o.GetHero()._state);
		// A tap on the ground pulls the line: the first catch is fish fat.
		Loop.Tap("world/layer_0/ground_0");
		Game.Play(5f);
		Assert.Equal(Character.eSTATE.STAY, o.GetHero()._state);
		Assert.Equal(1, o.d.Item(Data.eITEM.FISH_FAT));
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
		Loop.Tap(IT + "parts_8");
		Loop.Run(1f);
		Loop.Tap(IT + "desc/use");
		Assert.Equal(1, o.d.Item(Data.eITEM.FISH_OIL));
		Assert.Equal("1", Game.Text(IT + "parts_8/item_count"));
		Assert.Equal(o.ts.InfoText(Info.eINFO.ITEM), Game.Text("camera_ui/ui_info/info/text"));
		Loop.Run(1f);
		Assert.Equal(o.ts.ItemFailed(Item.eUSE_ITEM_RESULT.CREATE_FISH_OIL), Game.Text(IT + "word/prompt/desc"));
		Loop.Tap(IT + "word/b_back");
		Loop.Run(1f);

		Loop.Tap(IT + "parts_3");
		Loop.Run(1f);
		Loop.Tap(IT + "desc/use");
		Loop.Run(1f);
		Assert.Equal(o.ts.ItemFailed(Item.eUSE_ITEM_RESULT.NOT_HERE), Game.Text(IT + "word/prompt/desc"));
		Assert.NotNull(o.ui._box);
		Game.NoErrors();
	}

	const string KEY = BOX + "category/key/";

	[Fact]
	public void KeyPageShowsProgressDescriptionAndOpensAHintByTheTimer() {
		Game.InGame(d => {
			d.SetKey(40, Data.eKEY.DIARY);
			d.SetKey(100, Data.eKEY.WITCH_TREASURE);
			d.SetHelp(Data.eHELP.KEY, 1);
			d.SetHelp(Data.eHELP.HINT, 1);
		});
		Open("key");
		Assert.Equal("40%", Game.Text(KEY + "contents/parts_2/per"));
		Assert.Equal(o.ts.KeyText(Data.eKEY.DIARY), Game.Text(KEY + "contents/parts_2/name"));
		Loop.Tap(KEY + "contents/parts_2");
		Loop.Run(2f);
		Assert.Equal(o.ts.KeyDescText((int)Data.eKEY.DIARY), Game.Text(KEY + "desc/text"));
		Assert.Equal("UNOPENED", Game.Text(KEY + "hint/contents/hint_1/text"));

		Loop.Tap(KEY + "hint/contents/hint_1");
		Loop.Run(1f);
		Assert.Equal(o.ts.SteamText(TextSet.SteamData.eTYPE.HINT_PROMPT), Game.Text(KEY + "video/prompt/desc"));
		Loop.Tap(KEY + "video/b_play");
		Loop.Run(2f);
		Data.eEVENT hint = o.d.GetHint(Data.eKEY.DIARY, 0);
		Assert.Equal(1, o.d.Hint(hint));
		Assert.Equal(o.ts.HintText(hint), Game.Text(KEY + "hint/contents/hint_1/text"));
		// The next hint waits for the timer.
		Assert.StartsWith("TIME 09:5", Game.Text(KEY + "hint/timer"));
		Assert.Equal(3f, Game.Get<Animation>(KEY + "hint/contents/hint_2")["box_hint_parts"].time);
		Game.NoErrors();
	}

	[Fact]
	public void OnMobileAHintOpensAfterTheRewardedVideo() {
		Game.InGame(d => {
			d.SetKey(100, Data.eKEY.WITCH_TREASURE);
			d.SetHelp(Data.eHELP.KEY, 1);
			d.SetHelp(Data.eHELP.HINT, 1);
		}, RuntimePlatform.Android);
		Open("key");
		Loop.Tap(KEY + "contents/parts_2");
		Loop.Run(3f);
		Loop.Tap(KEY + "hint/contents/hint_1");
		Loop.Run(1f);
		Assert.Equal(o.ts.VideoDesc(), Game.Text(KEY + "video/prompt/desc"));
		Loop.Tap(KEY + "video/b_play");
		Loop.Run(2f);
		Data.eEVENT hint = o.d.GetHint(Data.eKEY.DIARY, 0);
		Assert.Equal(1, o.d.Hint(hint));
		Assert.Equal(o.ts.HintText(hint), Game.Text(KEY + "hint/contents/hint_1/text"));
		Game.NoErrors();
	}

	const string ACH = BOX + "category/achievement/";

	[Fact]
	public void AchievementPageDescribesAGainedOneAndTitlesALockedOne() {
		Game.InGame(d => d.SetAchievement(1, Data.eACHIEVEMENT.SAD_END_1));
		Open("achievement");
		Loop.Tap(ACH + "parts_2");
		Loop.Run(1f);
		Assert.Equal(o.ts.AchievementName(Data.eACHIEVEMENT.SAD_END_1), Game.Text(ACH + "desc/name"));
		Assert.Equal(o.ts.AchievementDesc(Data.eACHIEVEMENT.SAD_END_1), Game.Text(ACH + "desc/desc"));
		Loop.Tap(ACH + "parts_2");
		Loop.Run(1f);
		Loop.Tap(ACH + "parts_10");
		Loop.Run(1f);
		Assert.Equal(o.ts.AchievementName(Data.eACHIEVEMENT.TRUE_END) + "\n" + o.ts.VasesText(2), Game.Text(ACH + "title_only/text"));
		Game.NoErrors();
	}

	const string SET = BOX + "category/setting/";

	[Fact]
	public void DesktopSettingsSetVolumeLanguageFullScreenAndLinksAndAreKept() {
		string data = Game.InGame();
		Open("setting");
		Assert.Equal("MAX", Game.Text(SET + "sound_steam/volume"));
		Assert.Equal("version: " + Application.version, Game.Text(SET + "version"));
		Loop.Tap(SET + "sound_steam/b_down");
		Assert.Equal("9", Game.Text(SET + "sound_steam/volume"));
		Assert.Equal(0.9f, AudioListener.volume, 3);

		string ja = o.ts.CategoryName(BoxManager.eCATEGORY.SETTING);
		Loop.Tap(SET + "lang/b_en");
		Loop.Run(1f);
		Assert.Equal(Data.eLANG.EN, o.d.lang);
		Assert.NotEqual(ja, o.ts.CategoryName(BoxManager.eCATEGORY.SETTING));
		Assert.Equal(o.ts.CategoryName(BoxManager.eCATEGORY.SETTING), Game.Text(BOX + "category/name"));

		Assert.Equal("FULL\nSCREEN", Game.Text(SET + "ads/title"));
		Loop.Tap(SET + "ads/b_on");
		Assert.True(Screen.fullScreen);
		Loop.Tap(SET + "ads/b_off");
		Assert.False(Screen.fullScreen);
		Assert.False(GameObject.Find(SET + "b_link") != null);
		Loop.Tap(SET + "b_twitter");
		Assert.Contains("OpenURL: https://social.example/sampledev", Game.log.ToString());
		Close();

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
		Loop.Tap(SET + "sound/b_off");
		Assert.Equal(0, o.d.Volume());
		Assert.Equal(0f, AudioListener.volume);

		Loop.Tap(SET + "ads/b_off");
		Loop.Run(1f);
		Assert.Equal(o.ts.PurchasesText(TextSet.PurchaseData.eTYPE.ADS_DESC), Game.Text("camera_ui/box_ads/prompt/desc"));
		Loop.Tap("camera_ui/box_ads/b_ok");
		Loop.Run(1f);
		Assert.Equal(o.ts.PurchasesText(TextSet.PurchaseData.eTYPE.FAILURE), Game.Text("camera_ui/box_purchase_success/prompt/desc"));
		Assert.Equal(0, o.d.Purchase(Purchaser.eTYPE.ADS));
		Assert.Equal(1, o.d.ads);
		Loop.Tap("camera_ui/box_purchase_success/exit");
		Loop.Run(1f);
		Assert.Null(GameObject.Find("camera_ui/box_purchase_success"));

		Loop.Tap(SET + "donation/b_do");
		Loop.Run(1f);
		Loop.Tap("camera_ui/box_donation/b_price_1");
		Loop.Run(1f);
		Assert.Equal(o.ts.PurchasesText(TextSet.PurchaseData.eTYPE.FAILURE), Game.Text("camera_ui/box_purchase_success/prompt/desc"));
		Assert.Equal(0, o.d.Donation(Purchaser.eTYPE.DONATION_1));
		Game.NoErrors();
	}

	[Fact]
	public void WithAdRemovalBoughtTheAdsRowSwitchesAdsOffAndOn() {
		Game.InGame(platform: RuntimePlatform.Android);
		Open("setting");
		Loop.Tap(SET + "ads/b_off");
		Loop.Run(1f);
		Game.Buy(() => Loop.Tap("camera_ui/box_ads/b_ok"));
		Assert.Equal(1, o.d.Purchase(Purchaser.eTYPE.ADS));
		Assert.Equal(0, o.d.ads);
		Loop.Tap(SET + "ads/b_on");
		Assert.Equal(1, o.d.ads);
		Loop.Tap(SET + "ads/b_off");
		Assert.Equal(0, o.d.ads);
		Assert.Null(GameObject.Find("camera_ui/box_ads"));
		Loop.Tap(SET + "ads/b_on");
		Assert.Equal(1, o.d.ads);
	}

	[Fact]
	public void OnIPhoneRestorePurchasesAsksTheStore() {
		Game.InGame(platform: RuntimePlatform.IPhonePlayer);
		Open("setting");
		Loop.Tap(SET + "b_restore");
		Loop.Run(0.5f);
		Assert.Contains("RestorePurchases continuing", Game.log.ToString());
		Game.NoErrors();
	}

	const string DATA = BOX + "category/data/";

	[Fact]
	public void DataSlotsSaveRestoreAndDelete() {
		Game.InGame();
		Loop.Run(20f);
		Data.sTIME saved = o.d.Time();
		Open("data");
		Assert.Equal("EMPTY", Game.Text(DATA + "data_1/date"));
		Loop.Tap(DATA + "data_1");
		Loop.Tap(DATA + "b_save");
		Loop.Run(0.5f);
		Assert.Equal(o.ts.VasesText(18), Game.Text(DATA + "restore_area/prompt/desc"));
		Loop.Tap(DATA + "restore_area/b_ok");
		Loop.Run(0.5f);
		Assert.StartsWith("DATA.1\n", Game.Text(DATA + "data_1/date"));
		Assert.Equal(saved.hour % 24 + ":" + saved.minute.ToString("00"), Game.Text(DATA + "data_1/time/text"));
		Close();

		// Time goes on; the restore takes the run back to the saved one.
		Loop.Run(30f);
		Assert.NotEqual(saved, o.d.Time());
		Open("data");
		Loop.Tap(DATA + "data_1");
		Loop.Tap(DATA + "b_restore");
		Loop.Run(0.5f);
		Assert.Equal(o.ts.VasesText(20), Game.Text(DATA + "restore_area/prompt/desc"));
		Loop.Tap(DATA + "restore_area/b_ok");
		Loop.Run(2f);
		Assert.Null(o.ui._box);
		Assert.Equal(saved, o.d.Time());
		Assert.Equal(o.ts.InfoText(Info.eINFO.RESTORE), Game.Text("camera_ui/ui_info/info/text"));

		Open("data");
		Loop.Tap(DATA + "data_1");
		Loop.Tap(DATA + "b_delete");
		Loop.Run(0.5f);
		Assert.Equal(o.ts.VasesText(19), Game.Text(DATA + "restore_area/prompt/desc"));
		Loop.Tap(DATA + "restore_area/b_ok");
		Loop.Run(0.5f);
		Assert.Equal("EMPTY", Game.Text(DATA + "data_1/date"));
		Assert.False(PlayerPrefs.HasKey("data1.date"));
		Game.NoErrors();
	}

	[Fact]
	public void SavingOutsideTheGameIsRefused() {
		Game.Boot();
		Open("data");
		Loop.Tap(DATA + "data_2");
		Loop.Tap(DATA + "b_save");
		Loop.Run(0.5f);
		Assert.Equal(o.ts.VasesText(21), Game.Text(DATA + "message/prompt/desc"));
		Assert.Equal("EMPTY", Game.Text(DATA + "data_2/date"));
	}

	[Fact]
	public void TipsPageOnceASecondAndTheLastPageMarksTheHelpSeen() {
		Game.InGame(d => d.SetKey(100, Data.eKEY.WITCH_TREASURE));
		Open("key");
		Loop.Tap(KEY + "contents/parts_1");
		Loop.Run(0.5f);
		Assert.Equal(o.ts.TipsText(Data.eHELP.KEY, 0), Game.Text("camera_ui/box_tips/text"));
		// Within the first second a tap is taken but does not page.
		Loop.Tap("camera_ui/box_tips");
		Assert.Equal(o.ts.TipsText(Data.eHELP.KEY, 0), Game.Text("camera_ui/box_tips/text"));
		for (int page = 1; page < o.ts.TipsTextLength(Data.eHELP.KEY); page++) {
			Loop.Run(1.2f);
			Loop.Tap("camera_ui/box_tips");
			Assert.Equal(o.ts.TipsText(Data.eHELP.KEY, page), Game.Text("camera_ui/box_tips/text"));
		}
		Assert.Equal(0, o.d.Help(Data.eHELP.KEY));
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
			d.SetKey(100, Data.eKEY.WITCH_TREASURE);
			d.SetHelp(Data.eHELP.KEY, 1);
			d.SetHelp(Data.eHELP.HINT, 1);
			d.SteamUpdateHintTime();
		});
		Assert.False(o.d.SteamIsValidOpenHint());
		Assert.InRange(o.d.SteamTimeReminder(), 590, 600);

		// Eight seconds left, as saved.
		PlayerPrefs.SetInt("steam_hint", 8);
		PlayerPrefs.Save();
		Game.Boot(data: data);
		Assert.Equal(8, o.d.SteamTimeReminder());
		Open("key");
		Loop.Tap(KEY + "contents/parts_2");
		Loop.Run(0.5f);
		Assert.StartsWith("TIME 00:0", Game.Text(KEY + "hint/timer"));
		Assert.Equal(3f, Game.Get<Animation>(KEY + "hint/contents/hint_1")["box_hint_parts"].time);
		Loop.Run(6f);
		Assert.True(o.d.SteamIsValidOpenHint());
		Assert.Equal("", Game.Text(KEY + "hint/timer"));
		Assert.Equal(2f, Game.Get<Animation>(KEY + "hint/contents/hint_1")["box_hint_parts"].time);
		Game.NoErrors();
	}

	[Fact]
	public void OnMobileEveryThirdClosingOfTheBoxShowsAnInterstitial() {
		Game.InGame(platform: RuntimePlatform.Android);
		for (int i = 0; i < 2; i++) {
			Open();
			Close();
		}
		Assert.DoesNotContain("interstitialAdShowed", Game.log.ToString());
		Open();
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
