// Stand-in for the host (the Unity player): it makes the scene's one object "o" with the game's start
// component, runs frames and passes the input read from standard input, one command a line.
using System;
using System.Globalization;
using UnityEngine;

static class Player {
	const string USAGE = @"usage: dotnet run --project stubs/Player [-- options] < commands
options:
  --platform LinuxPlayer|Android|IPhonePlayer   (default LinuxPlayer)
  --screen WxH                                   (default 1920x1080)
  --data DIR                                     persistentDataPath (default ./savedata)
  --help
commands (one a line; blank and # lines are ignored; end of input = quit):
  wait S        run frames for S seconds
  tap PATH      pointer down at the object's collider, up on the next frame
  press PATH    pointer down and held
  release       pointer up
  key NAME      a KeyCode pressed for one frame (Escape, Space, Menu)
  set PATH Type.member=value   a component's public field, as the Inspector sets it
  show          the screen in words
  pause|resume  OnApplicationPause(true|false)
  quit          OnApplicationQuit, end";

	static int Main(string[] args) {
		RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		int width = 1920, height = 1080;
		string data = "savedata";
		try {
			for (int i = 0; i < args.Length; i++) {
				switch (args[i]) {
				case "--platform": platform = Enum.Parse<RuntimePlatform>(args[++i]); break;
				case "--screen":
					string[] wh = args[++i].Split('x');
					width = int.Parse(wh[0]);
					height = int.Parse(wh[1]);
					break;
				case "--data": data = args[++i]; break;
				case "--help": Console.WriteLine(USAGE); return 0;
				default: throw new ArgumentException("unknown option " + args[i]);
				}
			}
		} catch (Exception e) {
			Console.Error.WriteLine(e.Message);
			Console.Error.WriteLine(USAGE);
			return 2;
		}

		Loop.Reset(data, platform, width, height);
		Type start = Type.GetType("o, Assembly-CSharp");
		if (start == null) {
			Console.Error.WriteLine("the game's start class `o` is not in Assembly-CSharp yet");
			return 1;
		}
		new GameObject("o").AddComponent(start);
		// Unlike the Unity player, frames run only when a command asks for them; between commands
		// no time passes.
		Loop.Frame();

		string line;
		while (!Loop.quitting && (line = Console.ReadLine()) != null) {
			line = line.Trim();
			if (line.Length == 0 || line.StartsWith("#")) continue;
			Console.WriteLine("> " + line);
			string[] w = line.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
			string arg = w.Length > 1 ? w[1].Trim() : null;
			try {
				switch (w[0]) {
				case "wait": Loop.Run(float.Parse(arg, CultureInfo.InvariantCulture)); break;
				case "tap": Loop.Tap(arg); break;
				case "press": Loop.Press(arg); break;
				case "release": Loop.Release(); break;
				case "key": Loop.Key(Enum.Parse<KeyCode>(arg)); break;
				case "set": Loop.Set(arg.Split(' ', 2)[0], arg.Split(' ', 2)[1]); break;
				case "show": Console.WriteLine(Loop.Show().TrimEnd()); break;
				case "pause": Loop.Pause(true); break;
				case "resume": Loop.Pause(false); break;
				case "quit": Loop.Quit(); break;
				default: Console.WriteLine("error: unknown command " + w[0]); break;
				}
			} catch (Exception e) {
				Console.WriteLine("error: " + e.Message);
			}
		}
		if (!Loop.quitting) Loop.Quit();
		return 0;
	}
}
