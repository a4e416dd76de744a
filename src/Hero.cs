using UnityEngine;

/// <summary>
/// The hero: walks and runs (double tap) where the player taps, fishes, and plays the bad end.
/// </summary>
public class Hero : Character {
	// How the hero moves: a double tap runs until an event clears it.
	public class AD {
		public bool double_tap;
	}
	public AD _ad = new AD();
	// True while the hero walks a route the player tapped.
	public bool _touched_route;
	// The spot the hero last walked into.
	public Area.eSPOT _spot = Area.eSPOT.NONE;

	static readonly Color BAD_END_FOG_1 = new Color(0.6f, 0.1f, 0f, 0.5f);
	static readonly Color BAD_END_FOG_2 = new Color(0f, 0f, 0f, 0.8f);

	public override void Clear() {
		base.Clear();
		_touched_route = false;
		_ad.double_tap = false;
		_spot = Area.eSPOT.NONE;
		if (_sprite != null) _sprite.color = Color.white;
	}

	public bool IsTalking() {
		return _talking;
	}

	public override bool MoveArea(Area area, Vector2 pos, bool touch_up, bool dclicked) {
		if (!base.MoveArea(area, pos, touch_up, dclicked)) return false;
		_ad.double_tap = dclicked;
		_touched_route = true;
		_spot = Area.eSPOT.NONE;
		return true;
	}

	protected override float Speed() {
		return (_ad.double_tap && !_trigger) ? RUN_SPEED : WALK_SPEED;
	}

	protected override void Arrive() {
		_touched_route = false;
		base.Arrive();
	}

	public void StartFishing() {
		_route.Clear();
		_state = eSTATE.FISHING;
		Play("fishing");
	}

	/// <summary>
	/// A tap while fishing pulls the line: fish fat first, then a small fish, else nothing.
	/// </summary>
	public void TouchFishing(Area area, Vector2 pos) {
		_state = eSTATE.STAY;
		Play("stay");

		Data.eEVENT ev = Data.eEVENT.FISHING_FAILED;
		if (o.d.Item(Data.eITEM.FISH_FAT) == 0) ev = Data.eEVENT.FISHING_FISH_FAT;
		else if (o.d.Item(Data.eITEM.FISH_MINI) == 0) ev = Data.eEVENT.FISHING_FISH_MINI;
		o.events.OccurEvent(ev, null, _type);
	}

	// Animation event of the burning effect.
	public void Scorch() {
		_sprite.color = new Color(0.2f, 0.2f, 0.2f, 1f);
	}

	//====================
	// Bad end (FuncData targets)
	//====================
	public static void BadEndPre(int a) {
		Hero h = o.GetHero();
		h._route.Clear();
		h._ad.double_tap = false;
		h._state = eSTATE.STAY;
		h.Play("stay");
	}

	public static void BadEndStart(int a) {
		Hero h = o.GetHero();
		h.Play("bad_end");
		// The burning effect plays on the hero and scorches it (SpecificPrefab.HeroScorch) at its end.
		GameObject prefab = (GameObject)Resources.Load("prefabs/event/scorch");
		Instantiate(prefab, h.transform, false).GetComponent<SpecificPrefab>().Set(null);
	}

	public static void BadEndFogChg1(int a) {
		SetFog(BAD_END_FOG_1);
	}

	public static void BadEndRun(int a) {
		Hero h = o.GetHero();
		h._ad.double_tap = true;
		h._state = eSTATE.WALK;
		h.Play("walk");
	}

	public static void BadEndFogChg2(int a) {
		SetFog(BAD_END_FOG_2);
	}

	public static void BadEndUndoOIL(int a) {
		o.GetHero()._sprite.color = Color.white;
	}

	public static void BadEndFinish(int a) {
		BadEndPre(a);
	}

	public static void BadEndPost(int a) {
		o.map.SetFog(o.d.Focus(o.map.Target()._type));
	}

	static void SetFog(Color color) {
		for (int i = 0; i < o.fog.Length; i++) {
			if (o.fog[i] != null) o.fog[i].color = color;
		}
	}
}
