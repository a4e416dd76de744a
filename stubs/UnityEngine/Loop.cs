// Stand-in of the Unity engine for running the game's scripts without Unity: the frame loop that the
// player and the tests drive (not a Unity API), and the lifecycle messages sent by reflection.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;

namespace UnityEngine {
	public static class Loop {
		internal const float dt = 1f / 30f;
		internal static long ids;
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Component> comps = new List<Component>();
		internal static List<Camera> cameras = new List<Camera>();
		internal static List<Object> doomed = new List<Object>();
		internal static List<Coroutine> routines = new List<Coroutine>();
		static List<Action> later = new List<Action>();
		static Dictionary<(long, long), (BoxCollider2D, BoxCollider2D)> contacts = new Dictionary<(long, long), (BoxCollider2D, BoxCollider2D)>();
		internal static double time;
		internal static int frame;

		/// <summary>True once Application.Quit() or Loop.Quit() ran.</summary>
		public static bool quitting { get; private set; }

		/// <summary>Drops the whole scene and all engine state.</summary>
		public static void Reset(string dataPath, RuntimePlatform platform = RuntimePlatform.LinuxPlayer, int width = 1920, int height = 1080) {
			foreach (GameObject g in objects) {
				g.destroyed = true;
				foreach (Component c in g.comps) c.destroyed = true;
			}
			objects.Clear(); comps.Clear(); cameras.Clear(); doomed.Clear(); routines.Clear(); later.Clear(); contacts.Clear();
			time = 0;
			frame = 0;
			quitting = false;
			Input.Set(Input.mousePosition, false, false, false, null);
			PlayerPrefs.prefs = null;
			Resources.cache.Clear();
			Random.Seed();
			Application.persistentDataPath = System.IO.Path.GetFullPath(dataPath);
			Application.platform = platform;
			Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
			Screen.width = width;
			Screen.height = height;
			Screen.fullScreen = false;
			Screen.sleepTimeout = SleepTimeout.SystemSetting;
			AudioListener.volume = 1f;
		}

		/// <summary>One frame: input, Start/Update, coroutines, FixedUpdate, triggers, animation, destruction.</summary>
		public static void Frame() {
			frame++;
			time += dt;
			List<Action> now = later;
			later = new List<Action>();
			foreach (Action a in now) {
				try { a(); } catch (Exception e) { Error(e.ToString()); }
			}
			Component[] snap = comps.ToArray();
			foreach (Component c in snap) {
				if (c is MonoBehaviour b && !b.started && b.awoken && b.Live) {
					b.started = true;
					if (Message(b, "Start", null) is System.Collections.IEnumerator e) b.StartCoroutine(e);
				}
			}
			foreach (Component c in snap) if (c is MonoBehaviour b && b.started && b.Live) Message(b, "Update", null);
			foreach (Coroutine r in routines.ToArray()) {
				if (r.done) continue;
				if (r.owner.destroyed || !r.owner.gameObject.activeInHierarchy) r.done = true;
				else if (r.Ready) r.Step();
			}
			routines.RemoveAll(r => r.done);
			foreach (Component c in comps.ToArray()) if (c is MonoBehaviour b && b.started && b.Live) Message(b, "FixedUpdate", null);
			Triggers();
			foreach (Component c in comps.ToArray()) {
				if (c is Animation a && a.Live) a.Advance(dt);
				else if (c is Animator animator && animator.Live) animator.Advance(dt);
				else if (c is AudioSource s && s.Live) s.Advance(dt);
			}
			if (doomed.Count == 0) return;
			while (doomed.Count > 0) {
				List<Object> d = doomed;
				doomed = new List<Object>();
				foreach (Object x in d) Kill(x);
			}
			objects.RemoveAll(g => g.destroyed);
			comps.RemoveAll(c => c.destroyed);
			cameras.RemoveAll(c => c.destroyed);
			routines.RemoveAll(r => r.owner.destroyed);
		}

		/// <summary>Frames for that many seconds (1/30 s each); stops once the game quits.</summary>
		public static void Run(float seconds) {
			int n = (int)Math.Ceiling(seconds / dt - 1e-3);
			for (int i = 0; i < n && !quitting; i++) Frame();
		}

		/// <summary>Pointer down at the drawn collider of the object at PATH, up on the next frame (two frames).</summary>
		public static void Tap(string path) {
			Press(path);
			Release();
		}
		/// <summary>Pointer down and held at the object's collider (one frame).</summary>
		public static void Press(string path) {
			Input.Set(Point(path), true, true, false, null);
			Frame();
			Input.Set(Input.mousePosition, false, true, false, null);
		}
		/// <summary>Pointer up (one frame).</summary>
		public static void Release() {
			Input.Set(Input.mousePosition, false, false, true, null);
			Frame();
			Input.Set(Input.mousePosition, false, false, false, null);
		}
		/// <summary>A key down and up in one frame.</summary>
		public static void Key(KeyCode key) {
			Input.Set(Input.mousePosition, false, Input.held, false, key);
			Frame();
			Input.Set(Input.mousePosition, false, Input.held, false, null);
		}
		/// <summary>A public member of a component of the object at PATH, set as the Inspector does:
		/// "Type.member=value" as in a definition.</summary>
		public static void Set(string path, string assignment) {
			GameObject g = GameObject.Find("/" + path.Trim('/'));
			if (g == null) throw new InvalidOperationException("no active object " + path);
			Resources.Set(g, g, assignment);
		}
		/// <summary>Runs the action at the start of the next frame.</summary>
		public static void Later(Action a) { later.Add(a); }

		public static void Pause(bool paused) {
			foreach (Component c in comps.ToArray())
				if (c is MonoBehaviour b && c.go.activeInHierarchy) Message(b, "OnApplicationPause", paused);
		}
		public static void Quit() {
			if (quitting) return;
			quitting = true;
			foreach (Component c in comps.ToArray())
				if (c is MonoBehaviour b && c.go.activeInHierarchy) Message(b, "OnApplicationQuit", null);
			PlayerPrefs.Save();
		}

		/// <summary>The screen in words: each active object that a camera draws, by path, with its
		/// text and its playing clip or state.</summary>
		public static string Show() {
			int mask = 0;
			foreach (Camera c in cameras) if (c.Live) mask |= c.cullingMask;
			var sb = new StringBuilder();
			foreach (GameObject g in objects.ToArray()) if (g.transform._parent == null) Show(g, mask, sb);
			return sb.ToString();
		}
		static void Show(GameObject g, int mask, StringBuilder sb) {
			if (!g.activeInHierarchy) return;
			Renderer r = g.GetComponent<Renderer>();
			TextMesh t = g.GetComponent<TextMesh>();
			BoxCollider2D b = g.GetComponent<BoxCollider2D>();
			Animation a = g.GetComponent<Animation>();
			AnimationState shown = a != null && a.Live ? a.shown : null;
			Animator animator = g.GetComponent<Animator>();
			string state = animator != null && animator.Live && animator.state != null ? animator.state.name : null;
			if ((mask & (1 << g.layer)) != 0 && ((r != null && r.enabled) || t != null || (b != null && b.enabled) || shown != null || state != null)) {
				sb.Append(PathOf(g.transform));
				if (t != null) sb.Append("  \"" + (t.text ?? "").Replace("\n", "\\n") + "\"");
				if (r is SpriteRenderer s && s.color.a == 0) sb.Append("  (clear)");
				// [clip pose] / <state pose>: its pose, 0 start .. 1 end, and whether it moves (playing, reversing)
				if (shown != null) sb.Append("  [" + shown.name + " " + Pose(a.pose, shown.playing ? shown.speed : 0) + "]");
				if (state != null) sb.Append("  <" + state + " " + Pose(animator.ntime, animator.speed) + ">");
				sb.Append('\n');
			}
			foreach (Transform k in g.transform.kids.ToArray()) Show(k.gameObject, mask, sb);
		}
		static string Pose(float t, float speed) {
			float c = Mathf.Clamp01(t);
			return c.ToString("0.###", System.Globalization.CultureInfo.InvariantCulture) + (speed > 0 && t < 1 ? " playing" : speed < 0 && t > 0 ? " reversing" : "");
		}
		static string PathOf(Transform t) { return t._parent == null ? t.name : PathOf(t._parent) + "/" + t.name; }

		static Vector3 Point(string path) {
			GameObject g = GameObject.Find("/" + path.Trim('/'));
			if (g == null) throw new InvalidOperationException("no active object " + path);
			BoxCollider2D b = g.GetComponent<BoxCollider2D>();
			if (b == null) throw new InvalidOperationException("no collider on " + path);
			int bit = 1 << g.layer;
			Camera main = Camera.main;
			Camera cam = cameras.Find(c => c.Live && c.cullingMask == bit);
			if (cam == null && main != null && (main.cullingMask & bit) != 0) cam = main;
			if (cam == null) cam = cameras.Find(c => c.Live && (c.cullingMask & bit) != 0) ?? main;
			if (cam == null) throw new InvalidOperationException("no camera draws " + path);
			return cam.WorldToScreenPoint(b.Center);
		}

		static void Triggers() {
			List<BoxCollider2D> all = comps.OfType<BoxCollider2D>().Where(c => c.isTrigger && c.Live).ToList();
			var now = new Dictionary<(long, long), (BoxCollider2D, BoxCollider2D)>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
					if (all[i].Overlaps(all[j])) now[(all[i].id, all[j].id)] = (all[i], all[j]);
			foreach (var p in now.Values) {
				Send(p.Item1, "OnTriggerStay2D", p.Item2);
				Send(p.Item2, "OnTriggerStay2D", p.Item1);
			}
			foreach (var pair in contacts) {
				if (now.ContainsKey(pair.Key)) continue;
				Send(pair.Value.Item1, "OnTriggerExit2D", pair.Value.Item2);
				Send(pair.Value.Item2, "OnTriggerExit2D", pair.Value.Item1);
			}
			contacts = now;
		}
		static void Send(Collider2D self, string message, Collider2D other) {
			if (self.destroyed) return;
			foreach (Component c in self.go.comps.ToArray()) if (c is MonoBehaviour b) Message(b, message, other);
		}

		static void Kill(Object x) {
			if (x is GameObject g) {
				if (g.transform._parent != null) g.transform._parent.kids.Remove(g.transform);
				g.transform._parent = null;
				Mark(g);
			} else if (x is Component c) {
				c.destroyed = true;
				c.go.comps.Remove(c);
			} else x.destroyed = true;
		}
		static void Mark(GameObject g) {
			g.destroyed = true;
			foreach (Component c in g.comps) c.destroyed = true;
			foreach (Transform k in g.transform.kids) Mark(k.gameObject);
		}

		internal static void Register(Component c) {
			comps.Add(c);
			if (c is Camera camera) cameras.Add(camera);
		}

		internal static void Awake(Component c) {
			if (c.awoken) return;
			c.awoken = true;
			if (c is MonoBehaviour b) Message(b, "Awake", null);
		}
		/// <summary>Awake of every component not yet awake on the active objects of the tree.</summary>
		internal static void Wake(GameObject g) {
			if (!g.activeInHierarchy) return;
			foreach (Component c in g.comps.ToArray()) {
				if (!g.activeInHierarchy) return;
				Awake(c);
			}
			foreach (Transform k in g.transform.kids.ToArray()) Wake(k.gameObject);
		}

		/// <summary>The message to the behaviour when its class has the method; its result, else null.</summary>
		static object Message(MonoBehaviour b, string name, object arg) {
			MethodInfo m = Method(b.GetType(), name);
			return m == null ? null : Call(b, m, arg);
		}
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		/// <summary>A public or private instance method of the class or its bases (game code only), taking at most one argument.</summary>
		internal static MethodInfo Method(Type type, string name) {
			if (!methods.TryGetValue((type, name), out MethodInfo m)) methods[(type, name)] = m = Find(type, name);
			return m;
		}
		static MethodInfo Find(Type t, string name) {
			for (; t != null && t.Assembly != typeof(Loop).Assembly; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethod) return m;
			return null;
		}
		/// <summary>Like Unity, an exception in a message is logged and the frame goes on.</summary>
		internal static object Call(Component c, MethodInfo m, object arg) {
			try {
				return m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { arg });
			} catch (TargetInvocationException e) {
				Error(e.InnerException.ToString());
			} catch (ArgumentException e) {
				Error(m.Name + ": " + e.Message);
			}
			return null;
		}
		internal static void Error(string message) { Console.Error.WriteLine(message); }
	}
}
