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
		Area found = null;
		Layer layer = o.layer[o.d.Focus(ch._type)];
		for (int i = 0; i < layer.house.Length; i++) {
			if (layer.house[i].Holds(ch.transform.position)) return layer.house[i];
			if (found == null) found = layer.house[i];
		}
		for (int i = 0; i < o.layer.Length && found == null; i++) {
			if (o.layer[i].house.Length > 0) found = o.layer[i].house[0];
		}
		return found;
	}

	bool Holds(Vector2 pos) {
		if (_collider == null) return false;
		Vector3 s = transform.lossyScale;
		Vector2 c = new Vector2(transform.position.x + _collider.offset.x * s.x, transform.position.y + _collider.offset.y * s.y);
		return Mathf.Abs(pos.x - c.x) <= _collider.size.x * Mathf.Abs(s.x) / 2f && Mathf.Abs(pos.y - c.y) <= _collider.size.y * Mathf.Abs(s.y) / 2f;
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
