/*
 * Keeps the camera and the world's layout in step with one target character. SetTarget stores the
 * target in Data and then either lays the world out at once or sends the cursor travelling, and
 * FinishedGotoTarget lays it out when the cursor arrives. SetMapConstitution places the layers,
 * fog and lights from the static tables, chosen by the target's focus and side. Each frame Update
 * moves the camera in one of three states: following the cursor or target, holding on an effect
 * point, or easing back to the target. When the camera arrives it tells the waiting receiver.
 */
using UnityEngine;

/// <summary>
/// The map: lays out the layers, fog and lights for the target's focus, and moves the main camera
/// after the target (or the cursor, or an event's camera effect).
/// </summary>
public class Map : Module {
	/// <summary>
	/// The side of the focus that a position lies on. Lateral only gives NONE, LL or RR, which
	/// index the first dimension of tLAYER_POSITION as 0, 1 and 4.
	/// </summary>
	public enum eLATERAL {
		NONE,
		LL,
		L,
		R,
		RR,
	}

	public enum eSPECIFIC_CAMERA {
		NONE,
		CHARACTER,
	}

	public enum eSPECIFIC_CAMERA_TYPE {
		TALKING,
		EVENT,
	}

	/// <summary>
	/// FOLLOW snaps onto the cursor or target. EFFECT moves to _effect_pos and holds there. RETURN
	/// eases back to the target at _effect_speed and then becomes FOLLOW.
	/// </summary>
	enum eCAMERA {
		FOLLOW,
		EFFECT,
		RETURN,
	}

	const float GAME_SIZE = 15f;
	const float TITLE_SIZE = 20f;
	/// <summary>
	/// In the game this gives a talking close-up of 15 × 0.8 = 12 world units of half-height.
	/// </summary>
	const float TALK_ZOOM = 0.8f;
	const int FOG_MAX = 4;
	public const int LIGHT_I = 2;
	public const int LIGHT_J = 2;

	//Mapデータ: the level data is not part of these scripts, so the tables are blank.
	public static readonly Vector2[,,] tLAYER_POSITION = new Vector2[5, 8, 8];
	public static readonly float[,] tLAYER_SCALE_LL = Fill(1f);
	public static readonly float[,] tLAYER_SCALE_RR = Fill(1f);
	public static readonly float[,] tLAYER_SCALE = Fill(1f);
	public static readonly Vector2[,] tFOG_POSITION = new Vector2[8, FOG_MAX];
	public static readonly Vector2[,] tFOG_SCALE = FillFog(new Vector2(1f, 1f));
	public static readonly Color[,] tFOG_COLOR = new Color[8, FOG_MAX];
	public static readonly int[,,] tLIGHT_RANGE = new int[8, LIGHT_I, LIGHT_J];
	public static readonly int[,,] tLIGHT_ANGLE = new int[8, LIGHT_I, LIGHT_J];
	public static readonly float[,,] tLIGHT_INTENSITY = new float[8, LIGHT_I, LIGHT_J];
	// x of the lateral borders per focus, left edge [0] to right edge [4].
	public static readonly float[,] tLATERAL_BORDER = {
		{ 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f },
		{ 35f, 35f, 35f, 35f, 35f, 35f, 35f, 35f },
		{ 70f, 70f, 70f, 70f, 70f, 70f, 70f, 70f },
		{ 105f, 105f, 105f, 105f, 105f, 105f, 105f, 105f },
		{ 140f, 140f, 140f, 140f, 140f, 140f, 140f, 140f },
	};

	/// <summary>
	/// Fills an 8 by 8 table with one value; the scale tables are read as [focus, layer].
	/// </summary>
	static float[,] Fill(float v) {
		float[,] t = new float[8, 8];
		for (int i = 0; i < 8; i++) for (int j = 0; j < 8; j++) t[i, j] = v;
		return t;
	}

	static Vector2[,] FillFog(Vector2 v) {
		Vector2[,] t = new Vector2[8, FOG_MAX];
		for (int i = 0; i < 8; i++) for (int j = 0; j < FOG_MAX; j++) t[i, j] = v;
		return t;
	}

	public Character _target;
	public bool _ending;
	public Character _specific_ch;

	eCAMERA _camera = eCAMERA.FOLLOW;
	Vector2 _effect_pos;
	float _effect_speed;
	Module _receiver;
	int _queue_index = -1;
	/// <summary>
	/// Above 0 it overrides the computed camera size; -1 means no lock.
	/// </summary>
	float _fix_size = -1f;
	/// <summary>
	/// The speed for easing the camera size in Update; -1 makes Approach snap.
	/// </summary>
	float _size_speed = -1f;
	Character _reg_ch;
	float _y_offset;

	public static float OriginalOrthographicSize(Data.eMODE mode, eSPECIFIC_CAMERA camera, eSPECIFIC_CAMERA_TYPE type, bool fix) {
		// With fix set and a positive lock, the lock wins and the talking zoom is not applied.
		// OrthographicSize still scales the lock by the display ratio, so a lock of 10 with a
		// ratio of 1.2 gives 12.
		if (fix && o.map != null && o.map._fix_size > 0) return o.map._fix_size;

		float size = (mode == Data.eMODE.TITLE) ? TITLE_SIZE : GAME_SIZE;
		if (camera != eSPECIFIC_CAMERA.NONE && type == eSPECIFIC_CAMERA_TYPE.TALKING) size *= TALK_ZOOM;
		return size;
	}

	public static float OrthographicSize(Data.eMODE mode, eSPECIFIC_CAMERA camera, eSPECIFIC_CAMERA_TYPE type, bool fix) {
		return OriginalOrthographicSize(mode, camera, type, fix) * ((o.dm != null) ? o.dm.OrthographicRatio : 1f);
	}

	public Character Target() {
		// Falls back to the cursor when no target is set.
		return (_target != null) ? _target : o.cursor;
	}

	public void Clear() {
		_ending = false;
		_specific_ch = null;
		_camera = eCAMERA.FOLLOW;
		_receiver = null;
		_fix_size = -1f;
		_size_speed = -1f;
		_reg_ch = null;
		_y_offset = 0f;
		// The target comes from Data, so a reset returns to the saved character.
		_target = o.character[(int)o.d.Target()];
	}

	/// <summary>
	/// Lays out the layers, fog and lights for the target's focus and lateral, and puts the
	/// cursor on the target. Only the focus layer stays touchable.
	/// </summary>
	public void SetMapConstitution(Character.eTYPE target, Character.eTYPE cursor, bool init) {
		_target = o.character[(int)target];
		int focus = o.d.Focus(target);
		eLATERAL lateral = Lateral(_target.transform.localPosition.x, focus);
		// Data keeps only LL or NONE, so an RR side is stored as NONE.
		o.d.SetLateral((lateral == eLATERAL.LL) ? Data.eLATERAL.LL : Data.eLATERAL.NONE);
		float[,] scale = (lateral == eLATERAL.LL) ? tLAYER_SCALE_LL : (lateral == eLATERAL.RR) ? tLAYER_SCALE_RR : tLAYER_SCALE;

		// Each layer takes its position and scale from [lateral, focus, k]. The tables hold 8
		// layers for each focus.
		for (int k = 0; k < o.layer.Length; k++) {
			Transform t = o.layer[k].transform;
			Vector2 p = tLAYER_POSITION[(int)lateral, focus, k];
			t.localPosition = new Vector3(p.x, p.y, t.localPosition.z);
			t.localScale = new Vector3(scale[focus, k], scale[focus, k], 1f);
			if (k == focus) o.layer[k].Show();
			else o.layer[k].Hide();
		}
		SetFog(focus);
		SetLight(focus);

		o.character[(int)cursor].transform.position = _target.transform.position;
		o.layer[focus].Sort();
		// Only the init path snaps the camera; otherwise Update eases it toward the new size and
		// position.
		if (init) SetForceCameraSize();
	}

	static eLATERAL Lateral(float x, int focus) {
		// Only border rows 1 and 3 are read. With borders of 35 and 105, x = 20 gives LL, x = 120
		// gives RR, and x = 70 gives NONE.
		if (x < tLATERAL_BORDER[1, focus]) return eLATERAL.LL;
		if (x > tLATERAL_BORDER[3, focus]) return eLATERAL.RR;
		return eLATERAL.NONE;
	}

	public void SetFog(int focus) {
		// The loop stops at the shorter of the fog objects found and FOG_MAX, and it skips a null
		// slot.
		for (int j = 0; j < o.fog.Length && j < FOG_MAX; j++) {
			if (o.fog[j] == null) continue;
			Vector2 s = tFOG_SCALE[focus, j];
			o.fog[j].transform.localPosition = tFOG_POSITION[focus, j];
			o.fog[j].transform.localScale = new Vector3(s.x, s.y, 1f);
			o.fog[j].color = tFOG_COLOR[focus, j];
		}
	}

	void SetLight(int focus) {
		for (int i = 0; i < o.light.GetLength(0) && i < LIGHT_I; i++) {
			for (int j = 0; j < o.light.GetLength(1) && j < LIGHT_J; j++) {
				if (o.light[i, j] == null) continue;
				o.light[i, j].range = tLIGHT_RANGE[focus, i, j];
				o.light[i, j].spotAngle = tLIGHT_ANGLE[focus, i, j];
				o.light[i, j].intensity = tLIGHT_INTENSITY[focus, i, j];
			}
		}
	}

	/// <summary>
	/// Data keeps the new target; the camera goes there with the cursor (at once with init).
	/// </summary>
	public void SetTarget(Character ch, bool init = false) {
		o.d.SetTarget(ch._type);
		// The map is laid out at once on init, with no current target, or for the same character.
		// Otherwise the cursor travels from the old target, and FinishedGotoTarget lays out the
		// map when it arrives. Data already holds the new target during the trip.
		if (init || _target == null || ch == _target) {
			SetMapConstitution(ch._type, Character.eTYPE.CURSOR, true);
			return;
		}
		o.cursor.GotoTarget(_target, ch);
	}

	public void FinishedGotoTarget(Character ch) {
		SetMapConstitution(ch._type, Character.eTYPE.CURSOR, false);
		// Arrived from the title: the opening (the prologue the first time), else the game.
		if (o.d.Mode() == Data.eMODE.TITLE_TO_GAME) {
			// UpdateMode moves Data out of TITLE_TO_GAME. If Data lands on OPENING, the prologue
			// runs with this map as its receiver, and FinishedEvent then closes the opening.
			o.d.UpdateMode();
			o.ui.OpeningStart();
			if (o.d.Mode() == Data.eMODE.OPENING) o.events.OccurEvent(Data.eEVENT.PROLOGUE, this);
		}
		o.ui.ShowIntroductTarget(o.ts.CharacterName(ch._type), 2f, ch.GetCharacterSize());
	}

	public override void FinishedEvent(Data.eEVENT events, int queue_index) {
		// Only the prologue closes the opening; the map ignores every other event.
		if (events != Data.eEVENT.PROLOGUE) return;
		o.d.UpdateMode();
		o.ui.OpeningFinish();
	}

	public void StartCharacterReg(Character ch) {
		_reg_ch = ch;
		// The map is its own receiver, so FinishedCameraEffect shows the registration once the
		// camera reaches the character.
		StartEffect(ch.transform.position, 0.2f, this, -1);
	}

	public override void FinishedCameraEffect(int queue_index) {
		// Nothing is shown if EndCharacterReg ran before the camera arrived.
		if (_reg_ch != null) o.ui.EffectCharacterReg(_reg_ch);
	}

	public void EndCharacterReg() {
		_reg_ch = null;
		EndCameraEffect(0.2f, null, -1);
	}

	public Vector3 LocalPos(Vector2 pos, int focus) {
		// This is the inverse of StartCameraEffect's conversion: it turns a world point into the
		// focus layer's local space.
		return o.layer[focus].transform.InverseTransformPoint(pos);
	}

	//====================
	// Event camera (a speed below 0 is at once; the receiver hears FinishedCameraEffect)
	//====================
	public void StartCameraEffect(Vector2 pos, float speed, int focus, Module receiver, int queue_index) {
		// pos is local to the focus layer, while the camera works in world space.
		StartEffect(o.layer[focus].transform.TransformPoint(pos), speed, receiver, queue_index);
	}

	void StartEffect(Vector2 world, float speed, Module receiver, int queue_index) {
		// After it arrives, EFFECT holds the camera at the point until EndCameraEffect is called.
		_camera = eCAMERA.EFFECT;
		_effect_pos = world;
		_effect_speed = speed;
		_receiver = receiver;
		_queue_index = queue_index;
	}

	public void EndCameraEffect(float speed, Module receiver, int queue_index) {
		_camera = eCAMERA.RETURN;
		_effect_speed = speed;
		_receiver = receiver;
		_queue_index = queue_index;
	}

	/// <summary>
	/// Locks the camera size (size above 0) or releases it (size 0 or below).
	/// </summary>
	public void CameraSizeFix(float size, float speed) {
		// Update reads both values every frame. A size of 0 or below releases the lock because
		// OriginalOrthographicSize only honours a positive lock.
		_fix_size = size;
		_size_speed = speed;
	}

	// The camera looks lower than the target (events that show the ground).
	public void SetYOffsetLower(bool lower) {
		// The offset is -3 world units, and it applies only in FOLLOW and RETURN.
		_y_offset = lower ? -3f : 0f;
	}

	public void SetForceCameraSize() {
		Camera main = Camera.main;
		if (main == null || o.d == null) return;
		main.orthographicSize = CameraSize();
		Character ch = Target();
		if (ch != null) {
			Transform cam = main.transform;
			cam.position = new Vector3(ch.transform.position.x, ch.transform.position.y, cam.position.z);
		}
	}

	float CameraSize() {
		// The type is always TALKING and the lock is honoured, so a specific character zooms by
		// TALK_ZOOM unless a lock is set.
		return OrthographicSize(o.d.Mode(), (_specific_ch != null) ? eSPECIFIC_CAMERA.CHARACTER : eSPECIFIC_CAMERA.NONE, eSPECIFIC_CAMERA_TYPE.TALKING, true);
	}

	static float Approach(float now, float to, float speed) {
		// Snaps to the goal when speed is 0 or below, 1 or above, or within 0.01. Otherwise it
		// moves a share of the gap scaled to 30 frames a second: speed 0.2 at 60 fps gives 0.2 ×
		// 1/60 × 30 = 0.1, so from 0 toward 10 it steps to 1.
		if (speed <= 0f || speed >= 1f || Mathf.Abs(to - now) < 0.01f) return to;
		return now + (to - now) * Mathf.Min(1f, speed * Time.deltaTime * 30f);
	}

	void Update() {
		Camera main = Camera.main;
		if (o.d == null || main == null || o.layer == null) return;

		// From the title the cursor takes the camera to the target.
		if (o.d.Mode() == Data.eMODE.TITLE_TO_GAME && !o.cursor.IsGotoTarget()) o.cursor.GotoTarget(o.cursor, Target());

		Transform cam = main.transform;
		Vector2 now = cam.position;
		Vector2 to = now;
		// A speed of -1 makes FOLLOW snap to the target every frame.
		float speed = -1f;
		if (_camera == eCAMERA.EFFECT) {
			to = _effect_pos;
			speed = _effect_speed;
		} else {
			// While the cursor travels, the camera follows the cursor instead of the target.
			Character ch = (o.cursor != null && o.cursor.IsGotoTarget()) ? o.cursor : Target();
			if (ch != null) to = new Vector2(ch.transform.position.x, ch.transform.position.y + _y_offset);
			if (_camera == eCAMERA.RETURN) speed = _effect_speed;
		}
		now = new Vector2(Approach(now.x, to.x, speed), Approach(now.y, to.y, speed));
		cam.position = new Vector3(now.x, now.y, cam.position.z);

		// Exact equality works because Approach returns the goal itself once within 0.01. After
		// the first arrival EFFECT reports nothing more, since the receiver has been cleared.
		if (_camera != eCAMERA.FOLLOW && now.x == to.x && now.y == to.y) {
			if (_camera == eCAMERA.RETURN) _camera = eCAMERA.FOLLOW;
			Module receiver = _receiver;
			// The receiver is cleared before the call, so a receiver that starts a new effect from
			// the callback keeps that new receiver.
			_receiver = null;
			if (receiver != null) receiver.FinishedCameraEffect(_queue_index);
		}

		main.orthographicSize = Approach(main.orthographicSize, CameraSize(), _size_speed);

		// The sky follows the focus of the set target, not of the cursor.
		if (_target != null && o.sky != null) o.sky.SetPos(o.d.Focus(_target._type), 0, 0);
	}
}
