// Stand-in for the Steam client: it holds the achievements the game unlocked.
using System.Collections.Generic;

public static class SteamWrapper {
	static readonly HashSet<string> unlocked = new HashSet<string>();
	public static IReadOnlyCollection<string> achieved { get { return unlocked; } }

	public static void SetAchievement(string id) { unlocked.Add(id); }
	public static void ResetAchievement() { unlocked.Clear(); }
}
