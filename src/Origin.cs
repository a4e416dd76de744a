using UnityEngine;

/// <summary>
/// Remembers the layer its object woke on, so that Layer can put the object back on it.
/// </summary>
public class Origin : MonoBehaviour {
	public int default_layer;

	void Awake() {
		default_layer = gameObject.layer;
	}
}
