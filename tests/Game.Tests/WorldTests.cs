/*
 * Tests for play in the world and for the developer tools. Loop.Tap routes a tap on a named object
 * to the hero, an item, a character or a UI box. The cases check the resulting hero state, pause
 * count, data values and displayed text. The later tests check layer visibility and sprite
 * sorting. The last two add the Output and OriginDebug components by hand.
 */
using UnityEngine;
using Xunit;

/// <summary>Taps in the world, layers and sorting, the developer tools.</summary>
public class WorldTests {
	[Fact]
	public void TapOnASpotWalksTheHeroThere() {
		Game.InGame();
		Hero hero = o.GetHero();
		Loop.Tap("world/layer_0/spot_sea");
		Assert.Equal(Character.eSTATE.WALK, hero._state);
		Assert.False(hero._ad.double_tap);
		// A tap starts a walk rather than a run, and the pointer animation marks the destination.
		Assert.True(o.pointer.GetComponent<Animation>().isPlaying);
		Loop.Run(8f);
		Assert.Equal(Character.eSTATE.STAY, hero._state);
		Assert.Equal(Area.eSPOT.SEA, hero._spot);
		// After 8 s the hero has arrived, stopped, recorded the sea spot and stands within 0.01 of
		// it.
		Assert.True(Vector2.Distance(hero.transform.position, GameObject.Find("world/layer_0/spot_sea").transform.position) < 0.01f);
		Game.NoErrors();
	}

	[Fact]
	public void TwoTapsWithinFourTenthsOfASecondRun() {
		Game.InGame();
		// Two taps with no time run between them count as a double tap. After 0.5 s, more than the
		// 0.4 s window, the next tap is single again.
		Loop.Tap("world/layer_0/spot_sea");
		Loop.Tap("world/layer_0/spot_lake");
		Assert.True(o.GetHero()._ad.double_tap);
		Loop.Run(0.5f);
		Loop.Tap("world/layer_0/spot_sea");
		Assert.False(o.GetHero()._ad.double_tap);
	}

	[Fact]
	public void TapOnAnItemRunsItsEvent() {
		Game.InGame();
		GameObject item = GameObject.Find("world/layer_0/item_baby_ornament");
		Loop.Tap("world/layer_0/item_baby_ornament");
		Assert.False(item.activeSelf);
		Assert.Equal(1, o.d.Item(Data.eITEM.BABY_ORNAMENT));
		// Picking up the item pauses the game once. After 3 s of play its name has been shown and
		// the pause is released.
		Assert.Equal(1, o.d.pause);
		Game.Play(3f);
		Assert.Contains(o.ts.ItemName(Data.eITEM.BABY_ORNAMENT), Game.shown);
		Assert.Equal(0, o.d.pause);
		Game.NoErrors();
	}

	[Fact]
	public void TapOnACharacterTalksWithTheHeroUntilTheNextTap() {
		Game.InGame();
		Hero hero = o.GetHero();
		Character thief = o.character[(int)Character.eTYPE.THIEF_1];
		Loop.Tap("world/layer_0/thief_1");
		Assert.True(thief._talking);
		Assert.True(hero._talking);
		Assert.Equal(o.ts.CharacterDesc(Character.eTYPE.THIEF_1), Game.Text("world/layer_0/thief_1/speech"));

		// The next tap only ends the talk: the hero stays put instead of walking to the tapped
		// spot.
		Loop.Tap("world/layer_0/spot_sea");
		Assert.False(thief._talking);
		Assert.False(hero._talking);
		Assert.Equal(Character.eSTATE.STAY, hero._state);
		Game.NoErrors();
	}

	[Fact]
	public void TapOnAnUnregisteredCharacterRegistersItWhenAnotherIsTheTarget() {
		// The mouse is the target, so tapping the thief, which is not yet registered, registers
		// the thief instead of talking to it.
		Game.InGame(d => d.SetTarget(Character.eTYPE.MOUSE));
		Assert.Same(o.character[(int)Character.eTYPE.MOUSE], o.map.Target());
		Loop.Tap("world/layer_0/thief_1");
		Loop.Run(2f);
		Assert.Equal(1, o.d.CharacterReg(Character.eTYPE.THIEF_1));
		Assert.Equal(o.ts.CharacterName(Character.eTYPE.THIEF_1), Game.Text("camera_ui/box_register/name"));
		// The register box holds one pause until its background is tapped. After that, the
		// character info text is shown and the pause count drops back to 0.
		Assert.Equal(1, o.d.pause);

		Loop.Tap("camera_ui/box_register/bg");
		Loop.Run(1f);
		Assert.Null(GameObject.Find("camera_ui/box_register"));
		Assert.Equal(o.ts.InfoText(Info.eINFO.CHARACTER), Game.Text("camera_ui/ui_info/info/text"));
		Assert.Equal(0, o.d.pause);

		// Registered now: a tap shows its name.
		Loop.Tap("world/layer_0/thief_1");
		Assert.Equal(o.ts.CharacterName(Character.eTYPE.THIEF_1), Game.Text("camera_ui/introduct_character/contents/text"));
		Game.NoErrors();
	}

	[Fact]
	public void OnlyTheLayerOfTheTargetsFocusIsShown() {
		Game.InGame(d => {
			// With the target's focus on layer 2, the layer 0 objects are moved to LAYER_IGNORE.
			// Layer 2 keeps its ground on AREA and its character on LAYER_CHARACTER.
			d.SetFocus(2, Character.eTYPE.MOUSE);
			d.SetTarget(Character.eTYPE.MOUSE);
		});
		Assert.Equal(UI.LAYER_IGNORE, GameObject.Find("world/layer_0/ground_0").layer);
		Assert.Equal(UI.LAYER_IGNORE, GameObject.Find("world/layer_0/hero").layer);
		Assert.Equal(LayerMask.NameToLayer("AREA"), GameObject.Find("world/layer_2/ground_2").layer);
		Assert.Equal(UI.LAYER_CHARACTER, GameObject.Find("world/layer_2/mouse").layer);
		Game.NoErrors();
	}

	[Fact]
	public void CharactersSortAroundTheHeroByHeight() {
		Game.InGame();
		SpriteRenderer hero = o.GetHero()._sprite;
		SpriteRenderer thief = o.character[(int)Character.eTYPE.THIEF_1]._sprite;
		// At the start the thief draws in front of the hero.
		Assert.True(thief.sortingOrder > hero.sortingOrder);
		// The hero walks below the others: they go behind it, the higher one further back.
		Character mother = o.character[(int)Character.eTYPE.MATURE_MOTHER];
		// The mother is raised 3 units, so once the hero walks down to the sea both characters
		// draw behind the hero, and the mother draws further back than the thief.
		mother.transform.localPosition += new Vector3(0f, 3f, 0f);
		Loop.Tap("world/layer_0/spot_sea");
		Loop.Run(8f);
		Assert.True(thief.sortingOrder < hero.sortingOrder);
		Assert.True(mother._sprite.sortingOrder < thief.sortingOrder);
		Game.NoErrors();
	}

	[Fact]
	public void OverlappingCharactersSortByTheirHeight() {
		Game.InGame();
		Character low = o.character[(int)Character.eTYPE.THIEF_1];
		Character high = o.character[(int)Character.eTYPE.THIEF_2];
		// Placed 0.5 below the thief, THIEF_2 draws one order in front of the thief's
		// via_sortingOrder, and placed 0.5 above it draws one behind. Moved 10 units to the side,
		// it no longer overlaps and falls back to its own via_sortingOrder.
		high.transform.localPosition = low.transform.localPosition + new Vector3(0f, -0.5f, 0f);
		Loop.Frame();
		Assert.Equal(low.via_sortingOrder + 1, high._sprite.sortingOrder);
		high.transform.localPosition = low.transform.localPosition + new Vector3(0f, 0.5f, 0f);
		Loop.Frame();
		Assert.Equal(low.via_sortingOrder - 1, high._sprite.sortingOrder);
		high.transform.localPosition = low.transform.localPosition + new Vector3(10f, 0f, 0f);
		Loop.Frame();
		Assert.Equal(high.via_sortingOrder, high._sprite.sortingOrder);
	}

	[Fact]
	public void OutputLogsTheMapTablesWithTheLiveRow() {
		Game.InGame();
		Output output = new GameObject("output").AddComponent<Output>();
		// Moves layer 3 so that the logged table must contain this live position, 1.5 by -2.25.
		o.layer[3].transform.localPosition = new Vector3(1.5f, -2.25f, 0f);
		output._output_focus = 0;
		output._output = true;
		Loop.Frame();
		string log = Game.log.ToString();
		Assert.Contains("public static readonly Vector2[,,] tLAYER_POSITION = {", log);
		Assert.Contains("new Vector2(1.5f, -2.25f)", log);
		// The output is done in one frame: the flag is cleared after logging.
		Assert.False(output._output);
		Game.NoErrors();
	}

	[Fact]
	public void OriginDebugButtonDeletesAllDataAndWhatAnEventLeftUp() {
		string data = Game.InGame();
		o.d.SetItem(1, Data.eITEM.ROD);
		o.d.SetAchievement(1, Data.eACHIEVEMENT.FIRST_CLEAR);
		o.d.SaveData();
		// Stock slot 2 is saved so the test can check that the reset clears it too.
		o.d.SaveStockData(o.d.current, 2);
		GameObject button = new GameObject("debug");
		// The button sits on the UI layer under camera_ui and has a collider, so a tap can hit it.
		button.layer = UI.LAYER_UI;
		button.transform.parent = o.camera_ui.transform;
		button.AddComponent<BoxCollider2D>();
		button.AddComponent<OriginDebug>();
		// In the middle of an ending: its effects go with it.
		o.events.OccurEvent(Data.eEVENT.ENDING);
		// Plays the ending for up to 30 s, until its noise effect appears.
		Game.Play(30f, () => GameObject.Find("camera_ui/noise") != null);
		Assert.NotNull(GameObject.Find("camera_ui/noise"));
		Loop.Tap("camera_ui/debug");
		Loop.Run(1f);
		// The tap clears the ending's noise, the item, the prologue, the achievement and the
		// achievement list. It also returns the mode to INIT and disables stock slot 2.
		Assert.Null(GameObject.Find("camera_ui/noise"));
		Assert.Equal(0, o.d.Item(Data.eITEM.ROD));
		Assert.Equal(0, o.d.Event(Data.eEVENT.PROLOGUE));
		Assert.Equal(0, o.d.Achievement(Data.eACHIEVEMENT.FIRST_CLEAR));
		Assert.Empty(SteamWrapper.achieved);
		Assert.Equal(Data.eMODE.INIT, o.d.Mode());
		Data.StockData slot = new Data.StockData(2);
		o.d.LoadData(slot, 2);
		Assert.Equal(0, slot.enabled);

		// Booting again from the data taken at the start still finds no achievement and plays the
		// opening roll.
		Game.Boot(data: data);
		Assert.Equal(0, o.d.Achievement(Data.eACHIEVEMENT.FIRST_CLEAR));
		Assert.Equal(Title.eSTATE.OPENING, o.ui._title.state);
	}
}
