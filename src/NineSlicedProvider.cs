/*
 * An empty MonoBehaviour with no fields and no behaviour of its own.
 */
using UnityEngine;

public class NineSlicedProvider : MonoBehaviour {
}
