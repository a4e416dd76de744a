using UnityEngine;

/// <summary>
/// The CURSOR character: when the map changes its target, the camera follows the cursor from the
/// old target to the new one. It belongs to no layer.
/// </summary>
public class Cursor : Character {
	Character _goto;

	public override void Clear() {
		_goto = null;
		_route.Clear();
		_state = eSTATE.STAY;
	}

	public bool IsGotoTarget() {
		return _goto != null;
	}

	public void GotoTarget(Character from, Character to) {
		transform.position = from.transform.position;
		_goto = to;
	}

	protected override void Update() {
		if (_goto == null) return;

		Vector2 pos = transform.position;
		Vector2 to = _goto.transform.position;
		pos = pos + (to - pos) * Mathf.Min(1f, 0.2f * Time.deltaTime * 30f);
		bool arrived = Vector2.Distance(pos, to) < 0.5f;
		if (arrived) pos = to;
		transform.position = new Vector3(pos.x, pos.y, transform.position.z);

		if (arrived) {
			Character ch = _goto;
			_goto = null;
			o.map.FinishedGotoTarget(ch);
		}
	}
}
