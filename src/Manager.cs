/*
 * Reads input every frame and turns it into game actions. When no exit prompt is open, it handles
 * the back key and touches. A release counts as a tap if it lands near where the press began, and
 * the tap is sent first to the UI, then to items, areas, characters and finally hero movement.
 * While the prompt exists, only its own Update runs, until DestroyExitPrompt clears it. The class
 * also saves data on quit and pause. It receives video and interstitial ad callbacks by name.
 */
using UnityEngine;

public class Manager : Module
{
    /// <summary>
    /// Exit confirmation dialog built on an instantiated prefab. It plays its animation forward to
    /// open and backward to close, and it hands the final choice back through
    /// o.manager.DestroyExitPrompt.
    /// </summary>
    public class Prompt
    {
        public enum eSTATE
        {
            NONE,
            SHOW,
            EXIT,
            CANCEL
        }
        /// <summary>
        /// Moves from SHOW to EXIT or CANCEL on a button press, then to NONE once the closing
        /// animation has finished.
        /// </summary>
        public eSTATE state;

        public Animation anim;
        SpriteRenderer b_ok;
        SpriteRenderer b_cancel;

        /// <summary>
        /// Expects children named desc, b_ok and b_cancel; the text is set up and cleared before
        /// ShowPrompt fills it.
        /// </summary>
        public Prompt(GameObject obj)
        {
            obj.SetActive(true);

            anim = obj.GetComponent<Animation>();
            CustomText desc = obj.transform.FindChild("desc").GetComponent<CustomText>();
            b_ok = obj.transform.FindChild("b_ok").GetComponent<SpriteRenderer>();
            b_cancel = obj.transform.FindChild("b_cancel").GetComponent<SpriteRenderer>();

            desc.Init();
            desc.Clear(0);
            ShowPrompt(desc);
        }
        public void Update()
        {
            if (state == eSTATE.SHOW)
            {
                    if (Input.GetMouseButtonUp(0))
                {
                    Vector2 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                    // Hit-tests with the UI camera and UI mask; only a hit on exactly one of the
                    // two button objects counts, so a tap elsewhere leaves the prompt open.
                    GameObject obj = Utils.GetObject(o.camera_ui, pos, UI.MASK_UI);

                    if (obj == b_ok.gameObject)
                    {
                        o.sound.BoxOneShot(SoundListener.eBOX_SE.DESIDE);
                        HidePrompt();

                        state = eSTATE.EXIT;
                    }
                    else if (obj == b_cancel.gameObject)
                    {
                        o.sound.BoxOneShot(SoundListener.eBOX_SE.ERROR);
                        HidePrompt();

                        state = eSTATE.CANCEL;
                    }
                }
            }
            else if (state == eSTATE.EXIT || state == eSTATE.CANCEL)
            {
                // Destruction waits for the reversed animation to end, so the dialog visibly
                // closes first.
                if (!anim.isPlaying)
                {
                    // Cancel brings back the title logo that ShowPrompt hid; after EXIT the
                    // application quits, so the logo is left hidden.
                    if ((state == eSTATE.CANCEL) && (o.ui._title != null))
                    {
                        o.ui._title.ShowTitleLogo(false);
                    }

                    // DestroyExitPrompt nulls the manager's reference to this prompt, which lets
                    // the manager's Update resume normal input next frame.
                    o.manager.DestroyExitPrompt(state);
                    state = eSTATE.NONE;
                }
            }
        }
        public void ShowPrompt(CustomText desc)
        {
            if (o.ui._title != null)
            {
                o.ui._title.HideTitleLogo();
            }

            o.sound.BoxOneShot(SoundListener.eBOX_SE.CURSOR);
            // Rewinds to the start and plays at normal speed, so the open animation runs even
            // after an earlier close.
            anim["exit_prompt"].time = 0;
            anim["exit_prompt"].speed = 1;
            anim.Play();

            // Fills the text with the MSG_22 message at its configured size; the 0.5f is passed
            // through to ReadAll unchanged.
            desc.ReadAll(o.ts.VasesText(Vases.eVASES.MSG_22), 0.5f, o.ts.VasesTextSize(Vases.eVASES.MSG_22));
            state = eSTATE.SHOW;
        }
        /// <summary>
        /// Plays the same clip backward from its end, so the close mirrors the open.
        /// </summary>
        public void HidePrompt()
        {
            anim["exit_prompt"].time = anim.clip.length;
            anim["exit_prompt"].speed = -1;
            anim.Play();
        }
    }
    /// <summary>
    /// Tracks a full press and release that starts after EVENT_SERIF_END: a press moves it to
    /// TOUCH_PRE_UP and the release to TOUCH_UP. Any other press or release resets it to NONE.
    /// </summary>
    public enum eTOUCHUP
    {
        NONE,
        EVENT_SERIF_END,
        TOUCH_PRE_UP,
        TOUCH_UP,
    }

    /// <summary>
    /// Static and true from a press until its release.
    /// </summary>
    public static bool Touching = false;
    Vector2 _pos_backup = Vector2.zero;

    Vector2 _down_pos;
    Vector2 _prev_pos;
    public eTOUCHUP TouchUp;

    /// <summary>
    /// Seconds since the last area tap, counted in Update only while _double_tap_enabled is set;
    /// MoveAreaWrapper reads and resets it.
    /// </summary>
    float _double_tap_time;
    bool _double_tap_enabled;
    bool background;
    Prompt exit_prompt;

    private void Start()
    {
        // Keeps the screen from dimming while the game runs.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }

    public void Init()
    {
        Touching = false;
        TouchUp = eTOUCHUP.NONE;
    }

    void Update()
    {
        // Touches are skipped while the cursor is heading to its target, so taps cannot interrupt
        // that move.
        if (exit_prompt == null)
        {
            BackKey();

            if (!o.cursor.IsGotoTarget())
            {
                Touched();
            }
        }
        else
        {
            exit_prompt.Update();
        }

        // double touch
        if (_double_tap_enabled)
        {
            // The timer keeps running while the prompt is open too.
            _double_tap_time += Time.deltaTime;
        }
    }
    void BackKey()
    {
        // backkey
        if (Application.platform == RuntimePlatform.Android)
        {
            if (Input.GetKeyUp(KeyCode.Escape) || Input.GetKeyUp(KeyCode.Menu))
            {
                // On Android, when the UI does not handle the back key, the application quits at
                // once without a prompt.
                if (!o.ui.BackKey())
                {
                    Application.Quit();
                }
            }
        }
        else
        {
            if (Input.GetKeyUp(KeyCode.Escape))
            {
                // Elsewhere, Escape opens the exit prompt and Space toggles full screen.
                SetExitPrompt();
            }
            else if (Input.GetKeyUp(KeyCode.Space))
            {
                Screen.fullScreen = !Screen.fullScreen;
            }
        }
    }
    void Touched()
    {
        // The press branch is checked first because GetMouseButton is also true on the press
        // frame; on the release frame GetMouseButton is false, so control reaches the last branch.
        if (Input.GetMouseButtonDown(0))
        {
            Touching = true;

            if (TouchUp == eTOUCHUP.EVENT_SERIF_END)
            {
                TouchUp = eTOUCHUP.TOUCH_PRE_UP;
            }
            else
            {
                TouchUp = eTOUCHUP.NONE;
            }

            _prev_pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            _down_pos = _prev_pos;
            o.ui.Touched(_prev_pos, UI.eTOUCH.DOWN, 0);
        }
        else if ((o.d.pause == 0) && Input.GetMouseButton(0))
        {
            // Distance is measured since the previous frame, not since the press, so the UI gets
            // per-frame movement; while paused, held frames are not reported.
            Vector2 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            float distance = Vector3.Distance(pos, _prev_pos);

            o.ui.Touched(pos, UI.eTOUCH.CONT, distance);
            _prev_pos = pos;
        }
        else if (Input.GetMouseButtonUp(0))
        {
            Touching = false;

            if (TouchUp == eTOUCHUP.TOUCH_PRE_UP)
            {
                TouchUp = eTOUCHUP.TOUCH_UP;
            }
            else
            {
                TouchUp = eTOUCHUP.NONE;
            }

            Vector2 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);

            // Distance on release is measured from the press position, so a drag that comes back
            // near its start still counts as a tap.
            float distance = Vector2.Distance(pos, _down_pos);

            if (!o.ui.Touched(pos, UI.eTOUCH.UP, distance))
            {
                // Example: a press at (0,0) released at (10,5) gives about 11.2, below 15, so it
                // is a tap; a release at (12,10) gives about 15.6 and is ignored.
                if ((distance < 15) && (o.d.pause == 0))
                {
                    GameObject obj = Utils.GetObject(Camera.main, pos, UI.MASK_ITEM);

                    if (obj != null)
                    {
                        Item item = obj.GetComponent<Item>();

                        if (item != null)
                        {
                            if (!o.map.Target().IsTouchGuard())
                            {
                                item.Touched();
                                o.pointer.SetPointer(pos);
                            }

                            // An item hit ends handling even when the touch guard blocks it, so
                            // the tap never falls through to areas or movement.
                            return;
                        }
                    }

                    if (!o.map.Target().IsTouchGuard())
                    {
                        // Order of precedence: area, then character, then plain movement, which
                        // only applies when the hero is the map target.
                        if (!TouchedArea(pos))
                        {
                            if (!TouchedCharacter(pos))
                            {
                                if (o.map.Target()._type == Character.eTYPE.HERO)
                                {
                                    MoveHero(pos, true);
                                }
                            }
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Looks up the item mask but acts only on an Area component there. It returns true only when
    /// the move was accepted, and a move is tried only while the hero is not talking.
    /// </summary>
    bool TouchedArea(Vector2 pos)
    {
        GameObject obj = Utils.GetObject(Camera.main, pos, UI.MASK_ITEM);

        if (obj != null)
        {
            Area area = obj.GetComponent<Area>();

            if (area != null)
            {
                if (!o.GetHero().IsTalking())
                {
                    if (MoveAreaWrapper(area, pos, true))
                    {
                        o.pointer.SetPointer(pos);
                        return true;
                    }
                }
            }
        }
        return false;
    }
    /// <summary>
    /// Returns true for any character hit whenever the target type is not NONE, even if Talk fails,
    /// so the tap is then not turned into movement.
    /// </summary>
    bool TouchedCharacter(Vector2 pos)
    {
        GameObject obj = Utils.GetObject(Camera.main, pos, UI.MASK_CHARACTER);

        if (obj != null)
        {
            Character ch = obj.GetComponent<Character>();

            if (ch != null)
            {
                if (o.map.Target()._type != Character.eTYPE.NONE)
                {
                    if (o.map.Target()._type == Character.eTYPE.HERO)
                    {
                        if (ch.Talk(o.map.Target()))
                        {
                            o.pointer.SetPointer(pos);
                        }
                    }
                    else
                    {
                        // A character not yet registered triggers the registration event;
                        // otherwise its name is shown for 2 seconds, in game mode only.
                        if (o.d.CharacterReg(ch._type) == 0)
                        {
                            o.events.OccurEvent(Data.eEVENT.CHARACTER_REG, ch, ch._type, -1, Data.eITEM.NONE, Data.eITEM_SUB.NONE);
                        }
                        else if (o.d.Mode() == Data.eMODE.GAME)
                        {
                            o.ui.ShowIntroductCh(o.ts.CharacterName(ch._type), 2f, ch.GetCharacterSize());
                        }
                        o.pointer.SetPointer(pos);
                    }

                    return true;
                }
            }
        }
        return false;
    }
    /// <summary>
    /// Hit-tests areas and tents. The Area component may be null if the hit object has none, and it
    /// is passed on as is.
    /// </summary>
    void MoveHero(Vector2 pos, bool touch_up)
    {
        GameObject obj = Utils.GetObject(Camera.main, pos, UI.MASK_AREA | UI.MASK_TENT);

        if (obj != null)
        {
            Area area = obj.GetComponent<Area>();

            if (o.map.Target()._state == Character.eSTATE.FISHING)
            {
                // While fishing, the tap goes to the hero's fishing handler instead of moving, and
                // this cast relies on the target being a Hero.
                Hero my = o.map.Target() as Hero;
                my.TouchFishing(area, pos);
                o.pointer.SetPointer(pos);
            }
            else if (!o.GetHero().IsTalking())
            {
                if (MoveAreaWrapper(area, pos, touch_up))
                {
                    o.pointer.SetPointer(pos);
                }
            }
        }
    }
    /// <summary>
    /// Two area taps less than 0.4 s apart count as a double tap. Example: taps at 0 s and 0.6 s
    /// are single, because the second resets the timer but stays enabled; a third tap at 0.9 s sees
    /// 0.3 s and is double. After a double tap, the next tap starts a fresh pair.
    /// </summary>
    bool MoveAreaWrapper(Area area, Vector2 pos, bool touch_up)
    {
        bool dclicked = false;

        if (_double_tap_enabled)
        {
            if (_double_tap_time < 0.4f)
            {
                dclicked = true;
                _double_tap_enabled = false;
            }

            _double_tap_time = 0;
        }
        else
        {
            _double_tap_time = 0;
            _double_tap_enabled = true;
        }

        return o.map.Target().MoveArea(area, pos, touch_up, dclicked);
    }
    /// <summary>
    /// Saves only in GAME or MENU mode.
    /// </summary>
    void SaveData()
    {
        if ((o.d.Mode() == Data.eMODE.GAME) ||
            (o.d.Mode() == Data.eMODE.MENU))
        {
            o.d.SaveData();
        }
    }
    void OnApplicationQuit()
    {
        Log("[QUIT]");

        SaveData();
    }
    void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus)
        {
            Log("[PAUSE]");

            SaveData();
        }
        else
        {
            // On resume during play, when the TARGET help flag is 1, no box is open and the ending
            // has not started, the current target's name is shown for 2 seconds.
            if ((o.map._ending == false) &&
                (o.d.Help(Data.eHELP.TARGET) == 1) &&
                (o.ui._box == null) &&
                (o.d.Mode() == Data.eMODE.GAME))
            {
                // The name is shown only while the in-game hour is below 28.
                if (o.d.Time().hour < 28)
                {
                    o.ui.ShowIntroductTarget(o.ts.CharacterName(o.map.Target()._type), 2f, o.map.Target().GetCharacterSize());
                }
            }
        }
    }
    /// <summary>
    /// Only one prompt exists at a time; it is parented to the UI camera with local placement kept.
    /// </summary>
    void SetExitPrompt()
    {
        if (exit_prompt == null)
        {
            GameObject prefab = (GameObject)Resources.Load("prefabs/exit_prompt");
            exit_prompt = new Prompt(Instantiate(prefab, o.camera_ui.transform, false));
        }
    }
    public void DestroyExitPrompt(Prompt.eSTATE exit_state)
    {
        // The prompt's Animation sits on the instantiated root, so this destroys the whole dialog.
        Destroy(exit_prompt.anim.gameObject);
        exit_prompt = null;

        if (exit_state == Prompt.eSTATE.EXIT)
        {
            Application.Quit();
        }
    }

    #region NOMA

    bool _video_playing;
    public bool _interstitial_showed;

    /// <summary>
    /// Load and play requests go to WebMediator; the results come back through the callbacks below,
    /// whose string argument is not read.
    /// </summary>
    public void LoadVideo()
    {
        Log("[NOMA] <LoadVideo>");
        WebMediator.LoadVideo();
    }
    public void PlayVideo()
    {
        Log("[NOMA] <PlayVideo>");
        _video_playing = true;
        WebMediator.PlayVideo();
    }
    public void videoAdLoaded(string str)
    {
        Log(string.Empty);
        // Marks the video as loaded and tells an open box.
        o.complete_load_video = true;

        if (o.ui._box != null) o.ui._box.LoadVideo();
    }
    public void videoAdFailedToLoad(string str)
    {
        Log(" : Failed");
    }
    public void videoAdPlayed(string str)
    {
        Log(" : Success");

        if (o.ui._box != null) o.ui._box.videoAdPlayed();

        _video_playing = false;
    }
    public void videoAdFailedToPlay(string str)
    {
        Log(" : Failed");

        _video_playing = false;
    }

    /// <summary>
    /// Every interstitial outcome clears _interstitial_showed. A shown ad or a failed show also
    /// hides the box.
    /// </summary>
    public void interstitialAdLoaded(string str)
    {
        Log("interstitialAdLoaded <Call From Native.>");
        _interstitial_showed = false;
    }
    public void interstitialAdFailedToLoad(string str)
    {
        Log("interstitialAdFailedToLoad <Call From Native.>");
        _interstitial_showed = false;
    }
    public void interstitialAdShowed(string str)
    {
        Log("interstitialAdShowed <Call From Native.>");
        _interstitial_showed = false;
        o.ui.HideBoxPrimitive();
    }
    public void interstitialAdFailedToShow(string str)
    {
        Log("interstitialAdFailedToShow <Call From Native.>");
        _interstitial_showed = false;
        o.ui.HideBoxPrimitive();
    }

    /// <summary>
    /// The one place in this class that can set the flag to true.
    /// </summary>
    public void setInterstitialShowedFlag(bool flags)
    {
        _interstitial_showed = flags;
    }
    #endregion
}
