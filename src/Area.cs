using UnityEngine;

/// <summary>
/// A walkable area, a spot (on the ITEM layer) or a house of its Layer (house, with steam). The
/// character that walks into it takes its spot, and its event runs on arrival.
/// </summary>
public class Area : Module {
	public enum eSPOT {
		NONE,
		SEA,
		LAKE,
		CAVE,
		WELL,
		BASEMENT,
		STATUE,
	}

	public eSPOT spot = eSPOT.NONE;
	public Data.eEVENT event_id = Data.eEVENT.NONE;
	public bool house;

	Animation _steam;
	SpriteRenderer _sprite;
	BoxCollider2D _collider;

	void Awake() {
		_steam = GetComponent<Animation>();
		_sprite = GetComponent<SpriteRenderer>();
		_collider = GetComponent<BoxCollider2D>();

		// A house adds itself to its layer's house list.
		Layer layer = (transform.parent != null) ? transform.parent.GetComponent<Layer>() : null;
		if (house && layer != null && System.Array.IndexOf(layer.house, this) < 0) {
			Area[] list = new Area[layer.house.Length + 1];
			layer.house.CopyTo(list, 0);
			list[list.Length - 1] = this;
			layer.house = list;
		}
	}

	public static void InitAreaBuilding() {
		for (int i = 0; i < o.layer.Length; i++) {
			for (int j = 0; j < o.layer[i].house.Length; j++) {
				o.layer[i].house[j].Clear();
			}
		}
	}

	/// <summary>
	/// The house of the character's layer that holds it (the first house of the layer, else of any
	/// layer, when none does).
	/// </summary>
	public static Area Indoor(Character ch) {
		Layer layer = o.layer[o.d.Focus(ch._type)];
		foreach (Area house in layer.house) {
			if (house._collider != null && house._collider.OverlapPoint(ch.transform.position)) return house;
		}
		if (layer.house.Length > 0) return layer.house[0];
		foreach (Layer l in o.layer) {
			if (l.house.Length > 0) return l.house[0];
		}
		return null;
	}

	public void Clear() {
		if (_sprite != null) _sprite.color = Color.white;
		PlaySteam();
	}

	public void PauseSteam() {
		if (_steam != null && _steam["steam"] != null) _steam["steam"].speed = 0f;
	}

	public void PlaySteam() {
		if (_steam != null && _steam["steam"] != null) {
			_steam["steam"].speed = 1f;
			if (!_steam.isPlaying) _steam.Play("steam");
		}
	}

	public void BuildingAreaColorBlack() {
		if (_sprite != null) _sprite.color = Color.black;
	}

	/// <summary>
	/// The character walked into this area.
	/// </summary>
	public void Arrived(Character ch) {
		Hero hero = ch as Hero;
		if (hero != null) hero._spot = spot;
		if (event_id != Data.eEVENT.NONE) o.events.OccurEvent(event_id, null, ch._type);
	}
}
