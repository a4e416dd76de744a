// Stand-in of the Unity engine for running the game's scripts without Unity: Resources.Load, which reads
// object definitions (.prefab), blank materials (.mat) and texts (.txt) under Resources/.
//
// A definition: one object a line, two spaces of indent per level, the first line the root; blank and
// `#` lines are skipped. After the name, tokens apart by spaces:
//   TypeName                        adds that component (engine type, or a game class by its name)
//   Animation(clip:seconds[:Method],...)  clip states, the first the default (seconds default 1);
//                                   Method: its animation event, sent at the clip's end playing forward
//   Animator(state:seconds,...)     a controller with those states, the first playing
//   BoxCollider2D(w,h)              size (default 1,1)
//   pos=x,y[,z]  scale=x,y[,z]  layer=NAME|N  active=0  tag=NAME
//   Type.member=value               a public field or property of the object's first `Type` component
//                                   (added when missing), set after the whole definition is built;
//                                   `Type.a[i].b=value` sets b of element i of array or List a:
//     number, 0/1/true/false, enum name, word (string), x,y[,z] (Vector2/3), r,g,b[,a] (Color),
//     clip[:seconds] (AnimationClip), clip[:s],clip[:s] (RuntimeAnimatorController with those clips),
//     @path    another definition or asset under Resources (its component of the member's type),
//     @./a/b   an object of this definition by path from its root (@. is the root),
//     a|b|c    an array or List of such values, [N] an array or List of N blank elements.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;

namespace UnityEngine {
	public static class Resources {
		internal static Dictionary<string, Object> cache = new Dictionary<string, Object>();

		/// <summary>Same path, same asset; null when there is none.</summary>
		public static Object Load(string path) {
			if (cache.TryGetValue(path, out Object o)) return o;
			string f = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			if (File.Exists(f + ".prefab")) return Parse(path, f + ".prefab");
			if (File.Exists(f + ".mat")) o = new Material();
			else if (File.Exists(f + ".txt")) o = new TextAsset(File.ReadAllText(f + ".txt"));
			else return null;
			o.name = Path.GetFileName(path);
			return cache[path] = o;
		}
		public static T Load<T>(string path) where T : Object { return Load(path) as T; }

		static GameObject Parse(string path, string file) {
			string[] lines = File.ReadAllLines(file);
			var stack = new List<GameObject>();
			var sets = new List<(GameObject, string, string)>();
			GameObject root = null;
			for (int n = 0; n < lines.Length; n++) {
				string s = lines[n].TrimEnd(), where = file + ":" + (n + 1);
				if (s.Trim().Length == 0 || s.Trim().StartsWith("#")) continue;
				int depth = (s.Length - s.TrimStart().Length) / 2;
				List<string> tokens = Split(s.Trim());
				var go = new GameObject(tokens[0], true);
				if (depth == 0) {
					if (root != null) throw new FormatException(where + ": a second root");
					root = go;
				} else {
					if (depth > stack.Count) throw new FormatException(where + ": indent too deep");
					go.transform._parent = stack[depth - 1].transform;
					stack[depth - 1].transform.kids.Add(go.transform);
				}
				stack.RemoveRange(depth, stack.Count - depth);
				stack.Add(go);
				foreach (string t in tokens.Skip(1)) {
					try { Token(go, t, sets, where); } catch (Exception e) { throw new FormatException(where + ": " + t + ": " + e.Message); }
				}
			}
			if (root == null) throw new FormatException(file + ": empty");
			cache[path] = root;
			foreach ((GameObject go, string t, string where) in sets) {
				try { Set(go, root, t); } catch (Exception e) { cache.Remove(path); throw new FormatException(where + ": " + t + ": " + e.Message); }
			}
			return root;
		}

		static List<string> Split(string s) {
			var r = new List<string>();
			var sb = new StringBuilder();
			int depth = 0;
			foreach (char c in s) {
				if (c == '(') depth++;
				else if (c == ')') depth--;
				if (char.IsWhiteSpace(c)) {
					if (depth > 0 || sb.Length == 0) continue;
					r.Add(sb.ToString());
					sb.Clear();
				} else sb.Append(c);
			}
			if (sb.Length > 0) r.Add(sb.ToString());
			return r;
		}

		static void Token(GameObject go, string t, List<(GameObject, string, string)> sets, string where) {
			int eq = t.IndexOf('='), par = t.IndexOf('(');
			if (eq > 0 && (par < 0 || eq < par)) {
				string k = t.Substring(0, eq), v = t.Substring(eq + 1);
				switch (k) {
				case "pos": go.transform.lp = (Vector3)Value(typeof(Vector3), v, null); break;
				case "scale": float[] f = Floats(v); go.transform.ls = new Vector3(f[0], f[1], f.Length > 2 ? f[2] : 1); break;
				case "layer":
					go.layer = int.TryParse(v, out int l) ? l : LayerMask.NameToLayer(v);
					if (go.layer < 0) throw new FormatException("no layer " + v);
					break;
				case "active": go._active = v != "0"; break;
				case "tag": go.tag = v; break;
				default:
					if (!k.Contains('.')) throw new FormatException("unknown token");
					sets.Add((go, t, where));
					break;
				}
				return;
			}
			string name = par < 0 ? t : t.Substring(0, par);
			string[] args = par < 0 ? new string[0] : t.Substring(par + 1, t.Length - par - 2).Split(',', StringSplitOptions.RemoveEmptyEntries);
			switch (name) {
			case "Animation":
				Animation a = go.AddComponent<Animation>();
				foreach (string c in args) a.AddState(Clip(c));
				break;
			case "Animator":
				go.AddComponent<Animator>().runtimeAnimatorController = new RuntimeAnimatorController { name = go.name, animationClips = args.Select(Clip).ToArray() };
				break;
			case "BoxCollider2D":
				BoxCollider2D b = go.AddComponent<BoxCollider2D>();
				if (args.Length == 2) b.size = new Vector2(Float(args[0]), Float(args[1]));
				break;
			default:
				go.AddComponent(TypeOf(name) ?? throw new FormatException("no component type " + name));
				break;
			}
		}

		static AnimationClip Clip(string arg) {
			string[] w = arg.Split(':');
			return new AnimationClip { name = w[0], length = w.Length > 1 ? Float(w[1]) : 1f, functionName = w.Length > 2 ? w[2] : null };
		}

		static Dictionary<string, Type> types = new Dictionary<string, Type>();
		/// <summary>A component type by simple name: UnityEngine first, then the global namespace of every loaded assembly.</summary>
		internal static Type TypeOf(string name) {
			if (types.TryGetValue(name, out Type t)) return t;
			t = typeof(Object).Assembly.GetType("UnityEngine." + name);
			foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies()) {
				if (t != null) break;
				t = asm.GetType(name);
			}
			if (t != null && !typeof(Component).IsAssignableFrom(t)) t = null;
			if (t != null) types[name] = t;
			return t;
		}

		internal static void Set(GameObject go, GameObject root, string t) {
			int eq = t.IndexOf('=');
			string k = t.Substring(0, eq), v = t.Substring(eq + 1);
			int dot = k.IndexOf('.');
			Type ty = TypeOf(k.Substring(0, dot)) ?? throw new FormatException("no component type " + k.Substring(0, dot));
			object o = go.GetComponent(ty) ?? go.AddComponent(ty);
			string[] path = k.Substring(dot + 1).Split('.');
			for (int i = 0; ; i++) {
				int br = path[i].IndexOf('[');
				string m = br < 0 ? path[i] : path[i].Substring(0, br);
				FieldInfo f = o.GetType().GetField(m, BindingFlags.Public | BindingFlags.Instance);
				PropertyInfo p = f == null ? o.GetType().GetProperty(m, BindingFlags.Public | BindingFlags.Instance) : null;
				if (f == null && p == null) throw new FormatException("no public field or property " + m);
				Type mt = f != null ? f.FieldType : p.PropertyType;
				if (i == path.Length - 1) {
					if (f != null) f.SetValue(o, Value(mt, v, root));
					else if (p.CanWrite) p.SetValue(o, Value(mt, v, root));
					else throw new FormatException("read-only " + m);
					return;
				}
				o = f != null ? f.GetValue(o) : p.GetValue(o);
				if (br < 0) continue;
				// a[i]: element i of an array or List, a null element of a plain class made blank
				var l = (IList)o;
				int n = int.Parse(path[i].Substring(br + 1, path[i].Length - br - 2));
				o = l[n] ?? (l[n] = Blank(Elem(mt)));
			}
		}

		static Type Elem(Type t) {
			return t.IsArray ? t.GetElementType() : t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? t.GetGenericArguments()[0] : null;
		}

		static object Value(Type t, string v, GameObject root) {
			Type e = Elem(t);
			if (e != null) {
				object[] items = v.StartsWith("[") && v.EndsWith("]")
					? Enumerable.Range(0, int.Parse(v.Substring(1, v.Length - 2))).Select(_ => Blank(e)).ToArray()
					: v.Length == 0 ? new object[0] : v.Split('|').Select(x => Value(e, x, root)).ToArray();
				if (!t.IsArray) {
					var l = (IList)Activator.CreateInstance(t);
					foreach (object x in items) l.Add(x);
					return l;
				}
				Array a = Array.CreateInstance(e, items.Length);
				for (int i = 0; i < items.Length; i++) a.SetValue(items[i], i);
				return a;
			}
			if (v.StartsWith("@")) return Ref(t, v.Substring(1), root);
			if (t == typeof(string)) return v;
			if (t == typeof(bool)) return v == "1" || v.Equals("true", StringComparison.OrdinalIgnoreCase);
			if (t.IsEnum) return Enum.Parse(t, v);
			if (t == typeof(AnimationClip)) return Clip(v);
			if (t == typeof(RuntimeAnimatorController)) return new RuntimeAnimatorController { name = v, animationClips = v.Split(',').Select(Clip).ToArray() };
			float[] f = t == typeof(Vector2) || t == typeof(Vector3) || t == typeof(Color) ? Floats(v) : null;
			if (t == typeof(Vector2)) return new Vector2(f[0], f[1]);
			if (t == typeof(Vector3)) return new Vector3(f[0], f[1], f.Length > 2 ? f[2] : 0);
			if (t == typeof(Color)) return new Color(f[0], f[1], f[2], f.Length > 3 ? f[3] : 1);
			return Convert.ChangeType(v, t, CultureInfo.InvariantCulture);
		}

		static object Blank(Type e) {
			if (e == typeof(string)) return "";
			if (e.IsValueType) return Activator.CreateInstance(e);
			if (typeof(Component).IsAssignableFrom(e) || e == typeof(GameObject)) return null;
			return Activator.CreateInstance(e, true);
		}

		static object Ref(Type t, string path, GameObject root) {
			GameObject g;
			if (path == "." || path.StartsWith("./")) g = path.Length <= 2 ? root : root.transform.Find(path.Substring(2))?.gameObject;
			else {
				Object o = Load(path);
				if (o != null && !(o is GameObject) && t.IsInstanceOfType(o)) return o;
				g = o as GameObject;
			}
			if (g == null) throw new FormatException("no object " + path);
			if (t.IsInstanceOfType(g)) return g;
			return g.GetComponent(t) ?? throw new FormatException("no " + t.Name + " on " + path);
		}

		static float Float(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }
		static float[] Floats(string s) { return s.Split(',').Select(Float).ToArray(); }
	}
}
