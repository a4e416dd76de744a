// Stand-in of the Unity engine for running the game's scripts without Unity:
// objects, game objects, components, transforms, behaviours and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
#pragma warning disable SYSLIB0050 // Unity's own serialization rules use [Serializable] and [NonSerialized]

namespace UnityEngine {
	public class Object {
		internal string _name = "";
		internal long id = ++Loop.ids;
		internal bool destroyed, dying;

		public virtual string name { get { return _name; } set { _name = value; } }

		static bool Dead(Object x) { return ReferenceEquals(x, null) || x.destroyed; }
		public static bool operator ==(Object a, Object b) {
			bool da = Dead(a), db = Dead(b);
			return da || db ? da && db : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object x) { return !Dead(x); }
		public override bool Equals(object other) { return other is Object x ? this == x : other == null && destroyed; }
		public override int GetHashCode() { return id.GetHashCode(); }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		/// <summary>Deferred to the end of the frame; a GameObject takes its children with it.</summary>
		public static void Destroy(Object obj) {
			// Destruction here sends no OnDestroy message to the object's behaviours, unlike
			// Unity, which sends one when the object goes.
			if (Dead(obj) || obj.dying) return;
			if ((obj as GameObject ?? (obj as Component)?.go)?.asset == true) { Loop.Error("Destroying assets is not permitted to avoid data loss."); return; }
			obj.dying = true;
			Loop.doomed.Add(obj);
		}

		public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object { return (T)Clone(original, parent, worldPositionStays); }
		public static Object Instantiate(Object original, Transform parent, bool worldPositionStays) { return Clone(original, parent, worldPositionStays); }

		static readonly object Skip = new object();

		static Object Clone(Object original, Transform parent, bool stays) {
			if (Dead(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject ?? (original as Component)?.gameObject;
			if (src == null) throw new ArgumentException("Instantiate: not a GameObject or component: " + original);
			var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject root = CloneTree(src, map);
			foreach (var pair in map)
				if (pair.Key is Component c && !(c is Transform)) CopyFields(c, pair.Value, typeof(Component), map, 0);
			Transform t = root.transform, st = src.transform;
			if (parent == null || stays) t.lp = st.position;
			if (parent != null) t.SetParent(parent, stays);
			Loop.Wake(root);
			return map[original];
		}

		static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map) {
			// Every copy keeps its source's name, the root included; Unity names the root of an
			// instantiated copy with "(Clone)" added.
			var go = new GameObject(src.name, false) { tag = src.tag, layer = src.layer, _active = src._active };
			map[src] = go;
			map[src.transform] = go.transform;
			go.transform.lp = src.transform.lp;
			go.transform.ls = src.transform.ls;
			foreach (Component c in src.comps) {
				if (c is Transform) continue;
				var n = (Component)Activator.CreateInstance(c.GetType(), true);
				go.Attach(n);
				map[c] = n;
			}
			foreach (Transform k in src.transform.kids) {
				Transform n = CloneTree(k.gameObject, map).transform;
				n._parent = go.transform;
				go.transform.kids.Add(n);
			}
			return go;
		}

		// Unity's serialization rules: public fields, not readonly or [NonSerialized];
		// the engine's own components copy all their state.
		static void CopyFields(object src, object dst, Type stop, Dictionary<Object, Object> map, int depth) {
			for (Type t = src.GetType(); t != null && t != stop && t != typeof(object); t = t.BaseType) {
				bool engine = t.Assembly == typeof(Object).Assembly;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					// Non-public fields of game classes are never copied, so a private field
					// marked [SerializeField], which Unity would copy, keeps the value the new
					// instance was built with.
					if (!engine && (f.IsInitOnly || f.IsNotSerialized || !f.IsPublic)) continue;
					object v = CopyValue(f.GetValue(src), map, depth);
					if (v != Skip) f.SetValue(dst, v);
				}
			}
		}

		static object CopyValue(object v, Dictionary<Object, Object> map, int depth) {
			// A null field stays null in the copy; Unity's serializer gives a null field of a
			// plain [Serializable] class a new instance.
			if (v == null) return null;
			if (v is Object o) return map.TryGetValue(o, out Object m) ? m : o;
			Type t = v.GetType();
			if (t.IsValueType || v is string) return v;
			if (depth > 7) return Skip;
			if (v is Array a) {
				if (a.Rank != 1) return Skip;
				Array b = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) {
					object e = CopyValue(a.GetValue(i), map, depth + 1);
					if (e == Skip) return Skip;
					b.SetValue(e, i);
				}
				return b;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) {
				var l = (IList)Activator.CreateInstance(t);
				foreach (object x in (IList)v) {
					object e = CopyValue(x, map, depth + 1);
					if (e == Skip) return Skip;
					l.Add(e);
				}
				return l;
			}
			if ((t.Attributes & TypeAttributes.Serializable) != 0 && !typeof(Delegate).IsAssignableFrom(t) && !(t.Namespace ?? "").StartsWith("System")) {
				object n = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) != null
					? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
				CopyFields(v, n, null, map, depth + 1);
				return n;
			}
			return Skip;
		}
	}

	public sealed class GameObject : Object {
		internal List<Component> comps = new List<Component>();
		internal bool asset, _active = true;
		public Transform transform { get; private set; }
		public string tag { get; set; } = "Untagged";
		public GameObject gameObject { get { return this; } }

		public GameObject(string name) : this(name, false) { }
		internal GameObject(string name, bool asset) {
			_name = name;
			this.asset = asset;
			if (!asset) Loop.objects.Add(this);
			transform = new Transform();
			Attach(transform);
		}

		internal void Attach(Component c) {
			c.go = this;
			comps.Add(c);
			if (!asset) Loop.Register(c);
		}

		public int layer { get; set; }
		public bool activeSelf { get { return _active; } }
		public bool activeInHierarchy {
			get { return !asset && !destroyed && _active && (transform._parent == null || transform._parent.gameObject.activeInHierarchy); }
		}
		/// <summary>
		/// No OnEnable or OnDisable is sent here, unlike Unity; an object that was inactive in the
		/// hierarchy only gets Awake for components not yet awake.
		/// </summary>
		public void SetActive(bool value) {
			bool was = activeInHierarchy;
			_active = value;
			if (!was) Loop.Wake(this);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type componentType) {
			var c = (Component)Activator.CreateInstance(componentType, true);
			Attach(c);
			// Only Awake follows here; Unity also sends OnEnable to a behaviour added to an active
			// object.
			if (activeInHierarchy) Loop.Awake(c);
			return c;
		}

		public T GetComponent<T>() {
			foreach (Component c in comps) if (c is T t) return t;
			return default(T);
		}
		public Component GetComponent(Type type) {
			foreach (Component c in comps) if (type.IsInstanceOfType(c)) return c;
			return null;
		}
		public T[] GetComponents<T>() {
			var r = new List<T>();
			foreach (Component c in comps) if (c is T t) r.Add(t);
			return r.ToArray();
		}
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) {
			var r = new List<T>();
			Collect(this, includeInactive, r);
			return r.ToArray();
		}
		static void Collect<T>(GameObject g, bool inactive, List<T> r) {
			if (!inactive && !g._active) return;
			foreach (Component c in g.comps) if (c is T t) r.Add(t);
			foreach (Transform k in g.transform.kids.ToArray()) Collect(k.gameObject, inactive, r);
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null); }
		/// <summary>To every MonoBehaviour of the object that has the method; inactive objects get nothing.</summary>
		public void SendMessage(string methodName, object value) {
			if (!activeInHierarchy) return;
			bool found = false;
			foreach (Component c in comps.ToArray()) {
				MethodInfo m = c is MonoBehaviour ? Loop.Method(c.GetType(), methodName) : null;
				if (m == null) continue;
				found = true;
				Loop.Call(c, m, value);
			}
			if (!found) Loop.Error("SendMessage " + methodName + " has no receiver!");
		}

		/// <summary>Active scene objects only, by name or slash path ("/a/b" from a root).</summary>
		public static GameObject Find(string name) {
			bool fromRoot = name.StartsWith("/");
			string[] parts = name.Trim('/').Split('/');
			foreach (GameObject g in Loop.objects) {
				if (g.destroyed || g.name != parts[parts.Length - 1] || !g.activeInHierarchy) continue;
				Transform t = g.transform;
				int i = parts.Length - 2;
				for (; i >= 0; i--) {
					t = t._parent;
					if (t == null || t.name != parts[i]) break;
				}
				if (i < 0 && (!fromRoot || t._parent == null)) return g;
			}
			return null;
		}
	}

	public class Component : Object {
		internal GameObject go;
		internal bool awoken, started;
		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public override string name { get { return go.name; } set { go.name = value; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }
		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public T[] GetComponents<T>() { return go.GetComponents<T>(); }
	}

	/// <summary>Position and scale only; no rotation.</summary>
	public class Transform : Component {
		internal Transform _parent;
		internal List<Transform> kids = new List<Transform>();
		internal Vector3 lp, ls = Vector3.one;

		public Vector3 localPosition { get { return lp; } set { lp = value; } }
		public Vector3 localScale { get { return ls; } set { ls = value; } }
		public Vector3 lossyScale { get { World(out Vector3 p, out Vector3 s); return s; } }
		public Vector3 position {
			get { World(out Vector3 p, out Vector3 s); return p; }
			set { lp = _parent == null ? value : _parent.InverseTransformPoint(value); }
		}
		internal void World(out Vector3 p, out Vector3 s) {
			if (_parent == null) { p = lp; s = ls; return; }
			_parent.World(out Vector3 pp, out Vector3 ps);
			p = pp + Vector3.Scale(ps, lp);
			s = Vector3.Scale(ps, ls);
		}
		public Vector3 TransformPoint(Vector3 position) { World(out Vector3 p, out Vector3 s); return p + Vector3.Scale(s, position); }
		public Vector3 InverseTransformPoint(Vector3 position) { World(out Vector3 p, out Vector3 s); return Div(position - p, s); }
		static Vector3 Div(Vector3 a, Vector3 b) {
			return new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);
		}

		public Transform parent { get { return _parent; } set { SetParent(value, true); } }
		public void SetParent(Transform p, bool worldPositionStays) {
			Vector3 wp = position, ws = lossyScale;
			if (_parent != null) _parent.kids.Remove(this);
			_parent = p;
			if (p != null) p.kids.Add(this);
			if (worldPositionStays) {
				lp = p == null ? wp : p.InverseTransformPoint(wp);
				ls = p == null ? ws : Div(ws, p.lossyScale);
			}
			Loop.Wake(gameObject);
		}

		public int childCount { get { return kids.Count; } }
		public Transform GetChild(int index) { return kids[index]; }

		/// <summary>Child by name or slash path, inactive ones included; null when missing.</summary>
		public Transform Find(string n) { return Find(n.Split('/'), 0); }
		public Transform FindChild(string n) { return Find(n); }
		Transform Find(string[] parts, int i) {
			foreach (Transform k in kids) {
				if (k.name != parts[i]) continue;
				Transform r = i == parts.Length - 1 ? k : k.Find(parts, i + 1);
				if (r != null) return r;
			}
			return null;
		}
	}

	public class Behaviour : Component {
		public bool enabled { get; set; } = true;
		internal bool Live { get { return enabled && !destroyed && go.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour {
		public Coroutine StartCoroutine(IEnumerator routine) {
			if (!go.activeInHierarchy) {
				Loop.Error("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			var c = new Coroutine { owner = this };
			c.stack.Push(routine);
			c.Step();
			if (!c.done) Loop.routines.Add(c);
			return c;
		}
		public Coroutine StartCoroutine(string methodName) {
			MethodInfo m = Loop.Method(GetType(), methodName);
			if (m == null) { Loop.Error("Coroutine '" + methodName + "' couldn't be started!"); return null; }
			var e = Loop.Call(this, m, null) as IEnumerator;
			if (e == null) return null;
			Coroutine c = StartCoroutine(e);
			if (c != null) c.method = methodName;
			return c;
		}
		public void StopCoroutine(Coroutine routine) { if (routine != null) routine.done = true; }
		public void StopCoroutine(string methodName) {
			foreach (Coroutine c in Loop.routines) if (c.owner == this && c.method == methodName) c.done = true;
		}
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction {
		internal MonoBehaviour owner;
		internal string method;
		internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal double until;
		internal Coroutine wait;
		internal int stepped;
		internal bool done;

		internal bool Ready { get { return stepped < Loop.frame && (wait != null ? wait.done : Loop.time >= until - 1e-4); } }

		internal void Step() {
			stepped = Loop.frame;
			wait = null;
			until = Loop.time;
			while (stack.Count > 0) {
				IEnumerator e = stack.Peek();
				bool more;
				try { more = e.MoveNext(); } catch (Exception x) { Loop.Error(x.ToString()); done = true; return; }
				if (!more) { stack.Pop(); continue; }
				object y = e.Current;
				if (y is WaitForSeconds w) until = Loop.time + w.seconds;
				else if (y is Coroutine c) wait = c;
				else if (y is IEnumerator n) { stack.Push(n); continue; }
				return;
			}
			done = true;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }
}

namespace UnityEngine.UI {
	/// <summary>Only here so that `using UnityEngine.UI;` compiles.</summary>
	internal static class Namespace { }
}

namespace UnityEngine.EventSystems {
	/// <summary>Only here so that `using UnityEngine.EventSystems;` compiles.</summary>
	internal static class Namespace { }
}
