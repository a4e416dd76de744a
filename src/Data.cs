/*
 * Game state lives in int arrays indexed by the enums below, and in the slot data of current.
 * LoadData fills them from PlayerPrefs, where each array is stored as a comma-joined string, and
 * every accessor depends on those arrays, so LoadData must run before any of them. SaveData writes
 * the state back to slot 0 and to the keys that survive a retry; SaveStockData copies the same
 * state into another slot. DeleteRun removes a slot's keys by the suffixes in tRUN_KEY.
 */
using System;
using UnityEngine;

/// <summary>
/// The game state and its saves. PlayerPrefs keys "dataN.*" hold the run of slot N (0 is the
/// current data, 1 and 2 the stock slots); the other keys hold what survives a retry.
/// </summary>
public class Data {
	// BAD_END 84, NORMAL_END 86 and TRUE_END 87 are saved by number (SaveEndingEvent).
	public enum eEVENT {
		/// <summary>
		/// Events are saved by position in a comma list, so reordering or inserting members shifts
		/// the meaning of saves already written; the events array gets one entry per member
		/// (Enum.GetValues).
		/// </summary>
		PROLOGUE, THIEF_IN_SEASIDE, THIEF_1_FIRST_TALK, THIEF_DROP_VASES, CAT_STEAL_VASES, CAT_AT_BELL_TOWER,
		GET_VASES, HEAR_RESIDENT, BELL_LADDER, READ_LETTER, CHECK_GODDESS, KEY_OF_BASEROOM, MOUSE_WHERE_FROM,
		GET_STICK, AX_WOODCUTTER, FISH_OIL_BY_FISH, ROD_IN_HOUSE, LETTER_IS_TOWER, FLINT_IN_WELL, GET_DIARY,
		READ_DIARY, TWO_MOTHER_STATUE, PRAY_TO_MOTHER_STATUE, INTO_LAKE, BABY_STATUE_IN_LEFT_TOWER,
		BABY_TO_MOTHER, GET_DAGGER, QUEEN_INDICATE_BACK, ADOLESCENT_IS_BRIDGE, MOON_AIMING_TIME, QUEENS_MARK,
		STORAGE_WHEN_NO_FISHERMAN, LIGHT_IN_STORAGE, STORAGE_FROM_STAIRS, PILLER_ROOM, RUSTED_RING, GET_RING,
		QUEENS_NAME, DROP_AX, ROPE_IS_HOUSE_1, ROPE_IS_HOUSE_2, ROPE_IS_HOUSE_3, ROPE_IS_TOWER, ROPE_IS_BOAT,
		THIEF_IN_FOREST, TRANSLATION_DOC, SECRET_OF_WITCH, EMERALD_SWORD_IS_CASTLE, GET_EMERALD_SWORD,
		GO_TO_GOLDSMITH, AX_WOODCUTTER_SECRET_ROOM, GET_DOC, CHARACTER_REG, NARRATION, ITEM, GET_AX,
		GET_AX_FROM_WOODCUTTER, WOOD_CUTTING, GET_AX_PERMISSION, BOY_RUNNING, WITCH_TREE, LIGHT_STORAGE,
		LIGHT_STORAGE_BY_FISHERMAN, ANGRY_FISHERMAN, LIGHT_BASEMENT_ROOM, REQUEST_TO_GOLDSMITH, POLISH_RING,
		FISHING_FAILED, FISHING_FISH_FAT, FISHING_FISH_MINI, OPEN_BASEMENT, FIRST_LIGHT_BASEMENT, DARK_BASEMENT,
		ENTER_THE_WELL, LIGHT_BASEMENT_1, LIGHT_BASEMENT_2, LIGHT_OFF_BASEMENT, FIRST_LIGHT_CAVE, DARK_CAVE,
		ENTER_THE_CAVE, LIGHT_CAVE_1, LIGHT_CAVE_2, LIGHT_CAVE_3, PUT_LAKE_AX,
		BAD_END = 84,
		PUT_CAVE_AX,
		NORMAL_END = 86,
		TRUE_END = 87,
		DROP_FLINT, ANXIETY, AFTER_GET_VASES, WITCH_BARRIER, LIGHT_OFF_STORAGE, TOUCH_LIGHT_TO_STORAGE,
		WITCH_GATE, THIEF_2_ESCAPE, DROP_RING, WAIT, ENDING_TRIGGER_KIND_GRANDMOTHER, ENDING_KIND_GRANDMOTHER,
		ENDING_BAR_MASTER_1, ENDING_BAR_MASTER_2, ENDING,
		SEASIDE_SOUTH, THIEF_FIRST_TALK_SKIP, TOP_TOWER, KEY_WITCH_TREASURE, KEY_LEGEND, KEY_DIARY, KEY_HOPE,
		KEY_RING, RELEASE_AX, DROP_AX_ROUTE, KEY_DOC, FISHING_START, SAD_END_1, SAD_END_2, SAD_END_3, SAD_END_4,
		NONE,
	}

	// BoxManager's tBOX_ITEM_ORDER after NONE.
	public enum eITEM {
		/// <summary>
		/// These are 18 members, the literal 18 used for StockData.item and LoadStock; a new item
		/// needs both raised.
		/// </summary>
		NONE, VASES, AX, ROD, RING, DAGGER, DIARY, FISH_OIL, FISH_FAT, FISH_MINI, DEMON_SUMMON_DOC, LETTER,
		FLINT, ROPE, BASEMENT_KEY, STICK, BABY_ORNAMENT, EMERALD_SWORD,
	}

	public enum eITEM_SUB {
		NONE, DROP_VASES, PUT_VASES, BELL_LADDER, GODDESS, BLOCK, PUT_BABY_ORNAMENT, DAGGER_AT_MARK, THIEF_BOOK,
		BONFIRE, DROP_AX, SECRET_ROOM_WALL, LAKE_AX, CAVE_AX, WITCH_TREE, STORAGE_DARK, LIGHT_STORAGE,
		DOOR_UNLOCK_SOUND, DARK_BASEMENT_1, LIGHT_BASEMENT_1, DARK_BASEMENT_2, LIGHT_BASEMENT_2, LIGHT_CAVE_1,
		DARK_CAVE_1, DARK_CAVE_2, DARK_CAVE_3, LIGHT_CAVE_2, LIGHT_CAVE_3, LIGHT_TO_STORAGE, WITCH_GATE,
		WITCH_GET_VASES, SECRET_FRUIT, WITCH_TREE_STABLE, LAST_SWORD,
	}

	public enum eITEM_ROPE {
		/// <summary>
		/// The rope array is sized by this enum's member count.
		/// </summary>
		NONE, HOUSE_1, HOUSE_2, HOUSE_3, TOWER, BOAT,
	}

	// The rows of the key page; WELL is the LEGEND row, the one key open before WITCH_TREASURE.
	public enum eKEY {
		/// <summary>
		/// MAX sizes the key arrays, and tHINT has one row for each member up to and including MAX.
		/// </summary>
		LEGEND, DIARY, RING, HOPE, DOC, WITCH_TREASURE, SWORD, MAX,
		WELL = LEGEND,
	}

	// The cells of the achievement page.
	public enum eACHIEVEMENT {
		/// <summary>
		/// MAX sizes the achievement array; SetAchievement sends the member's name to Steam, so
		/// renaming a member changes that string.
		/// </summary>
		FIRST_CLEAR, SAD_END_1, SAD_END_2, SAD_END_3, SAD_END_4, BAD_END, SWIM_DIE, DROP_FLINT, NORMAL_END,
		TRUE_END, HINT_ALL, ACHIEVEMENT_11, ACHIEVEMENT_12, ACHIEVEMENT_13, ACHIEVEMENT_14, MAX,
	}

	public enum eAREA { NONE, INDOOR, L1_BRIDGE_TOP, CAVE_OUT, ISLAND, SECRET }
	public enum eHELP { TARGET, KEY, HINT }
	public enum eLANG { JA, EN }
	public enum eMODE { INIT, OPENING, TITLE, TITLE_TO_GAME, GAME, MENU }
	public enum eLATERAL { NONE, LL }
	public enum ePOSE { NONE, SWIMMING }

	public struct sTIME {
		public int hour;
		public int minute;
	}

	/// <summary>
	/// The part of a data slot the data page shows.
	/// </summary>
	public class StockData {
		public int id;
		public int enabled;
		public DateTime save_date;
		public sTIME time;
		public int[] key = new int[(int)eKEY.MAX];
		public int[] item = new int[18];

		public StockData(int id) {
			this.id = id;
		}
	}

	// The hints of a key: the events that add to it, in the order of the Event code. MAX has none.
	static readonly eEVENT[][] tHINT = {
		new eEVENT[] { eEVENT.CHECK_GODDESS },
		new eEVENT[] { eEVENT.KEY_OF_BASEROOM, eEVENT.AX_WOODCUTTER, eEVENT.ROD_IN_HOUSE, eEVENT.FLINT_IN_WELL,
			eEVENT.GET_DIARY, eEVENT.READ_DIARY, eEVENT.GET_AX_FROM_WOODCUTTER, eEVENT.FIRST_LIGHT_BASEMENT },
		new eEVENT[] { eEVENT.GET_RING, eEVENT.QUEENS_NAME },
		new eEVENT[] { eEVENT.BELL_LADDER, eEVENT.READ_LETTER, eEVENT.BABY_STATUE_IN_LEFT_TOWER,
			eEVENT.BABY_TO_MOTHER, eEVENT.GET_DAGGER, eEVENT.QUEENS_MARK },
		new eEVENT[] { eEVENT.SECRET_OF_WITCH, eEVENT.GET_DOC },
		new eEVENT[] { eEVENT.GET_VASES },
		new eEVENT[] { eEVENT.GET_EMERALD_SWORD },
		new eEVENT[0],
	};

	// The endings' events survive a retry.
	static readonly eEVENT[] tENDING = {
		eEVENT.SAD_END_1, eEVENT.SAD_END_2, eEVENT.SAD_END_3, eEVENT.SAD_END_4,
		eEVENT.BAD_END, eEVENT.NORMAL_END, eEVENT.TRUE_END,
	};

	/// <summary>
	/// The suffixes Write sets under "dataN.", plus "date" from SaveStockData; DeleteRun removes
	/// just these, so a key added to Write but not here would outlive a delete.
	/// </summary>
	static readonly string[] tRUN_KEY = {
		"hour", "minute", "key", "item", "event", "hint", "rope", "reg", "area", "focus", "via",
		"target", "lateral", "pose", "elapsed", "bgm", "date",
	};

	// Seconds between two hints opened on Steam.
	const int STEAM_HINT_INTERVAL = 600;

	/// <summary>
	/// True on every platform other than Android and iPhone (see the constructor).
	/// </summary>
	public bool steam;
	public bool unabled;
	public StockData current;
	/// <summary>
	/// Nonzero stops tap walking in Character.Update; trigger routes and arrow-listed characters
	/// keep moving.
	/// </summary>
	public int pause;
	/// <summary>
	/// Multiplies each walk step in Character.Update; LoadData resets it to 1.
	/// </summary>
	public int time_speed;
	public eLANG lang;
	public int ads;
	public int hint_eye;

	eMODE mode;
	float elapsed_time;
	/// <summary>
	/// All null until LoadData; events and hint are indexed by eEVENT, the other four by
	/// Character.eTYPE below NONE.
	/// </summary>
	int[] events, hint, rope, character_reg, area, focus, via_index;
	Character.eTYPE target;
	eLATERAL lateral;
	ePOSE pose;
	SoundListener.eBGM bgm;
	int[] achievement, help, purchase, donation;
	int volume;
	/// <summary>
	/// The Time.time value at which the next Steam hint may open.
	/// </summary>
	float steam_hint_time;

	public Data() {
		steam = Application.platform != RuntimePlatform.Android && Application.platform != RuntimePlatform.IPhonePlayer;
	}

	//---------------------------
	//	State
	//---------------------------
	public int Event(eEVENT e) { return events[(int)e]; }
	// No caller passes false.
	public void SetEvent(int value, eEVENT e, bool update) { events[(int)e] = value; }
	public int Hint(eEVENT e) { return hint[(int)e]; }
	public void SetHint(int value, eEVENT e) { hint[(int)e] = value; }
	/// <summary>
	/// Row by key, then index within it; GetHintLength gives the bound, e.g. RING has 2.
	/// </summary>
	public eEVENT GetHint(eKEY key, int index) { return tHINT[(int)key][index]; }
	public int GetHintLength(eKEY key) { return tHINT[(int)key].Length; }
	public void SetHintEye(int value) { hint_eye = value; }

	/// <summary>
	/// Items and keys live in the current StockData, so a stock slot shows them without loading the
	/// run.
	/// </summary>
	public int Item(eITEM item) { return current.item[(int)item]; }
	public void SetItem(int value, eITEM item) { current.item[(int)item] = value; }
	public int Rope(eITEM_ROPE r) { return rope[(int)r]; }
	public void SetRope(int value, eITEM_ROPE r) { rope[(int)r] = value; }
	public int Key(eKEY key) { return current.key[(int)key]; }
	public void SetKey(int value, eKEY key) { current.key[(int)key] = value; }

	public int Achievement(eACHIEVEMENT a) { return achievement[(int)a]; }
	public void SetAchievement(int value, eACHIEVEMENT a) {
		achievement[(int)a] = value;
		if (steam) SteamWrapper.SetAchievement(a.ToString());
	}
	public int CharacterReg(Character.eTYPE type) { return character_reg[(int)type]; }
	public void SetCharacterReg(int value, Character.eTYPE type) { character_reg[(int)type] = value; }
	public int Help(eHELP h) { return help[(int)h]; }
	public void SetHelp(eHELP h, int value) { help[(int)h] = value; }

	/// <summary>
	/// The stored int is cast back to eAREA.
	/// </summary>
	public eAREA Area(Character.eTYPE type) { return (eAREA)area[(int)type]; }
	public int Focus(Character.eTYPE type) { return focus[(int)type]; }
	public void SetFocus(int value, Character.eTYPE type) { focus[(int)type] = value; }
	public int ViaIndex(Character.eTYPE type) { return via_index[(int)type]; }
	public void SetViaIndex(int value, Character.eTYPE type) { via_index[(int)type] = value; }
	public Character.eTYPE Target() { return target; }
	public void SetTarget(Character.eTYPE type) { target = type; }
	public eLATERAL Lateral() { return lateral; }
	public void SetLateral(eLATERAL value) { lateral = value; }
	public ePOSE Pose() { return pose; }

	public eMODE Mode() { return mode; }
	// The title leads into the game: TITLE_TO_GAME while the view goes over, then the opening
	// the first time (before the prologue has run) and the game after it.
	public void UpdateMode() {
		// INIT goes to TITLE_TO_GAME; from there OPENING while the PROLOGUE event is 0, else GAME;
		// OPENING goes to GAME. TITLE, GAME and MENU stay as they are, so further calls do
		// nothing.
		if (mode == eMODE.INIT) mode = eMODE.TITLE_TO_GAME;
		else if (mode == eMODE.TITLE_TO_GAME) mode = Event(eEVENT.PROLOGUE) == 0 ? eMODE.OPENING : eMODE.GAME;
		else if (mode == eMODE.OPENING) mode = eMODE.GAME;
	}

	public sTIME Time() { return current.time; }
	public void SetTime(sTIME time) { current.time = time; }
	public float ElapsedTime() { return elapsed_time; }
	public void SetElapsedTime(float time) { elapsed_time = time; }
	public void SetPause(int value) { pause = value; }
	public void SetTimeSpeed(int value) { time_speed = value; }

	public SoundListener.eBGM Bgm() { return bgm; }
	public void SetBGM(SoundListener.eBGM value) { bgm = value; }
	// On mobile the sound row: 1 on, 0 off. On Steam a level 0 to 10 (SetVolumeSteam).
	public int Volume() { return volume; }
	public void SetVolume(int value) {
		volume = value;
		// Mobile values 1 and 0 map straight to full and silent listener volume.
		AudioListener.volume = value;
	}
	public void SetVolumeSteam(int value) {
		volume = value;
		// A level of 7 gives a listener volume of 0.7.
		AudioListener.volume = value / 10f;
	}
	public void SetLang(eLANG value) { lang = value; }
	public void SetAds(int value) { ads = value; }
	public int Purchase(Purchaser.eTYPE type) { return purchase[(int)type]; }
	public void SetPurchase(Purchaser.eTYPE type, int value) { purchase[(int)type] = value; }
	public int Donation(Purchaser.eTYPE type) { return donation[(int)type]; }
	public void SetDonation(Purchaser.eTYPE type, int value) { donation[(int)type] = value; }
	/// <summary>
	/// DonationId and DonationIndex undo each other: index 0 is DONATION_1, index 2 is DONATION_1 +
	/// 2.
	/// </summary>
	public static Purchaser.eTYPE DonationId(int index) { return Purchaser.eTYPE.DONATION_1 + index; }
	public static int DonationIndex(Purchaser.eTYPE type) { return type - Purchaser.eTYPE.DONATION_1; }

	// Steam hint timer: the time counts while the game runs.
	public bool SteamIsValidOpenHint() { return SteamTimeReminder() == 0; }
	/// <summary>
	/// Seconds left, rounded up and never below 0: with steam_hint_time 100.2 and Time.time 40,
	/// ceil(60.2) gives 61.
	/// </summary>
	public int SteamTimeReminder() { return Math.Max(0, (int)Math.Ceiling(steam_hint_time - UnityEngine.Time.time)); }
	/// <summary>
	/// After a hint opens, the next waits STEAM_HINT_INTERVAL seconds from now.
	/// </summary>
	public void SteamUpdateHintTime() { steam_hint_time = UnityEngine.Time.time + STEAM_HINT_INTERVAL; }

	//---------------------------
	//	Load
	//---------------------------
	public void LoadData(int id) {
		string prefix = "data" + id + ".";
		// Whatever slot is read, the result is the current data with id 0 and enabled.
		current = new StockData(0);
		current.enabled = 1;
		LoadStock(current, prefix);
		// Ints pads a short saved list with zeros, so events added to the enum start at 0 on old
		// saves.
		events = Ints(prefix + "event", Enum.GetValues(typeof(eEVENT)).Length);
		hint = Ints(prefix + "hint", events.Length);
		rope = Ints(prefix + "rope", Enum.GetValues(typeof(eITEM_ROPE)).Length);
		// One entry for each character type below NONE; CURSOR is included at index 0.
		int characters = (int)Character.eTYPE.NONE;
		character_reg = Ints(prefix + "reg", characters);
		area = Ints(prefix + "area", characters);
		focus = Ints(prefix + "focus", characters);
		via_index = Ints(prefix + "via", characters);
		// HERO is the target when the slot has none.
		target = (Character.eTYPE)PlayerPrefs.GetInt(prefix + "target", (int)Character.eTYPE.HERO);
		// The target is always a registered character: the box's character page starts from it.
		character_reg[(int)target] = 1;
		lateral = (eLATERAL)PlayerPrefs.GetInt(prefix + "lateral", 0);
		pose = (ePOSE)PlayerPrefs.GetInt(prefix + "pose", 0);
		elapsed_time = PlayerPrefs.GetFloat(prefix + "elapsed", 0f);
		bgm = (SoundListener.eBGM)PlayerPrefs.GetInt(prefix + "bgm", (int)SoundListener.eBGM.FIELD);

		// Endings reached in any earlier run are set to 1 here even when this slot never reached
		// them; a 0 in the inherited list clears nothing.
		int[] ending = Ints("ending", tENDING.Length);
		for (int i = 0; i < tENDING.Length; i++) {
			if (ending[i] == 1) events[(int)tENDING[i]] = 1;
		}
		// Registered characters stay registered in later runs (the normal end registers them all).
		int[] reg = Ints("reg", characters);
		for (int i = 0; i < characters; i++) {
			if (reg[i] == 1) character_reg[i] = 1;
		}
		achievement = Ints("achievement", (int)eACHIEVEMENT.MAX);
		help = Ints("help", Enum.GetValues(typeof(eHELP)).Length);
		purchase = Ints("purchase", (int)Purchaser.eTYPE.MAX);
		donation = Ints("donation", (int)Purchaser.eTYPE.MAX);
		// Default volume is level 10 on Steam and 1 (on) on mobile.
		if (steam) SetVolumeSteam(PlayerPrefs.GetInt("volume", 10));
		else SetVolume(PlayerPrefs.GetInt("volume", 1));
		lang = (eLANG)PlayerPrefs.GetInt("lang", 0);
		ads = PlayerPrefs.GetInt("ads", 1);
		hint_eye = PlayerPrefs.GetInt("hint_eye", 1);
		// The saved remaining seconds are added to the new Time.time, so the wait resumes where it
		// stopped instead of counting time the game was closed.
		steam_hint_time = UnityEngine.Time.time + PlayerPrefs.GetInt("steam_hint", 0);

		// Each load starts from INIT, unpaused, at speed 1; the three are not saved.
		mode = eMODE.INIT;
		pause = 0;
		time_speed = 1;
	}

	public void LoadData(StockData stock, int id) {
		string prefix = "data" + id + ".";
		// Only SaveStockData writes the date key, so a slot written by SaveData alone reads here
		// as disabled.
		stock.enabled = PlayerPrefs.HasKey(prefix + "date") ? 1 : 0;
		if (stock.enabled == 1) {
			// The date is stored as DateTime ticks in a string.
			stock.save_date = new DateTime(long.Parse(PlayerPrefs.GetString(prefix + "date")));
			LoadStock(stock, prefix);
		}
	}

	void LoadStock(StockData stock, string prefix) {
		// A slot without saved time starts at 22:00.
		stock.time.hour = PlayerPrefs.GetInt(prefix + "hour", 22);
		stock.time.minute = PlayerPrefs.GetInt(prefix + "minute", 0);
		stock.key = Ints(prefix + "key", (int)eKEY.MAX);
		stock.item = Ints(prefix + "item", 18);
	}

	/// <summary>
	/// An empty or missing key gives all zeros. "3,0,5" gives [3,0] for length 2 and [3,0,5,0,0]
	/// for length 5.
	/// </summary>
	static int[] Ints(string key, int length) {
		int[] a = new int[length];
		string s = PlayerPrefs.GetString(key, "");
		if (s != "") {
			string[] v = s.Split(',');
			for (int i = 0; i < v.Length && i < length; i++) a[i] = int.Parse(v[i]);
		}
		return a;
	}

	//---------------------------
	//	Save
	//---------------------------
	public void Save() {
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Always slot 0, whichever slot was loaded; the inherited keys are written and flushed along
	/// with it.
	/// </summary>
	public void SaveData() {
		Write("data0.", current);
		SaveInheritData();
	}

	public void SaveInheritData() {
		int[] ending = new int[tENDING.Length];
		// The ending flags are written in tENDING order and read back in the same order by
		// LoadData.
		for (int i = 0; i < tENDING.Length; i++) ending[i] = events[(int)tENDING[i]];
		PlayerPrefs.SetString("ending", string.Join(",", ending));
		PlayerPrefs.SetString("reg", string.Join(",", character_reg));
		PlayerPrefs.SetString("achievement", string.Join(",", achievement));
		PlayerPrefs.SetString("help", string.Join(",", help));
		PlayerPrefs.SetString("purchase", string.Join(",", purchase));
		PlayerPrefs.SetString("donation", string.Join(",", donation));
		PlayerPrefs.SetInt("volume", volume);
		PlayerPrefs.SetInt("lang", (int)lang);
		PlayerPrefs.SetInt("ads", ads);
		PlayerPrefs.SetInt("hint_eye", hint_eye);
		// Stores the remaining wait, not the absolute time, which LoadData turns back into a
		// deadline.
		PlayerPrefs.SetInt("steam_hint", SteamTimeReminder());
		Save();
	}

	/// <summary>
	/// The slot gets the stock's time, keys and items but the current events, hints and positions,
	/// as Write does.
	/// </summary>
	public void SaveStockData(StockData stock, int id) {
		stock.enabled = 1;
		// Enabled is set on the object as well, so the data page can show it without reloading.
		stock.save_date = DateTime.Now;
		string prefix = "data" + id + ".";
		Write(prefix, stock);
		PlayerPrefs.SetString(prefix + "date", stock.save_date.Ticks.ToString());
		Save();
	}

	// The run: the stock part from stock, the rest from the current state.
	void Write(string prefix, StockData stock) {
		PlayerPrefs.SetInt(prefix + "hour", stock.time.hour);
		PlayerPrefs.SetInt(prefix + "minute", stock.time.minute);
		PlayerPrefs.SetString(prefix + "key", string.Join(",", stock.key));
		PlayerPrefs.SetString(prefix + "item", string.Join(",", stock.item));
		PlayerPrefs.SetString(prefix + "event", string.Join(",", events));
		PlayerPrefs.SetString(prefix + "hint", string.Join(",", hint));
		PlayerPrefs.SetString(prefix + "rope", string.Join(",", rope));
		PlayerPrefs.SetString(prefix + "reg", string.Join(",", character_reg));
		PlayerPrefs.SetString(prefix + "area", string.Join(",", area));
		PlayerPrefs.SetString(prefix + "focus", string.Join(",", focus));
		PlayerPrefs.SetString(prefix + "via", string.Join(",", via_index));
		PlayerPrefs.SetInt(prefix + "target", (int)target);
		PlayerPrefs.SetInt(prefix + "lateral", (int)lateral);
		PlayerPrefs.SetInt(prefix + "pose", (int)pose);
		PlayerPrefs.SetFloat(prefix + "elapsed", elapsed_time);
		PlayerPrefs.SetInt(prefix + "bgm", (int)bgm);
	}

	//---------------------------
	//	Delete
	//---------------------------
	public void DeleteData() {
		// Removes only slot 0's run keys; endings, registrations, achievements and settings stay.
		DeleteRun(0);
		Save();
	}

	public void DeleteDataAll() {
		// Clears every key, the inherited ones and all slots included.
		PlayerPrefs.DeleteAll();
		Save();
	}

	public void DeleteStockData(StockData stock, int id) {
		stock.enabled = 0;
		DeleteRun(id);
		Save();
	}

	static void DeleteRun(int id) {
		// Each suffix in tRUN_KEY under "dataN." is removed, "date" among them, so the slot then
		// reads as disabled.
		foreach (string k in tRUN_KEY) PlayerPrefs.DeleteKey("data" + id + "." + k);
	}
}
