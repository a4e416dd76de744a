using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A character of the world. It stands on the layer of its focus, walks where it is sent (a tap
/// for the map target, a trigger route for the Event runner) and talks with the hero.
/// </summary>
public class Character : Module {
	// Values follow BoxManager's tBOX_CH_ORDER; o.character is indexed by them.
	public enum eTYPE {
		CURSOR,
		HERO,
		THIEF_1,
		MATURE_MOTHER,
		WOODCUTTER,
		CAT_1,
		BIRD_1,
		INNKEEPER,
		HARDWARE_MASTER,
		FEMALE_STRONG,
		FISHERMAN,
		MOUSE,
		DRUNKER,
		LITTLE_GIRL,
		THIEF_2,
		SLEEPY_MAN,
		GOLDSMITH,
		PLUMP_FEMALE,
		KIND_GRANDMOTHER,
		FROLIC_DOG,
		BAR_MASTER,
		ISLAND_OLDMAN,
		TALL_FEMALE,
		LAUGH_MADAM,
		WELL_OLD_MAN,
		RUNNING_BOY,
		CHASING_BOY,
		TAILOR,
		ADOLESCENT_MOON,
		TALL_MAN,
		BUTTERFLY,
		CHEERFUL_FEMALE,
		LIKE_ALCOHOL_MAN,
		MASTER_INSECTS,
		SACRIFICE_FEMALE,
		WITCH,
		NONE,

		IGNORE = -1,
	}

	public enum eTRIGGER_ID {
		TRIGGER_1, TRIGGER_2, TRIGGER_3, TRIGGER_4, TRIGGER_5, TRIGGER_6, TRIGGER_7, TRIGGER_8, TRIGGER_9, TRIGGER_10,
		TRIGGER_11, TRIGGER_12, TRIGGER_13, TRIGGER_14, TRIGGER_15, TRIGGER_16, TRIGGER_17, TRIGGER_18, TRIGGER_19, TRIGGER_20,
		TRIGGER_21, TRIGGER_22, TRIGGER_23, TRIGGER_24, TRIGGER_25, TRIGGER_26, TRIGGER_27, TRIGGER_28, TRIGGER_29, TRIGGER_30,
		TRIGGER_31, TRIGGER_32, TRIGGER_33, TRIGGER_34, TRIGGER_35, TRIGGER_36, TRIGGER_37, TRIGGER_38, TRIGGER_39, TRIGGER_40,
		TRIGGER_41, TRIGGER_42, TRIGGER_43, TRIGGER_44, TRIGGER_45,
		TRIGGER_LAST,
		SAD_END_1, SAD_END_2, SAD_END_3,
		NORMAL_END_1, NORMAL_END_2,
		TRUE_END_1, TRUE_END_2,
	}

	public enum eSTATE {
		STAY,
		WALK,
		FISHING,
	}

	public const float WALK_SPEED = 10f;
	public const float RUN_SPEED = 20f;

	public eTYPE _type;
	public SpriteRenderer _sprite;
	public eSTATE _state = eSTATE.STAY;
	public bool _talking;
	public int via_sortingOrder;
	public SortingCollider sorting_collider;

	// Route (level data, local to the layer): via[i] is reached by the trigger via_trigger[i].
	// A trigger not listed takes the via index of its own number (its definition's place when
	// there is no such via point).
	public Vector2[] via = new Vector2[0];
	public eTRIGGER_ID[] via_trigger = new eTRIGGER_ID[0];

	protected Animation _anim;
	protected List<Vector2> _route = new List<Vector2>();
	protected bool _run;
	protected bool _trigger;
	protected Area _area;
	Vector3 _home;
	Layer _layer;
	Module _invoker;
	int _queue_index = -1;
	Character _partner;
	TextMesh _speech;

	protected virtual void Awake() {
		_anim = GetComponent<Animation>();
		if (_sprite == null) _sprite = GetComponent<SpriteRenderer>();
		_home = transform.localPosition;
	}

	/// <summary>
	/// Back to what Data holds: the layer of its focus, the place of its via index, standing.
	/// </summary>
	public virtual void Clear() {
		_route.Clear();
		_trigger = false;
		_invoker = null;
		_area = null;
		ResumeTalk();
		_state = eSTATE.STAY;
		// Shown again without the speech line that an event may have left (the endings hide the cast).
		if (_sprite != null) _sprite.enabled = true;
		HideSpeech();

		if (_layer != null) _layer.Remove(this);
		_layer = o.layer[o.d.Focus(_type)];
		_layer.Add(this);
		transform.parent = _layer.transform;
		transform.localPosition = ViaPos(o.d.ViaIndex(_type));

		if (_sprite != null) _sprite.sortingOrder = via_sortingOrder;
		if (sorting_collider != null) sorting_collider.Init();
		Play("stay");
	}

	public bool IsTouchGuard() {
		return _trigger || _talking;
	}

	public virtual bool MoveArea(Area area, Vector2 pos, bool touch_up, bool dclicked) {
		if (area == null || IsTouchGuard() || _state == eSTATE.FISHING) return false;

		_route.Clear();
		_route.Add(o.map.LocalPos(pos, o.d.Focus(_type)));
		_area = area;
		_run = dclicked;
		Walk();
		return true;
	}

	/// <summary>
	/// The hero (target) and this character talk; the speech stays until a tap ends it.
	/// </summary>
	public bool Talk(Character target) {
		if (target == null || target == this || IsTouchGuard() || target.IsTouchGuard()) return false;
		if (_state != eSTATE.STAY || target._state != eSTATE.STAY) return false;

		_talking = true;
		target._talking = true;
		_partner = target;
		o.map._specific_ch = this;

		_speech = Speech();
		_speech.gameObject.SetActive(true);
		return true;
	}

	/// <summary>
	/// The speech line: the child "speech", made on first use (the Event's speech steps use it too).
	/// </summary>
	public TextMesh Speech() {
		Transform t = transform.Find("speech");
		if (t == null) {
			t = new GameObject("speech").transform;
			t.parent = transform;
			t.localPosition = new Vector3(0, 3f, 0);
			t.gameObject.AddComponent<TextMesh>();
		}
		TextMesh speech = t.GetComponent<TextMesh>();
		speech.text = o.ts.CharacterDesc(_type);
		speech.characterSize = o.ts.CharacterDescSize(_type);
		return speech;
	}

	// Hides the speech line, if the character has one yet.
	public void HideSpeech() {
		Transform t = transform.Find("speech");
		if (t != null) t.gameObject.SetActive(false);
	}

	public void ResumeTalk() {
		if (_partner != null) _partner._talking = false;
		_partner = null;
		_talking = false;
		if (_speech != null) _speech.gameObject.SetActive(false);
		if (o.map != null && o.map._specific_ch == this) o.map._specific_ch = null;
	}

	public float GetCharacterSize() {
		return o.ts.CharacterNameSize(_type);
	}

	/// <summary>
	/// The via index the trigger ends on (kept in Data as ViaIndex).
	/// </summary>
	public int GetTriggerID(eTRIGGER_ID id) {
		int i = System.Array.IndexOf(via_trigger, id);
		return (i >= 0) ? i : (int)id;
	}

	/// <summary>
	/// Event TRIGGER step: walk the route to the via point of the trigger. With wait the invoker
	/// hears FinishedTriggerRoute(queue_index) on arrival, otherwise at once.
	/// </summary>
	public void StartTrigger(eTRIGGER_ID id, Module invoker, int queue_index, bool wait) {
		int to = GetTriggerID(id);
		int from = o.d.ViaIndex(_type);

		// Through the via points between, then to the trigger's own.
		_route.Clear();
		if (from != to && from < via.Length && to < via.Length) {
			int step = (to > from) ? 1 : -1;
			for (int i = from + step; i != to; i += step) _route.Add(via[i]);
		}
		_route.Add(ViaPos(to));
		o.d.SetViaIndex(to, _type);

		_trigger = true;
		_area = null;
		_run = false;
		Walk();

		if (wait) {
			_invoker = invoker;
			_queue_index = queue_index;
		} else {
			_invoker = null;
			if (invoker != null) invoker.FinishedTriggerRoute(queue_index);
		}
	}

	Vector2 ViaPos(int index) {
		return (index >= 0 && index < via.Length) ? via[index] : (Vector2)_home;
	}

	protected void Walk() {
		_state = eSTATE.WALK;
		Play("walk");
	}

	public void Play(string clip) {
		if (_anim != null && _anim[clip] != null) _anim.Play(clip);
	}

	protected virtual float Speed() {
		return _run ? RUN_SPEED : WALK_SPEED;
	}

	protected virtual void Update() {
		if (_route.Count == 0 || o.d == null) return;
		// Taps walk only while time runs; trigger routes and arrow-listed characters always go.
		if (o.d.pause != 0 && !_trigger && !TimeMng.IsArrow(_type)) return;

		Vector2 pos = transform.localPosition;
		Vector2 to = _route[0];
		float step = Speed() * Time.deltaTime * o.d.time_speed;
		float dist = Vector2.Distance(pos, to);

		if (dist <= step) {
			pos = to;
			_route.RemoveAt(0);
		} else {
			pos = pos + (to - pos) * (step / dist);
		}
		if (_sprite != null && to.x != pos.x) _sprite.flipX = to.x < pos.x;
		transform.localPosition = new Vector3(pos.x, pos.y, transform.localPosition.z);
		if (_layer != null) _layer.Sort();

		if (_route.Count == 0) Arrive();
	}

	protected virtual void Arrive() {
		_state = eSTATE.STAY;
		Play("stay");

		if (_trigger) {
			_trigger = false;
			Module invoker = _invoker;
			_invoker = null;
			if (invoker != null) invoker.FinishedTriggerRoute(_queue_index);
		} else if (_area != null) {
			Area area = _area;
			_area = null;
			area.Arrived(this);
		}
	}
}
