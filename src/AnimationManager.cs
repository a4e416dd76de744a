using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pauses and resumes the world's animations (everything under the layers' root) and scales them
/// by the time speed. Characters of TimeMng's arrow list keep running; items play their event
/// clips on their own.
/// </summary>
public class AnimationManager : Module {
	float _speed = 1f;

	List<Animation> World() {
		List<Animation> list = new List<Animation>();
		if (o.layer != null && o.layer[0] != null) Collect(o.layer[0].transform.parent, list);
		return list;
	}

	void Collect(Transform t, List<Animation> list) {
		if (t == null) return;
		Animation anim = t.GetComponent<Animation>();
		if (anim != null && t.GetComponent<Item>() == null) list.Add(anim);
		for (int i = 0; i < t.childCount; i++) Collect(t.GetChild(i), list);
	}

	public void Pause() {
		foreach (Animation anim in World()) {
			Character ch = anim.GetComponent<Character>();
			anim.enabled = (ch != null && TimeMng.IsArrow(ch._type));
		}
	}

	public void Resume() {
		foreach (Animation anim in World()) anim.enabled = true;
	}

	public void Clear() {
		Resume();
		ChangeTimeSpeed(1f);
	}

	public void ChangeTimeSpeed(float speed) {
		foreach (Animation anim in World()) {
			foreach (AnimationState state in anim) state.speed = state.speed / _speed * speed;
		}
		_speed = speed;
	}
}
