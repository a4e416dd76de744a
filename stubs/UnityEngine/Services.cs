// Stand-in of the Unity engine for running the game's scripts without Unity: time, input, screen,
// application, log, saved preferences, layers and the engine's enums.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine {
	/// <summary>Fixed frame time: 1/30 s a frame, one fixed step a frame.</summary>
	public static class Time {
		public static float time { get { return (float)Loop.time; } }
		public static float deltaTime { get { return Loop.dt; } }
	}

	/// <summary>Set per frame by Loop (Tap, Press, Release, Key).</summary>
	public static class Input {
		static bool down, up;
		internal static bool held;
		static KeyCode? key;
		public static Vector3 mousePosition { get; private set; }
		internal static void Set(Vector3 position, bool down, bool held, bool up, KeyCode? key) {
			mousePosition = position;
			Input.down = down;
			Input.held = held;
			Input.up = up;
			Input.key = key;
		}
		/// <summary>
		/// Only button 0 is tracked, so other buttons always give false, whereas Unity also reports
		/// the right and middle buttons.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
		public static bool GetMouseButton(int button) { return button == 0 && held; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
		/// <summary>
		/// Only one key is known per frame, so at most one KeyCode answers true, while Unity
		/// reports every key being held.
		/// </summary>
		public static bool GetKey(KeyCode key) { return Input.key == key; }
		/// <summary>
		/// Gives true in every frame the key is set, the same as GetKey, whereas Unity gives true
		/// only in the frame the key is released.
		/// </summary>
		public static bool GetKeyUp(KeyCode key) { return Input.key == key; }
	}

	public static class Screen {
		public static int width { get; internal set; } = 1920;
		public static int height { get; internal set; } = 1080;
		public static bool fullScreen { get; set; }
		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
	}

	public static class SleepTimeout {
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public static class Application {
		public static RuntimePlatform platform { get; internal set; } = RuntimePlatform.LinuxPlayer;
		public static NetworkReachability internetReachability { get; internal set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static string persistentDataPath { get; internal set; } = Path.GetFullPath("savedata");
		/// <summary>
		/// Fixed here, whereas Unity returns the version set in the project's Player Settings.
		/// </summary>
		public static string version { get { return "1.0.0"; } }
		/// <summary>OnApplicationQuit to all, PlayerPrefs saved; the player stops after the frame.</summary>
		public static void Quit() { Loop.Quit(); }
		/// <summary>
		/// Only writes the URL to the console, where Unity opens it.
		/// </summary>
		public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
	}

	/// <summary>Kept in persistentDataPath/playerprefs.json, read at first use, written at Save and at quit.</summary>
	public static class PlayerPrefs {
		internal static Dictionary<string, string[]> prefs;
		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "playerprefs.json"); } }
		static Dictionary<string, string[]> Prefs {
			get {
				if (prefs == null)
					prefs = File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, string[]>>(File.ReadAllText(FilePath)) : new Dictionary<string, string[]>();
				return prefs;
			}
		}
		static string Get(string key, string type) { return Prefs.TryGetValue(key, out string[] v) && v[0] == type ? v[1] : null; }
		public static void SetInt(string key, int value) { Prefs[key] = new[] { "i", value.ToString(CultureInfo.InvariantCulture) }; }
		public static void SetFloat(string key, float value) { Prefs[key] = new[] { "f", value.ToString("R", CultureInfo.InvariantCulture) }; }
		public static void SetString(string key, string value) { Prefs[key] = new[] { "s", value }; }
		public static int GetInt(string key, int defaultValue = 0) { string v = Get(key, "i"); return v == null ? defaultValue : int.Parse(v, CultureInfo.InvariantCulture); }
		public static float GetFloat(string key, float defaultValue = 0f) { string v = Get(key, "f"); return v == null ? defaultValue : float.Parse(v, CultureInfo.InvariantCulture); }
		public static string GetString(string key, string defaultValue = "") { return Get(key, "s") ?? defaultValue; }
		public static bool HasKey(string key) { return Prefs.ContainsKey(key); }
		public static void DeleteKey(string key) { Prefs.Remove(key); }
		public static void DeleteAll() { Prefs.Clear(); }
		public static void Save() {
			if (prefs == null) return;
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(FilePath, JsonSerializer.Serialize(prefs));
		}
	}

	/// <summary>Unity's built-in layers and the project's own, from ProjectSettings/TagManager.txt ("8 ITEM").</summary>
	public struct LayerMask {
		static Dictionary<string, int> names;
		public static int NameToLayer(string layerName) {
			if (names == null) {
				var n = new Dictionary<string, int> { { "Default", 0 }, { "TransparentFX", 1 }, { "Ignore Raycast", 2 }, { "Water", 4 }, { "UI", 5 } };
				string f = Path.Combine(AppContext.BaseDirectory, "ProjectSettings", "TagManager.txt");
				if (File.Exists(f))
					foreach (string line in File.ReadAllLines(f)) {
						string[] w = line.Trim().Split(' ', 2);
						if (w.Length == 2 && int.TryParse(w[0], out int l)) n[w[1].Trim()] = l;
					}
				names = n;
			}
			return names.TryGetValue(layerName, out int layer) ? layer : -1;
		}
	}

	public enum KeyCode { None = 0, Escape = 27, Space = 32, Menu = 319 }

	public enum RuntimePlatform { OSXPlayer = 1, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3 }
}
