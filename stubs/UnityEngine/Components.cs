// Stand-in of the Unity engine for running the game's scripts without Unity: the engine's components
// (renderers, text, camera, light, audio, animation, 2D colliders) and assets. Data holders; nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public class Renderer : Component {
		public bool enabled { get; set; } = true;
		public int sortingOrder { get; set; }
		public Material sharedMaterial { get; set; }
	}

	public sealed class SpriteRenderer : Renderer {
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;
		public bool flipX { get; set; }
		public bool flipY { get; set; }
	}

	public sealed class TextMesh : Component {
		public string text { get; set; } = "";
		public Color color { get; set; } = Color.white;
		public float characterSize { get; set; } = 1f;
	}

	/// <summary>Orthographic: world = position + (screen - (w/2, h/2)) * (2 * orthographicSize / h).</summary>
	public sealed class Camera : Behaviour {
		public float orthographicSize { get; set; } = 5f;
		public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
		public int cullingMask { get; set; } = -1;
		public Color backgroundColor { get; set; } = new Color(0.19f, 0.3f, 0.47f, 0f);

		/// <summary>The enabled camera tagged MainCamera, first by creation.</summary>
		public static Camera main { get { return Loop.cameras.Find(c => c.Live && c.tag == "MainCamera"); } }

		float Unit { get { return 2f * orthographicSize / Screen.height; } }
		public Vector3 ScreenToWorldPoint(Vector3 position) {
			Vector3 o = transform.position;
			return new Vector3(o.x + (position.x - Screen.width / 2f) * Unit, o.y + (position.y - Screen.height / 2f) * Unit, o.z + position.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 position) {
			Vector3 o = transform.position;
			return new Vector3((position.x - o.x) / Unit + Screen.width / 2f, (position.y - o.y) / Unit + Screen.height / 2f, position.z - o.z);
		}
	}

	public sealed class Light : Behaviour {
		public float range { get; set; } = 10f;
		public float spotAngle { get; set; } = 30f;
		public float intensity { get; set; } = 1f;
	}

	public sealed class AudioListener : Behaviour {
		public static float volume { get; set; } = 1f;
	}

	public sealed class AudioReverbZone : Behaviour { }

	/// <summary>Plays for the clip's length.</summary>
	public sealed class AudioSource : Behaviour {
		bool playing, paused;
		float at;
		public AudioClip clip { get; set; }
		float _volume = 1f;
		public float volume { get { return _volume; } set { _volume = Mathf.Clamp01(value); } }
		public bool isPlaying { get { return playing && !paused; } }
		public void Play() { playing = clip != null; paused = false; at = 0; }
		public void Stop() { playing = paused = false; at = 0; }
		public void Pause() { paused = true; }
		/// <summary>
		/// Does nothing in this stub: no clip plays and isPlaying is unaffected, whereas Unity
		/// plays the clip once over whatever the source is already playing.
		/// </summary>
		public void PlayOneShot(AudioClip clip) { }
		internal void Advance(float dt) {
			if (!isPlaying) return;
			at += dt;
			if (at >= clip.length) Stop();
		}
	}

	[Serializable]
	public sealed class AnimationState {
		internal bool playing;
		public string name { get; internal set; }
		public AnimationClip clip { get; internal set; }
		public float time { get; set; }
		public float speed { get; set; } = 1f;
		public float length { get { return clip.length; } }
		public float normalizedTime {
			get { return length > 0 ? time / length : 0; }
			set { time = value * length; }
		}
	}

	/// <summary>Legacy animation: states by clip name; a state advances by deltaTime * speed and
	/// stops (rewound to 0) past its end, or below 0 when reversed.</summary>
	public sealed class Animation : Behaviour, IEnumerable {
		internal List<AnimationState> states = new List<AnimationState>();
		// the state last played and where its pose was sampled (normalized, 0..1): a stopped state keeps it
		internal AnimationState shown;
		internal float pose;
		public IEnumerator GetEnumerator() { return states.ToArray().GetEnumerator(); }
		public AnimationClip clip { get; set; }
		public AnimationState this[string name] { get { return states.Find(s => s.name == name); } }
		public bool isPlaying { get { return states.Exists(s => s.playing); } }
		public bool Play() { return clip != null && Play(clip.name); }
		public bool Play(string animation) {
			AnimationState s = this[animation];
			if (s == null) {
				Loop.Error("The animation state " + animation + " could not be played because it couldn't be found!");
				return false;
			}
			foreach (AnimationState o in states) o.playing = false;
			s.playing = true;
			shown = s;
			pose = Mathf.Clamp01(s.normalizedTime);
			return true;
		}
		public void Stop() { foreach (AnimationState s in states) Stop(s); }
		public void Stop(string name) { AnimationState s = this[name]; if (s != null) Stop(s); }
		static void Stop(AnimationState s) { s.playing = false; s.time = 0; }
		internal void AddState(AnimationClip c) {
			states.Add(new AnimationState { name = c.name, clip = c });
			if (clip == null) clip = c;
		}
		internal void Advance(float dt) {
			foreach (AnimationState s in states) {
				if (!s.playing) continue;
				s.time += dt * s.speed;
				shown = s;
				pose = Mathf.Clamp01(s.normalizedTime);
				if (s.speed >= 0 ? s.time >= s.length - 1e-4f : s.time <= 1e-4f) {
					Stop(s);
					// the clip's animation event, at its end when playing forward
					if (s.speed > 0 && s.clip.functionName != null) go.SendMessage(s.clip.functionName);
				}
			}
		}
	}

	public struct AnimatorStateInfo {
		internal string name;
		public float normalizedTime { get; internal set; }
		public bool IsName(string name) { return this.name == name; }
	}

	/// <summary>States are the controller's clips (from the definition); the first one plays at start.
	/// normalizedTime advances by deltaTime * speed / length and is not clamped.</summary>
	public class Animator : Behaviour {
		RuntimeAnimatorController controller;
		internal AnimationClip state;
		internal float ntime;
		public float speed { get; set; } = 1f;
		public RuntimeAnimatorController runtimeAnimatorController {
			get { return controller; }
			set {
				controller = value;
				state = value != null && value.animationClips.Length > 0 ? value.animationClips[0] : null;
				ntime = 0;
			}
		}
		/// <summary>
		/// The layer argument is ignored here, while Unity's Animator looks the state up on that
		/// layer.
		/// </summary>
		public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity) {
			AnimationClip c = controller == null ? null : Array.Find(controller.animationClips, x => x.name == stateName);
			if (c == null) { Loop.Error("Animator.GotoState: State could not be found: " + stateName); return; }
			if (!float.IsNegativeInfinity(normalizedTime)) ntime = normalizedTime;
			else if (c != state) ntime = 0;
			state = c;
		}
		/// <summary>
		/// layerIndex is ignored; the single state comes back for any index, where Unity reports
		/// the state of the given layer.
		/// </summary>
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) {
			return new AnimatorStateInfo { name = state?.name, normalizedTime = ntime };
		}
		internal void Advance(float dt) {
			if (state != null && state.length > 0) ntime += dt * speed / state.length;
		}
	}

	public class Collider2D : Behaviour {
		public bool isTrigger { get; set; }
		public Vector2 offset { get; set; }
	}

	/// <summary>An axis-aligned box: size and offset scaled by lossyScale, at the transform's world position.</summary>
	public sealed class BoxCollider2D : Collider2D {
		public Vector2 size { get; set; } = Vector2.one;
		internal Vector2 Center { get { Bounds(out Vector2 c, out Vector2 h); return c; } }
		void Bounds(out Vector2 c, out Vector2 h) {
			transform.World(out Vector3 p, out Vector3 s);
			c = new Vector2(p.x + offset.x * s.x, p.y + offset.y * s.y);
			h = new Vector2(Math.Abs(size.x * s.x) / 2, Math.Abs(size.y * s.y) / 2);
		}
		internal bool Contains(Vector2 p) {
			Bounds(out Vector2 c, out Vector2 h);
			return Math.Abs(p.x - c.x) <= h.x && Math.Abs(p.y - c.y) <= h.y;
		}
		public bool OverlapPoint(Vector2 point) { return Contains(point); }
		internal bool Overlaps(BoxCollider2D o) {
			Bounds(out Vector2 c, out Vector2 h);
			o.Bounds(out Vector2 oc, out Vector2 oh);
			return Math.Abs(c.x - oc.x) < h.x + oh.x && Math.Abs(c.y - oc.y) < h.y + oh.y;
		}
	}

	public static class Physics2D {
		public const int DefaultRaycastLayers = -5;
		/// <summary>The collider holding the point whose layer is in the mask; of several, the one whose
		/// Renderer has the highest sortingOrder, then the newest.</summary>
		public static Collider2D OverlapPoint(Vector2 point, int layerMask = DefaultRaycastLayers) {
			BoxCollider2D best = null;
			int order = 0;
			foreach (Component c in Loop.comps) {
				if (!(c is BoxCollider2D b) || (layerMask & (1 << b.go.layer)) == 0 || !b.Contains(point) || !b.Live) continue;
				Renderer r = b.GetComponent<Renderer>();
				int o = r != null ? r.sortingOrder : 0;
				if (best == null || o >= order) { best = b; order = o; }
			}
			return best;
		}
	}

	public sealed class Sprite : Object { }
	public class Material : Object { }
	public sealed class AudioClip : Object {
		public float length { get; internal set; } = 1f;
	}
	public sealed class AnimationClip : Object {
		public float length { get; internal set; } = 1f;
		internal string functionName;
	}
	public class RuntimeAnimatorController : Object {
		public AnimationClip[] animationClips { get; internal set; } = new AnimationClip[0];
	}
	public class TextAsset : Object {
		public string text { get; private set; }
		public TextAsset() : this("") { }
		public TextAsset(string text) { this.text = text; }
	}
}
