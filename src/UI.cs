/*
 * Runs the game's on-screen layer. It builds layer masks, sends taps and the back key through open
 * overlays in a fixed priority order, and shows or hides the box menu, the hold-to-speed-up
 * button, the clock and the timed name captions. It also rebuilds the world when save data is
 * retried, deleted or restored. The static InitMask must run before touches are tested, and Init
 * must run before the other instance methods. A list in _pause_counter works as a stack: each
 * PauseAll or PauseExclusiveAnimation pushes an entry, and the matching Resume pops it and
 * restores the state of the entry left on top.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;

//---------------------------
//	UI
//---------------------------
public class UI : Module
{
	//LAYER
	public static int LAYER_UI				= 0;
	/// <summary>
	/// These layer indices and the masks below stay 0 until InitMask fills them from the project's
	/// layer names.
	/// </summary>
	public static int LAYER_ITEM			= 0;
	public static int LAYER_CHARACTER		= 0;
	public static int LAYER_TENT			= 0;
	public static int LAYER_SPECIFIC		= 0;
	public static int LAYER_COLLIDER		= 0;
	public static int LAYER_IGNORE			= 0;

	//MASK
	public static int MASK_UI				= 0;
	/// <summary>
	/// Each mask holds a single bit, 1 &lt;&lt; layer. MASK_AREA has no matching LAYER field and is
	/// built straight from its layer name.
	/// </summary>
	public static int MASK_ITEM				= 0;
	public static int MASK_CHARACTER		= 0;
	public static int MASK_TENT				= 0;
	public static int MASK_AREA				= 0;
	public static int MASK_SPECIFIC			= 0;

	/// <summary>
	/// SetTimeSignage picks one of the two time sprites by the pause state, and ShowFirstForwardImg
	/// swaps the two button sprites while the button is held.
	/// </summary>
	public Sprite	TIME_PLAY;
	public Sprite	TIME_PAUSE;
	public Sprite	FIRST_FORWARD;
	public Sprite	FIRST_FORWARD_PUSH;

	/// <summary>
	/// Touch phase passed into Touched. Only UP and DOWN are tested in this class.
	/// </summary>
	public enum eTOUCH
	{
		UP,
		DOWN,
		CONT,
	}

	/// <summary>
	/// Picks which of the three caption objects, and which pair of coroutine handles, the
	/// introduction methods act on.
	/// </summary>
	public enum eINTRODUCT
	{
		CHARACTER,
		SPOT,
		TARGET,
	}

	/// <summary>
	/// Set only while the box menu is open: ShowBox creates it and EndBox destroys and clears it.
	/// Touch, back key and purchase handling all branch on it.
	/// </summary>
	public BoxManager _box = null;
	Info _info;
	Animation _introduction;
	Animation _introduction_spot;
	Animation _introduction_target;
	Animation _ui_band_top;
	Animation _ui_band_bottom;

	Animator _box_icon;

	Animation _ui_time;
	Animation _ui_first_forward;
	SpriteRenderer _first_forward;

	public Title _title;

	/// <summary>
	/// Non-null exactly while the held-button overlay exists, which is also while the raised time
	/// speed is in effect.
	/// </summary>
	GameObject	_first_forward_obj;
	SpriteRenderer	_time;
	TextMesh	_time_text;
	/// <summary>
	/// Used as a stack with the top at index 0. Pauses Insert(0) and resumes RemoveAt(0).
	/// </summary>
	public List<ePAUSE_LIST>	_pause_counter = new List<ePAUSE_LIST>();
	int			_prev_pause_value;
	public bool	_ui_showing;

	/// <summary>
	/// Saved by SetCharacter and read when the registration effect finishes.
	/// </summary>
	bool		register_ch_info = false;
	int			queue_index = -1;
	/// <summary>
	/// Sprite colour taken before the registration effect, put back in FinishedEffectCharacterReg.
	/// </summary>
	Color		_prev_color;
	Material	_prev_material;

	/// <summary>
	/// Record what is currently shown, so each visibility setter plays its show or hide animation
	/// only when the state changes.
	/// </summary>
	bool		_show_box_icon;
	bool		_show_time;
	bool		_show_first_forward;

	/// <summary>
	/// Each caption type has two handles: one for the timed auto-hide and one for the wait after
	/// hiding. Showing a new caption stops both.
	/// </summary>
	Coroutine	coroutine_finished_ch;
	Coroutine	coroutine_start_end_ch;
	Coroutine	coroutine_finished_spot;
	Coroutine	coroutine_start_end_spot;
	/// <summary>
	/// The spot whose caption is up. ShowIntroductSpot does nothing for the same spot, and every
	/// hide path resets this to NONE.
	/// </summary>
	Area.eSPOT	current_spot;
	Coroutine	coroutine_finished_target;
	Coroutine	coroutine_start_end_target;

	/// <summary>
	/// Indexed by anim_index in SetFirstForwardVisibility. OpeningFinish uses index 1, other
	/// callers use the default 0.
	/// </summary>
	static readonly string[] sFIRST_FORWARD_ANIM = new string[] {
		"ui_show_first_forward",
		"ui_show_first_forward_only",
	};

	/// <summary>
	/// An ALL entry calls o.am.Pause and TimeMng.Pause(true). An EXCUSIVE_ANIM entry calls
	/// TimeMng.Pause(false) and leaves o.am running.
	/// </summary>
	public enum ePAUSE_LIST
	{
		ALL,
		EXCUSIVE_ANIM,
	}

	//---------------------------
	//	Init
	//---------------------------
	public void Init()
	{
		// Scene objects are found by name. If any is missing, the chained member access throws a
		// NullReferenceException.
		_box_icon = GameObject.Find("ui_box_icon").transform.FindChild("box_icon").GetComponent<Animator>();
		_first_forward = GameObject.Find("first_forward").GetComponent<SpriteRenderer>();
		_ui_first_forward = _first_forward.GetComponent<Animation>();

		_time = GameObject.Find("ui_time").transform.FindChild("time").GetComponent<SpriteRenderer>();
		_ui_time = _time.GetComponent<Animation>();
		_time_text = _time.transform.FindChild("text").GetComponent<TextMesh>();
		// Puts the digits one sorting step above the clock sprite so they draw on top of it.
		_time_text.transform.GetComponent<Renderer>().sortingOrder = _time.sortingOrder + 1;

		_info = GameObject.Find("ui_info").transform.FindChild("info").GetComponent<Info>();
		_info.Init();

		// The flags start true so that Clear's SetXVisibility(false) calls see a change and
		// actually play the hide animations.
		_show_box_icon = true;
		_show_time = true;
		_show_first_forward = true;
		// Passing true lets Clear call SetTitle on a fresh title when the prologue has already
		// been seen.
		Clear(true);
	}

	//---------------------------
	//	InitMask
	//---------------------------
	public static void InitMask()
	{
		// Static, and must run before Touched, which raycasts with MASK_UI.
		LAYER_UI		= LayerMask.NameToLayer("UI");
		LAYER_ITEM		= LayerMask.NameToLayer("ITEM");
		LAYER_CHARACTER	= LayerMask.NameToLayer("CHARACTER");
		LAYER_TENT		= LayerMask.NameToLayer("TENT");
		LAYER_SPECIFIC	= LayerMask.NameToLayer("SPECIFIC");
		LAYER_COLLIDER	= LayerMask.NameToLayer("COLLIDER");
		LAYER_IGNORE	= LayerMask.NameToLayer("IGNORE");

		// For example, if the "UI" layer is index 5, MASK_UI becomes 1 << 5 = 32.
		MASK_UI			= (1 << LAYER_UI);
		MASK_ITEM		= (1 << LAYER_ITEM);
		MASK_CHARACTER	= (1 << LAYER_CHARACTER);
		MASK_TENT		= (1 << LAYER_TENT);
		MASK_SPECIFIC 	= (1 << LAYER_SPECIFIC);
		MASK_AREA		= (1 << LayerMask.NameToLayer("AREA"));
	}

	//---------------------------
	//	Clear
	//---------------------------
	public void Clear(bool init = false)
	{
		// Refreshes the clock text and then chooses the UI state: no prologue yet hides
		// everything, INIT mode shows only the box icon, and any other case shows the full UI.
		Utils.Stop(_box_icon);

		SetTimeSignage();

		if (o.d.Event(Data.eEVENT.PROLOGUE) == 0)
		{
			_ui_showing = false;
			o.ui.SetBoxIconVisibility(false);
			o.ui.SetTimeVisibility(false);
			o.ui.SetFirstForwardVisibility(false);
		}
		else if (o.d.Mode() == Data.eMODE.INIT)
		{
			_ui_showing = true;
			o.ui.SetTimeVisibility(false);
			o.ui.SetFirstForwardVisibility(false);
			// Forcing the flag false makes the next call replay the show animation, even if the
			// icon was already marked as shown.
			_show_box_icon = false;
			o.ui.SetBoxIconVisibility(true);
		}
		else
		{
			AppearUI();
		}

		// Any existing title is destroyed before a new one may be made, so at most one title
		// object exists.
		if (_title != null)
		{
			Destroy(_title.gameObject);
			_title = null;
		}
		if (o.d.Mode() == Data.eMODE.INIT)
		{
			GameObject prefab = (GameObject)Resources.Load("prefabs/title");
			_title = Instantiate(prefab, o.camera_ui.transform, false).GetComponent<Title>();
			_title.Init();

			// A player who has not seen the prologue gets the opening roll. Otherwise the title
			// screen is set only on the init call from Init.
			if (o.d.Event(Data.eEVENT.PROLOGUE) == 0)
			{
				_title.OpeningRoll();
			}
			else if (init == true)
			{
				_title.SetTitle();
			}
		}

		// Clearing resets the pause stack and the characters it kept moving without calling the
		// resume side, so callers must leave time and animation state consistent on their own.
		_pause_counter.Clear();
		TimeMng.arrow_character.Clear();
	}

	//---------------------------
	//	Update
	//---------------------------
	void Update()
	{
		// Checked every frame. The held overlay is removed, and the time speed goes back to 1,
		// when the button is hidden (unless the debug flag is set) or when narration, a notice or
		// a box register appears.
		if (_first_forward_obj != null)
		{
			if (_show_first_forward == false)
			{
				if (OriginDebug.debug_first_forward == false)
				{
					ShowFirstForwardImg(false);
				}
			}
			else
			{
				if (o.narration.state != Narration.eSTATE.NONE || Notice.IsShowing() == true || BoxRegister.box_register != null)
				{
					ShowFirstForwardImg(false);
				}
			}
		}
	}

	//---------------------------
	//	Touched
	//---------------------------
	public bool Touched(Vector2 pos, eTOUCH touch, float diff)
	{
		// obj is null when nothing on the UI layer is under pos.
		GameObject obj = Utils.GetObject(o.camera_ui, pos, MASK_UI);
		// A release that moved less than 15 counts as a tap. Handlers are tried in order: box,
		// notice, narration, box register, talking character. While the box is open it takes every
		// tap, even one that neither the box nor the icon used.
		if (touch == eTOUCH.UP && diff < 15.0f)
		{
			if (_box != null)
			{
				if (_box.Touched(obj) == false)
				{
					TouchBoxIcon(obj);
				}
				return true;
			}
			if (Notice.TouchNotice(obj) == true)
			{
				return true;
			}
			if (o.narration.visible == true)
			{
				// Visible narration returns its own answer, so the handlers after it are skipped
				// even when it declines.
				return o.narration.Touched(pos);
			}
			if (BoxRegister.Touched(obj) == true)
			{
				return true;
			}

			if (o.map._specific_ch != null && o.map._specific_ch._talking == true)
			{
				o.map._specific_ch.ResumeTalk();
				return true;
			}
		}
		// Everything not taken above, including DOWN, CONT and longer drags, goes to the
		// per-object handling.
		return TouchedObject(obj, touch, diff);
	}

	//---------------------------
	//	BackKey
	//---------------------------
	public bool BackKey()
	{
		if (_box != null)
		{
			// A false from the box means it did not handle the key itself, so the key closes the
			// box instead.
			if (_box.BackKey() == false)
			{
				HideBox();
			}
			return true;
		}
		if (Notice.BackKey() == true)
		{
			return true;
		}
		if (o.narration.visible == true)
		{
			return o.narration.BackKey();
		}
		if (BoxRegister.BackKey() == true)
		{
			return true;
		}
		// Nothing handled the key, so the caller decides what the back key does.
		return false;
	}

	//---------------------------
	//	TouchBoxIcon
	//---------------------------
	bool TouchBoxIcon(GameObject obj)
	{
		if (obj == _box_icon.gameObject)
		{
			if (_box == null)
			{
				ShowBox();
			}else{
				HideBox();
			}
			return true;
		}
		return false;
	}

	//---------------------------
	//	TouchedObject
	//---------------------------
	bool TouchedObject(GameObject obj, eTOUCH touch, float diff)
	{
		if (obj != null)
		{
			// A tap on the title moves through its states. READY starts the game: it updates the
			// mode, removes the title, shows the speed button if allowed, hides the box icon and
			// plays the start sound. TITLE goes to Ready, OPENING is skipped, and any other state
			// shows the logo.
			if (touch == eTOUCH.UP && _title != null && _title.gameObject == obj)
			{
				if (_title.state == Title.eSTATE.READY)
				{
					o.d.UpdateMode();

					Destroy(_title.gameObject);
					_title = null;
					if (IsValidFirstForward() == true)
					{
						SetFirstForwardVisibility(true);
					}
					SetBoxIconVisibility(false);

					o.sound.SystemOneShot(SoundListener.eSYSTEM_SE.TITLE_TO_GAME);
				}
				else if (_title.state == Title.eSTATE.TITLE)
				{
					_title.Ready();
				}
				else if (_title.state == Title.eSTATE.OPENING)
				{
					_title.SetSkip();
				}
				else if (_title.state != Title.eSTATE.OPENING)
				{
					_title.ShowTitleLogo(true);
				}

				return true;
			}
			else if (diff < 15.0f && obj == _box_icon.gameObject)
			{
				if (touch == eTOUCH.UP)
				{
					TouchBoxIcon(obj);
				}
				return true;
			}
			else if (obj == _first_forward.gameObject)
			{
				// Hold-to-use: a press creates the overlay and raises the speed, and a release
				// removes it. A touch that matches neither case falls through without returning.
				if (touch == eTOUCH.DOWN && _first_forward_obj == null)
				{
					ShowFirstForwardImg(true);
					return true;
				}
				else if (touch == eTOUCH.UP && _first_forward_obj != null)
				{
					ShowFirstForwardImg(false);
					return true;
				}
			}
		}
// A touch anywhere else while the overlay is up cancels it, unless the debug flag keeps it alive.
if(obj != _first_forward.gameObject && _first_forward_obj != null && !OriginDebug.debug_first_forward )
{
	ShowFirstForwardImg(false);	
	return true;
}
		return false;
	}


	//---------------------------
	//	IsValidFirstForward
	//---------------------------
	public bool IsValidFirstForward()
	{
		// The button is allowed in three cases: in OPENING with the HERO target, after NORMAL_END,
		// or in OPENING after the prologue with the HERO or WITCH target. For example, OPENING
		// with no prologue and a WITCH target gives false.
		if (o.d.Mode() == Data.eMODE.OPENING && o.map.Target()._type == Character.eTYPE.HERO)
		{
			return true;
		}

		if (o.d.Event(Data.eEVENT.NORMAL_END) == 1)
		{
			return true;
		}

		if (o.d.Event(Data.eEVENT.PROLOGUE) == 1 && o.d.Mode() == Data.eMODE.OPENING)
		{
			if (o.map.Target()._type == Character.eTYPE.HERO || o.map.Target()._type == Character.eTYPE.WITCH)
			{
				return true;
			}
		}

		return false;
	}

	//---------------------------
	//	ShowFirstForwardImg
	//---------------------------
	public void ShowFirstForwardImg(bool set)
	{
		if (set == true)
		{
			if (_first_forward_obj == null)
			{
				GameObject prefab = (GameObject)Resources.Load("prefabs/first_forward_img");
				_first_forward_obj = Instantiate(prefab, o.camera_ui.transform, false);
				_first_forward.sprite = FIRST_FORWARD_PUSH;
				// Speed while held: in TITLE_TO_GAME, or in OPENING with HERO or WITCH, it is 20
				// after the prologue and 5 before it. Every other case uses 10.
				if (o.d.Mode() == Data.eMODE.TITLE_TO_GAME || (o.d.Mode() == Data.eMODE.OPENING && (o.map.Target()._type == Character.eTYPE.HERO || o.map.Target()._type == Character.eTYPE.WITCH)))
				{
					if (o.d.Event(Data.eEVENT.PROLOGUE) == 1)
					{
						o.d.SetTimeSpeed(20);
					}
					else
					{
						o.d.SetTimeSpeed(5);
					}
				}
				else
				{
					o.d.SetTimeSpeed(10);
				}
				// Repeat calls do nothing, because the overlay is created only when absent and
				// removed only when present.
				o.am.ChangeTimeSpeed(o.d.time_speed);
			}
		}
		else
		{
			if (_first_forward_obj != null)
			{
				Destroy(_first_forward_obj.gameObject);
				_first_forward_obj = null;
				_first_forward.sprite = FIRST_FORWARD;
				// Releasing always returns to speed 1, whatever speed was set before.
				o.d.SetTimeSpeed(1);
				o.am.ChangeTimeSpeed(o.d.time_speed);
			}
		}
	}

	//---------------------------
	//	ClearObj
	//---------------------------
	void ClearObj()
	{
		// Tears down events, effects, items, houses, characters, map, narration and sound. It then
		// rebuilds the map from o.d.Target() and calls Clear, so it must run after the data to
		// rebuild from is loaded.
		o.am.Clear();

		o.events.Clear();
		o.fire.Clear();
		o.Clear();
		o.sky.Clear();

		for (int i = 0 ; i < o.item_area.Length ; i++)
		{
			o.item_area[i].Clear();
		}

		for (int i = 0 ; i < o.item_sub_area.Length ; i++)
		{
			if (o.item_sub_area[i] != null)
			{
				o.item_sub_area[i].Clear();
			}
		}

		for (int i = 0 ; i < o.item_rope_area.Length ; i++)
		{
			if (o.item_rope_area[i] != null)
			{
				o.item_rope_area[i].Clear();
			}
		}

		{
			// The house loop covers only o.layer entries 0 to 7, while the later layer loop clears
			// the whole array.
			for (int i = 0 ; i < 8 ; i++)
			{
				for (int j = 0 ; j < o.layer[i].house.Length ; j++)
				{
					o.layer[i].house[j].Clear();
				}
			}
		}

		// While the box is open, the box's chosen target counts as the current character. That
		// character is skipped in the loop and cleared last.
		Character ch = o.map._target;
		if (_box != null)
		{
			ch = _box.GetTarget();
		}

		// The 36 slots are indexed by Character.eTYPE values, and empty slots are skipped. ch must
		// be non-null because its _type is read on every pass.
		for (int i = 0 ; i < 36 ; i++)
		{
			if (o.character[i] != null)
			{
				Character.eTYPE	type = (Character.eTYPE)i;
				if (type != ch._type)
				{
					o.character[i].Clear();
				}
			}
		}
		o.character[(int)ch._type].Clear();

		o.map.Clear();
		o.narration.Clear();
		o.pointer.Clear();
		o.sound.Init();

		// This check runs after o.map.Clear() and uses o.map._target as that call leaves it.
		if (o.d.Area(o.map._target._type) == Data.eAREA.INDOOR)
		{
			o.IndoorArea(o.character[(int)o.map._target._type]).BuildingAreaColorBlack();
		}

		for (int i = 0 ; i < o.layer.Length ; i++)
		{
			o.layer[i].Clear();
		}
		o.map.SetMapConstitution(o.d.Target(), Character.eTYPE.CURSOR, true);

		// Called without init, so an existing prologue gets no SetTitle call here.
		Clear();

		if (o.d.Mode() == Data.eMODE.INIT)
		{
			Area.InitAreaBuilding();
		}
	}

	//---------------------------
	//	Retry
	//---------------------------
	public void Retry()
	{
		// The current data and the inherited data are saved before deletion, and slot 0 is loaded
		// before ClearObj reads it.
		o.d.Save();
		o.d.SaveInheritData();
		o.d.DeleteData();
		o.d.LoadData(0);

		ClearObj();
	}

	//---------------------------
	//	Delete
	//---------------------------
	public void Delete()
	{
		// Wipes every save, then rebuilds from slot 0.
		o.d.DeleteDataAll();
		o.d.LoadData(0);

		ClearObj();
	}

	//---------------------------
	//	Restore
	//---------------------------
	public void Restore(int data_id)
	{
		// The chosen slot is loaded and written back before the world is rebuilt from it.
		o.d.SaveInheritData();
		o.d.DeleteData();
		o.d.LoadData(data_id);
		o.d.SaveData();

		ClearObj();
	}

	//---------------------------
	//	ShowBox
	//---------------------------
	public void ShowBox(bool target_desc = false)
	{
		// The box prefab is parented under the UI camera, and opening sounds and BGM volume change
		// are applied first.
		GameObject prefab = (GameObject)Resources.Load("prefabs/box");
		GameObject box = Instantiate(prefab, o.camera_ui.transform, false);

		o.sound.BoxOneShot(SoundListener.eBOX_SE.OPEN);
		o.sound.SetBGMVolume(true);

		_box = box.GetComponent<BoxManager>();

		// Outside the end roll and the title, each opening counts toward the interstitial, and the
		// ad and video are preloaded once one may be shown.
		if (Event.endroll_text == null && _title == null )
		{
			Utils.SetInterstitialCount (false);

			if( Utils.IsPossibleShowInterstitial() )
			{
				WebMediator.LoadInterstitial();
				o.manager.LoadVideo();
			}
		}
		_box.Show( target_desc );

		// The end-roll text is hidden while the box covers it, and EndBox shows it again.
		if (Event.endroll_text != null)
		{
			Event.endroll_text.gameObject.SetActive(false);
		}

		// Pushes an ALL pause, which EndBox's ResumeAll pops. The two must stay paired, or the
		// stack keeps time paused.
		PauseAll();
		if (_title != null)
			_title.HideTitleLogo();

		if (IsValidFirstForward() == true)
		{
			SetFirstForwardVisibility(false);
		}

		Utils.Play(_box_icon, "box_icon_push");
	}

	//---------------------------
	//	HideBox
	//---------------------------
	public void HideBox()
	{
		// Dereferences _box without a check; the callers here reach it only while the box is open.
		// It acts only when the box is running with no target description.
		if (_box.state == BoxManager.eSTATE.RUN && _box.target_desc == BoxManager.eTARGET_DESC.NONE)
		{
			o.sound.BoxOneShot(SoundListener.eBOX_SE.OPEN);
			if (Event.endroll_text == null && _title == null)
			{
				Log("_interstitial_showed=" + o.manager._interstitial_showed);
				// When an interstitial may be shown and has not been, the box shows it and stays
				// open. HideBoxPrimitive is not called on this path.
				if (Utils.IsPossibleShowInterstitial() == true && o.manager._interstitial_showed == false )
				{
					_box.ShowInterstitial();
					return;
				}
			}
			HideBoxPrimitive();
		}
	}

	//---------------------------
	//	HideBoxPrimitive
	//---------------------------
	public void HideBoxPrimitive()
	{
		// Starts hiding and clears the interstitial flag. _box stays set; EndBox is where it is
		// destroyed and cleared.
		if (_box != null)
		{
			_box.Hide();
			if (_ui_showing == true)
			{
				Utils.Reverse(_box_icon, "box_icon_push");
			}
			o.manager.setInterstitialShowedFlag(false);
		}
	}

	public void InitBoxIcon()
	{
		if (_ui_showing == true)
		{
			Utils.Reverse(_box_icon, "box_icon_push");
		}
	}

	//---------------------------
	//	EndBox
	//---------------------------
	public void EndBox()
	{
		// The target is read before the box is destroyed below.
		Character	ch = _box.GetTarget();

		ResumeAll();

		if (_title != null)
			_title.ShowTitleLogo(false);

		// Switching target only on a change avoids resetting the map. INIT mode passes the extra
		// true flag.
		if (ch._type != o.map._target._type)
		{
			if (o.d.Mode() == Data.eMODE.INIT)
			{
				o.map.SetTarget(ch, true);
			}
			else
			{
				o.map.SetTarget(ch);
			}
		}

		Destroy(_box.gameObject);
		_box = null;

		if (Event.endroll_text != null)
		{
			Event.endroll_text.gameObject.SetActive(true);
		}

		o.sound.SetBGMVolume(false);

		// The speed button comes back only outside INIT and only if the UI is up.
		if (o.d.Mode() != Data.eMODE.INIT)
		{
			if (_ui_showing == true)
			{
				SetFirstForwardVisibility(true);
			}
		}

		// Progress is saved only in GAME or INIT modes.
		if (o.d.Mode() == Data.eMODE.GAME || o.d.Mode() == Data.eMODE.INIT)
		{
			o.d.SaveData();
		}
	}

	//---------------------------
	//	SetCharacter
	//---------------------------
	public void SetCharacter(Character ch, int _queue_index = -1, bool info = true)
	{
		// These values are kept for FinishedEffectCharacterReg, which runs after the map's
		// registration effect.
		register_ch_info = info;
		queue_index = _queue_index;
		o.d.SetCharacterReg(1, ch._type);

		o.map.StartCharacterReg(ch);
	}

	//---------------------------
	//	EffectCharacterReg
	//---------------------------
	public void EffectCharacterReg(Character ch)
	{
		// Only one registration box may exist. The sprite colour and sorting order are saved so
		// they can be put back afterwards.
		if (BoxRegister.box_register == null)
		{
			BoxRegister.SetCharacter(	ch, this, queue_index);
			_prev_color		= ch._sprite.color;
			BoxRegister.box_register.m_SortingOrderBackup = ch._sprite.sortingOrder;
		}
	}

	//---------------------------
	//	FinishedEffectCharacterReg
	//---------------------------
	public override void FinishedEffectCharacterReg(Character ch, int queue_index)
	{
		// The queue_index parameter hides the field of the same name, and the passed value is what
		// o.events receives.
		ch._sprite.color		= _prev_color;

		o.map.EndCharacterReg();
		o.events.FinishedEffectCharacterReg(ch, queue_index);

		if (register_ch_info == true)
		{
			SetInfo(Info.eINFO.CHARACTER);
		}
	}

	//---------------------------
	//	SetInfo
	//---------------------------
	public void SetInfo(Info.eINFO info)
	{
		_info.Set(info);
	}

	public void SetInfo(Data.eKEY key)
	{
		_info.Set(key);
	}

	//---------------------------
	//	SetTimeSignage
	//---------------------------
	public void SetTimeSignage()
	{
		Data.sTIME	time = o.d.Time();
		if (o.d.pause == 0)
		{
			// The hour wraps at 24, so hour 26 and minute 5 show as "02:05". Only the sprite
			// differs between running and paused.
			_time_text.text = (time.hour % 24).ToString("00") + ":" + time.minute.ToString("00");
			_time.sprite = TIME_PLAY;
		}
		else
		{
			_time_text.text = (time.hour % 24).ToString("00") + ":" + time.minute.ToString("00");
			_time.sprite = TIME_PAUSE;
		}
	}

	//---------------------------
	//	FirstBoxIcon
	//---------------------------
	public void FirstBoxIcon()
	{
		Utils.Reverse(_box_icon, "box_icon_push", 1.0f, 0.5f);
	}

	//---------------------------
	//	SetBoxIconVisibility
	//---------------------------
	public void SetBoxIconVisibility(bool visibility)
	{
		// Plays forward to show or in reverse to hide, and only when the state changes.
		if (visibility == true)
		{
			if (_show_box_icon == false)
			{
				_show_box_icon = true;
				Utils.Play(_box_icon, "ui_show_box");
			}
		}
		else
		{
			if (_show_box_icon == true)
			{
				_show_box_icon = false;
				Utils.Reverse(_box_icon, "ui_show_box");
			}
		}
	}

	//---------------------------
	//	SetTimeVisibility
	//---------------------------
	public void SetTimeVisibility(bool visibility)
	{
		if (visibility == true)
		{
			if (_show_time == false)
			{
				_show_time = true;
				// Showing plays from the start at speed 1. Hiding plays from the end at speed -1.
				_ui_time["ui_show_time"].normalizedTime = 0.0f;
				_ui_time["ui_show_time"].speed = 1.0f;
				_ui_time.Play();
			}
		}
		else
		{
			if (_show_time == true)
			{
				_show_time = false;
				_ui_time["ui_show_time"].normalizedTime = 1.0f;
				_ui_time["ui_show_time"].speed = -1.0f;
				_ui_time.Play();
			}
		}
	}

	//---------------------------
	//	SetFirstForwardVisibility
	//---------------------------
	public void SetFirstForwardVisibility(bool visibility, bool show_force = false, int anim_index = 0)
	{
		if (visibility == true)
		{
			// show_force skips both the validity check and the flag check, so the clip replays.
			// anim_index must be 0 or 1.
			if (IsValidFirstForward() == true || show_force == true)
			{
				if (_show_first_forward == false || show_force == true)
				{
					_show_first_forward = true;
					_ui_first_forward[sFIRST_FORWARD_ANIM[anim_index]].normalizedTime = 0.0f;
					_ui_first_forward[sFIRST_FORWARD_ANIM[anim_index]].speed = 1.0f;
					_ui_first_forward.Play(sFIRST_FORWARD_ANIM[anim_index]);
				}
			}
			else
			{
				// When not allowed and not forced, the clip runs backward from time 0 and the flag
				// is left unchanged.
				_ui_first_forward[sFIRST_FORWARD_ANIM[anim_index]].normalizedTime = 0.0f;
				_ui_first_forward[sFIRST_FORWARD_ANIM[anim_index]].speed = -1.0f;
				_ui_first_forward.Play(sFIRST_FORWARD_ANIM[anim_index]);
			}
		}
		else
		{
			if (_show_first_forward == true)
			{
				_show_first_forward = false;
				// An allowed button hides from the clip's end. Otherwise the clip starts at 0.
				if (IsValidFirstForward() == true)
				{
					_ui_first_forward[sFIRST_FORWARD_ANIM[anim_index]].normalizedTime = 1.0f;
				}
				else
				{
					_ui_first_forward[sFIRST_FORWARD_ANIM[anim_index]].normalizedTime = 0.0f;
				}
				_ui_first_forward[sFIRST_FORWARD_ANIM[anim_index]].speed = -1.0f;
				_ui_first_forward.Play(sFIRST_FORWARD_ANIM[anim_index]);
			}
		}
	}

	//---------------------------
	//	OpeningStart
	//---------------------------
	public void OpeningStart()
	{
		// Does the same work as OpeningFinish.
		OpeningFinish();
	}

	//---------------------------
	//	OpeningFinish
	//---------------------------
	public void OpeningFinish()
	{
		// After the prologue the full UI appears. Before it, only HERO or WITCH get the speed
		// button, using the second clip.
		if (o.d.Event(Data.eEVENT.PROLOGUE) == 1)
		{
			AppearUI();
		}
		else if (o.map.Target()._type == Character.eTYPE.HERO || o.map.Target()._type == Character.eTYPE.WITCH)
		{
			SetFirstForwardVisibility(true, false, 1);
		}
	}

	//---------------------------
	//	FinishedNarration
	//---------------------------
	public override void FinishedNarration(Data.eEVENT events, int queue_index)
	{
		// The end of the prologue narration pushes an ALL pause, and no resume happens here.
		if (events == Data.eEVENT.PROLOGUE)
		{
			PauseAll();
		}
	}

	//---------------------------
	//	PauseAll
	//---------------------------
	public static void PauseAll(List<Character.eTYPE> arrow_type)
	{
		// A null list is allowed by the loop test. The listed types are added to TimeMng before
		// pausing, and the list is cleared once the stack empties.
		for (int i = 0 ; arrow_type != null && i < arrow_type.Count ; i++)
		{
			TimeMng.AddArrowList(arrow_type[i]);
		}

		PauseAll();
	}

	public static void PauseExclusiveAnimation(List<Character.eTYPE> arrow_type)
	{
		for (int i = 0 ; arrow_type != null && i < arrow_type.Count ; i++)
		{
			TimeMng.AddArrowList(arrow_type[i]);
		}

		PauseExclusiveAnimation();
	}

	/// <summary>
	/// Static, but it writes into the o.ui instance's stack.
	/// </summary>
	public static void PauseAll()
	{
		o.am.Pause();
		TimeMng.Pause(true);
		o.ui._pause_counter.Insert(0, ePAUSE_LIST.ALL);
		o.sky.StopCloudMotion();
	}

	//---------------------------
	//	ResumeAll
	//---------------------------
	public static void ResumeAll()
	{
		// Pops one entry. An empty stack resumes everything, including on an extra call. A new top
		// of EXCUSIVE_ANIM resumes only o.am.
		if (o.ui._pause_counter.Count > 0)
		{
			o.ui._pause_counter.RemoveAt(0);
		}

		if (o.ui._pause_counter.Count == 0)
		{
			TimeMng.arrow_character.Clear();

			o.am.Resume();
			TimeMng.Resume();
			o.sky.StartCloudMotion();
		}
		else if (o.ui._pause_counter[0] == ePAUSE_LIST.EXCUSIVE_ANIM)
		{
			o.am.Resume();
		}
	}

	//---------------------------
	//	PauseExclusiveAnimation
	//---------------------------
	public static void PauseExclusiveAnimation()
	{
		// If a pause is already active, o.am is resumed so animation can run under this entry. On
		// an empty stack o.am is left alone.
		if (o.ui._pause_counter.Count > 0)
		{
			o.am.Resume();
		}

		TimeMng.Pause(false);
		o.ui._pause_counter.Insert(0, ePAUSE_LIST.EXCUSIVE_ANIM);
		o.sky.StopCloudMotion();
	}

	//---------------------------
	//	ResumeExclusiveAnimation
	//---------------------------
	public static void ResumeExclusiveAnimation()
	{
		if (o.ui._pause_counter.Count > 0)
		{
			o.ui._pause_counter.RemoveAt(0);
		}

		// For example, PauseAll then PauseExclusiveAnimation gives [EXCUSIVE_ANIM, ALL]. Popping
		// back to ALL pauses o.am again.
		if (o.ui._pause_counter.Count == 0)
		{
			TimeMng.arrow_character.Clear();
			TimeMng.Resume();
			o.sky.StartCloudMotion();
		}
		else if (o.ui._pause_counter[0] == ePAUSE_LIST.ALL)
		{
			o.am.Pause();
		}
	}

	//---------------------------
	//	ShowIntroductCh
	//---------------------------
	public void ShowIntroductCh(string name, float limit, float size)
	{
		// An existing caption is replaced at once, not faded out.
		if (_introduction != null)
		{
			Destroy(_introduction.gameObject);
		}

		GameObject prefab = (GameObject)Resources.Load("prefabs/introduct_character");

		GameObject obj = Instantiate(prefab, o.camera_ui.transform, false);
		_introduction = obj.GetComponent<Animation>();
		_introduction.Play();

		SetIntroductPos(o.dm.ScreenLeftTop, o.dm.ScreenRightBottom);

		GameObject	contents = obj.transform.FindChild("contents").gameObject;

		TextMesh	text = contents.transform.FindChild("text").GetComponent<TextMesh>();
		text.text = name;
		text.characterSize = size;

		// Old timers are stopped so a stale one can't hide the new caption. A limit of 0 or less
		// keeps the caption up until HideIntroduct.
		if (coroutine_finished_ch != null)
		{
			StopCoroutine(coroutine_finished_ch);
		}
		if (coroutine_start_end_ch != null)
		{
			StopCoroutine(coroutine_start_end_ch);
		}
		if (limit > 0)
		{
			coroutine_start_end_ch = StartCoroutine(StartEndAnimation(limit, eINTRODUCT.CHARACTER));
		}
	}

	//---------------------------
	//	ShowIntroductSpot
	//---------------------------
	public void ShowIntroductSpot(string name, float limit, float size, Area.eSPOT spot, float text_x = 0)
	{
		// The same spot does nothing, even with a new name. A text_x of 0 keeps the prefab's x
		// position.
		if (current_spot != spot)
		{
			if (_introduction_spot != null)
			{
				Destroy(_introduction_spot.gameObject);
			}

			current_spot = spot;
			GameObject prefab = (GameObject)Resources.Load("prefabs/introduct_spot");

			GameObject obj = Instantiate(prefab, o.camera_ui.transform, false);
			_introduction_spot = obj.GetComponent<Animation>();
			_introduction_spot.Play();

			SetIntroductPos(o.dm.ScreenLeftTop, o.dm.ScreenRightBottom);

			GameObject	contents = obj.transform.FindChild("contents").gameObject;

			TextMesh	text = contents.transform.FindChild("text").GetComponent<TextMesh>();
			text.text = name;
			text.characterSize = size;
			if (text_x != 0)
			{
				text.transform.localPosition = new Vector3(text_x, text.transform.localPosition.y, 0.0f);
			}

			if (coroutine_finished_spot != null)
			{
				StopCoroutine(coroutine_finished_spot);
			}
			if (coroutine_start_end_spot != null)
			{
				StopCoroutine(coroutine_start_end_spot);
			}
			if (limit > 0)
			{
				coroutine_start_end_spot = StartCoroutine(StartEndAnimation(limit, eINTRODUCT.SPOT));
			}
		}
	}

	//---------------------------
	//	ShowIntroductTarget
	//---------------------------
	public void ShowIntroductTarget(string name, float limit, float size)
	{
		// Shown only in GAME, or in OPENING with a target other than HERO or WITCH.
		// SetIntroductPos does not place this caption.
		if (o.d.Mode() == Data.eMODE.GAME || (o.d.Mode() == Data.eMODE.OPENING && o.map.Target()._type != Character.eTYPE.HERO && o.map.Target()._type != Character.eTYPE.WITCH))
		{
			if (_introduction_target != null)
			{
				Destroy(_introduction_target.gameObject);
			}

			GameObject prefab = (GameObject)Resources.Load("prefabs/introduct_target");

			GameObject obj = Instantiate(prefab, o.camera_ui.transform, false);
			_introduction_target = obj.GetComponent<Animation>();
			_introduction_target.Play();

			TextMesh	text = obj.transform.FindChild("text").GetComponent<TextMesh>();
			text.text = name;
			text.characterSize = size;

			if (coroutine_finished_target != null)
			{
				StopCoroutine(coroutine_finished_target);
			}
			if (coroutine_start_end_target != null)
			{
				StopCoroutine(coroutine_start_end_target);
			}
			if (limit > 0)
			{
				coroutine_start_end_target = StartCoroutine(StartEndAnimation(limit, eINTRODUCT.TARGET));
			}
		}
	}

	//---------------------------
	//	SetIntroductPos
	//---------------------------
	public void SetIntroductPos(Vector2 left_top, Vector2 right_bottom)
	{
		if (_introduction != null)
		{
			// The character caption sits at the right-bottom corner, and the spot caption at the
			// right-top corner.
			_introduction.transform.position = new Vector3(right_bottom.x, right_bottom.y, 0.0f);
		}
		if (_introduction_spot != null)
		{
			_introduction_spot.transform.position = new Vector3(right_bottom.x, left_top.y, 0.0f);
		}
	}

	//---------------------------
	//	HideIntroduct
	//---------------------------
	public void HideIntroduct(eINTRODUCT type)
	{
		if(type == eINTRODUCT.CHARACTER)
		{
			if (_introduction != null)
			{
				// Plays backward from the end at speed 1.5, then FinishIntroduct waits for it to
				// stop.
				_introduction["introduct_character"].time = _introduction.clip.length;
				_introduction["introduct_character"].speed = -1.5f;
				_introduction.Play();
				coroutine_finished_ch = StartCoroutine(FinishIntroduct(type));
			}
		}
		else if (type == eINTRODUCT.TARGET)
		{
			if (_introduction_target != null)
			{
				_introduction_target["introduct_target"].time = _introduction_target.clip.length;
				_introduction_target["introduct_target"].speed = -1.5f;
				_introduction_target.Play();
				
				coroutine_finished_target = StartCoroutine(FinishIntroduct(type));
			}
			
		}
		else
		{
			if (_introduction_spot != null)
			{
				// The spot caption is also driven through the clip named "introduct_character".
				_introduction_spot["introduct_character"].time = _introduction_spot.clip.length;
				_introduction_spot["introduct_character"].speed = -1.5f;
				_introduction_spot.Play();

				coroutine_finished_spot = StartCoroutine(FinishIntroduct(type));
			}
			// Reset even when no spot caption exists, so the next spot always shows.
			current_spot = Area.eSPOT.NONE;
		}
	}

	//---------------------------
	//	StartEndAnimation
	//---------------------------
	IEnumerator StartEndAnimation(float limit, eINTRODUCT type)
	{
		// Polls every 0.1 s. A limit of 3 fires after about 30 ticks, or 31 with float rounding.
		// The loop ends early if the caption was destroyed.
		float elapsed_time = 0;
		while (true)
		{
			yield return new WaitForSeconds(0.1f);
			elapsed_time += 0.1f;

			if (type == eINTRODUCT.CHARACTER && _introduction == null)
			{
				break;
			}
			if (type == eINTRODUCT.TARGET && _introduction_target == null)
			{
				break;
			}
			if (type == eINTRODUCT.SPOT && _introduction_spot == null)
			{
				current_spot = Area.eSPOT.NONE;
				break;
			}
			if (elapsed_time >= limit)
			{
				HideIntroduct(type);
				break;
			}
		}
	}

	//---------------------------
	//	FinishIntroduct
	//---------------------------
	IEnumerator FinishIntroduct(eINTRODUCT type)
	{
		// Polls until the reverse clip stops, then destroys and clears the object. TARGET and SPOT
		// exit on the next tick through the null checks.
		float elapsed_time = 0;
		while (true)
		{
			yield return new WaitForSeconds(0.1f);
			elapsed_time += 0.1f;

			if (type == eINTRODUCT.CHARACTER && _introduction == null)
			{
				break;
			}
			else if (type == eINTRODUCT.TARGET && _introduction_target == null)
			{
				break;
			}
			else if (type == eINTRODUCT.SPOT && _introduction_spot == null)
			{
				break;
			}
			if (type == eINTRODUCT.CHARACTER)
			{
				if (_introduction.isPlaying == false)
				{
					Destroy(_introduction.gameObject);
					_introduction = null;
					break;
				}
			}
			else if (type == eINTRODUCT.TARGET)
			{
				if (_introduction_target.isPlaying == false)
				{
					Destroy(_introduction_target.gameObject);
					_introduction_target = null;
				}
			}
			else if (type == eINTRODUCT.SPOT)
			{
				if (_introduction_spot.isPlaying == false)
				{
					Destroy(_introduction_spot.gameObject);
					current_spot = Area.eSPOT.NONE;
					_introduction_spot = null;
				}
			}
		}
	}


	//---------------------------
	//	AppearBand
	//---------------------------
	public void AppearBand()
	{
		o.dm.AppearBand();
	}

	//---------------------------
	//	DisappearBand
	//---------------------------
	public void DisappearBand()
	{
		o.dm.DisappearBand();
	}

	//---------------------------
	//	AppearUI
	//---------------------------
	public void AppearUI()
	{
		// INIT shows only the box icon, TITLE_TO_GAME adds the speed button, and other modes add
		// the clock and the speed button.
		_ui_showing = true;
		o.ui.SetBoxIconVisibility(true);
		if (o.d.Mode() == Data.eMODE.INIT)
		{
		}
		else if (o.d.Mode() == Data.eMODE.TITLE_TO_GAME)
		{
			o.ui.SetFirstForwardVisibility(true);
		}
		else
		{
			o.ui.SetTimeVisibility(true);
			o.ui.SetFirstForwardVisibility(true);
		}
	}

	//---------------------------
	//	DisappearUI
	//---------------------------
	public void DisappearUI(bool exclude_first_forward = false)
	{
		_ui_showing = false;
		o.ui.SetBoxIconVisibility(false);
		o.ui.SetTimeVisibility(false);
		// With the exclude flag, the speed button is forced visible while the rest hides.
		if (exclude_first_forward == false)
		{
			o.ui.SetFirstForwardVisibility(false);
		}
		else
		{
			o.ui.SetFirstForwardVisibility(true, true);
		}
	}

	//---------------------------
	//	SetDisplay
	//---------------------------
	public void SetDisplay(bool visibility)
	{
		if (visibility == true)
		{
			// Visible means a depth-only clear draws the UI layer over earlier cameras. Hidden
			// means solid black showing only the SPECIFIC layer.
			o.camera_ui.clearFlags = CameraClearFlags.Depth;
			o.camera_ui.cullingMask = MASK_UI;
		}
		else
		{
			o.camera_ui.clearFlags = CameraClearFlags.SolidColor;
			o.camera_ui.backgroundColor = Color.black;
			o.camera_ui.cullingMask = MASK_SPECIFIC;
		}
	}

	//---------------------------
	//	DecideNoAds
	//---------------------------
	public void DecideNoAds()
	{
		// With the box open, its screen handles the result. Otherwise the setting is written
		// directly.
		if (_box != null)
		{
			_box.DecideNoAds();
		}
		else
		{
			o.d.SetAds(0);
		}
	}

	//---------------------------
	//	DecideDonation
	//---------------------------
	public void DecideDonation(Purchaser.eTYPE type)
	{
		if (_box != null)
		{
			_box.DecideDonation(type);
		}
		else
		{
			o.d.SetDonation(type, 1);
		}
	}

	//---------------------------
	//	FailurePurchase
	//---------------------------
	public void FailurePurchase(PurchaseFailureReason failureReason)
	{
		// A failure is passed on only while the box is open. Otherwise it is dropped.
		if (_box != null)
		{
			_box.FailurePurchase(failureReason);
		}
	}
}
