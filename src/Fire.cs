using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The fires of the world: the objects "fire/fire_N" under the layers' root, each with its
/// flame Animation and crackle AudioSource (audio index N).
/// </summary>
public class Fire : Module {
	List<Animation> Fires() {
		List<Animation> list = new List<Animation>();
		if (o.layer != null && o.layer[0] != null) {
			Transform root = o.layer[0].transform.parent;
			for (Transform t; root != null && (t = root.FindChild("fire/fire_" + list.Count)) != null; ) {
				list.Add(t.GetComponent<Animation>());
			}
		}
		return list;
	}

	public void Clear() {
		ResumeAll();
		ResumeAudio(-1);
	}

	public void StopAll() {
		foreach (Animation fire in Fires()) {
			fire.Stop();
			fire.gameObject.SetActive(false);
		}
	}

	public void ResumeAll() {
		foreach (Animation fire in Fires()) {
			fire.gameObject.SetActive(true);
			fire.Play();
		}
	}

	// index below 0: every fire.
	public void StopAudio(int index) {
		List<Animation> list = Fires();
		for (int i = 0; i < list.Count; i++) {
			if (index < 0 || index == i) list[i].GetComponent<AudioSource>().Stop();
		}
	}

	public void ResumeAudio(int index) {
		List<Animation> list = Fires();
		for (int i = 0; i < list.Count; i++) {
			if (index < 0 || index == i) list[i].GetComponent<AudioSource>().Play();
		}
	}
}
