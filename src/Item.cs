using UnityEngine;

/// <summary>
/// An object of the world that the hero picks up or uses (o.item_area by item, o.item_sub_area by
/// item_sub, o.item_rope_area by item_rope). A tap runs its event; the Event runner shows, hides
/// and animates it (clips "anim_0", "anim_1", ...).
/// </summary>
public class Item : Module {
	public enum eUSE_ITEM_RESULT {
		ZOOM,
		OCCUR_EVENT,
		CREATE_FISH_OIL,
		NEED_TRANSLATION,
		NOT_HERO,
		NOT_HERE,
	}

	public Data.eITEM item = Data.eITEM.NONE;
	public Data.eITEM_SUB item_sub = Data.eITEM_SUB.NONE;
	public Data.eITEM_ROPE item_rope = Data.eITEM_ROPE.NONE;
	// The event a tap runs (NONE: the ITEM pickup for an item, nothing otherwise).
	public Data.eEVENT event_id = Data.eEVENT.NONE;
	// Not in the world until an event makes it appear.
	public bool hide;

	// Item use in the box: the item, where the hero stands, the event.
	static readonly Data.eITEM[] tUSE_ITEM = {
		Data.eITEM.AX, Data.eITEM.AX, Data.eITEM.BASEMENT_KEY, Data.eITEM.BABY_ORNAMENT, Data.eITEM.FLINT, Data.eITEM.RING,
	};
	static readonly Area.eSPOT[] tUSE_SPOT = {
		Area.eSPOT.LAKE, Area.eSPOT.CAVE, Area.eSPOT.BASEMENT, Area.eSPOT.STATUE, Area.eSPOT.WELL, Area.eSPOT.LAKE,
	};
	static readonly Data.eEVENT[] tUSE_EVENT = {
		Data.eEVENT.PUT_LAKE_AX, Data.eEVENT.PUT_CAVE_AX, Data.eEVENT.OPEN_BASEMENT, Data.eEVENT.BABY_TO_MOTHER, Data.eEVENT.DROP_FLINT, Data.eEVENT.DROP_RING,
	};

	Animation _anim;
	Module _receiver;
	int _queue_index = -1;

	void Awake() {
		_anim = GetComponent<Animation>();
	}

	/// <summary>
	/// In the world or not, as Data holds it: an item until it is taken, a rope while its slot is
	/// free, a sub object as its definition says.
	/// </summary>
	public void Clear() {
		_receiver = null;
		bool active = !hide;
		if (item_sub == Data.eITEM_SUB.NONE && item_rope != Data.eITEM_ROPE.NONE) {
			active = o.d.Rope(item_rope) == 0;
		} else if (item_sub == Data.eITEM_SUB.NONE && item != Data.eITEM.NONE) {
			active = !hide && o.d.Item(item) == 0 && (event_id == Data.eEVENT.NONE || event_id == Data.eEVENT.ITEM || o.d.Event(event_id) == 0);
		}
		gameObject.SetActive(active);
	}

	public void Touched() {
		if (o.map.Target()._type != Character.eTYPE.HERO) return;

		Data.eEVENT ev = event_id;
		if (ev == Data.eEVENT.NONE && item != Data.eITEM.NONE && item_sub == Data.eITEM_SUB.NONE) ev = Data.eEVENT.ITEM;
		if (ev == Data.eEVENT.NONE) return;

		if (o.events.OccurEvent(ev, null, Character.eTYPE.HERO, -1, item, item_sub) && ev == Data.eEVENT.ITEM) {
			gameObject.SetActive(false);
		}
	}

	public static eUSE_ITEM_RESULT UseItem(Data.eITEM use) {
		if (use == Data.eITEM.DIARY || use == Data.eITEM.LETTER) return eUSE_ITEM_RESULT.ZOOM;
		if (use == Data.eITEM.DEMON_SUMMON_DOC) {
			return (o.d.Event(Data.eEVENT.TRANSLATION_DOC) == 1) ? eUSE_ITEM_RESULT.ZOOM : eUSE_ITEM_RESULT.NEED_TRANSLATION;
		}
		if (use == Data.eITEM.FISH_FAT && o.d.Item(Data.eITEM.FISH_OIL) == 0) {
			o.d.SetItem(1, Data.eITEM.FISH_OIL);
			o.d.SetItem(o.d.Item(Data.eITEM.FISH_FAT) - 1, Data.eITEM.FISH_FAT);
			return eUSE_ITEM_RESULT.CREATE_FISH_OIL;
		}

		Hero hero = o.GetHero();
		if (o.map.Target() != hero) return eUSE_ITEM_RESULT.NOT_HERO;
		if (hero._state != Character.eSTATE.STAY) return eUSE_ITEM_RESULT.NOT_HERE;

		if (use == Data.eITEM.ROD && (hero._spot == Area.eSPOT.SEA || hero._spot == Area.eSPOT.LAKE)) {
			hero.StartFishing();
			return eUSE_ITEM_RESULT.OCCUR_EVENT;
		}
		for (int i = 0; i < tUSE_ITEM.Length; i++) {
			if (tUSE_ITEM[i] == use && tUSE_SPOT[i] == hero._spot) {
				if (o.events.OccurEvent(tUSE_EVENT[i], null, Character.eTYPE.HERO, -1, use)) return eUSE_ITEM_RESULT.OCCUR_EVENT;
			}
		}
		return eUSE_ITEM_RESULT.NOT_HERE;
	}

	/// <summary>
	/// The last page of a readable item was read.
	/// </summary>
	public static void FinishRead(Data.eITEM read) {
		if (read == Data.eITEM.DIARY) o.events.OccurEvent(Data.eEVENT.READ_DIARY);
		else if (read == Data.eITEM.LETTER) o.events.OccurEvent(Data.eEVENT.READ_LETTER);
		else if (read == Data.eITEM.DEMON_SUMMON_DOC) o.events.OccurEvent(Data.eEVENT.SECRET_OF_WITCH);
	}

	//====================
	// Event steps
	//====================
	// APPEAR_ITEM: in the world again; a state of 0 or more plays that clip.
	public void Appear(bool effect, int state = -1) {
		gameObject.SetActive(true);
		if (state >= 0) PlayAnimation(state, null, -1);
	}

	// REMOVE_ITEM
	public void Remove() {
		_receiver = null;
		gameObject.SetActive(false);
	}

	// ITEM_ANIMATION: plays clip index (below 0: the default clip); the receiver hears
	// FinishedAnimation(queue_index) when it ends, at once when there is nothing to play.
	public void PlayAnimation(int index, Module receiver, int queue_index) {
		string clip = "anim_" + index;
		bool play = _anim != null && gameObject.activeInHierarchy && (index < 0 || _anim[clip] != null);
		if (play) {
			if (index < 0) _anim.Play();
			else _anim.Play(clip);
		}
		if (receiver != null && !play) {
			receiver.FinishedAnimation(queue_index);
			return;
		}
		_receiver = receiver;
		_queue_index = queue_index;
	}

	void Update() {
		if (_receiver != null && !_anim.isPlaying) {
			Module receiver = _receiver;
			_receiver = null;
			receiver.FinishedAnimation(_queue_index);
		}
	}
}
