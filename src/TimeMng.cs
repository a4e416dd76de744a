/*
 * Drives the in-game clock and holds shared pause and arrow state. Update accumulates real frame
 * time, scaled by time_speed, only in GAME or OPENING mode while unpaused and not ending. Each
 * time the total reaches MINUTE seconds, TimeProgress adds one game minute and refreshes the time
 * sign. Pause and Resume toggle the pause flag and stop or restart steam on every non-null house
 * in every layer. A static, duplicate-free list records which character types have an arrow.
 */
using UnityEngine;
using System.Collections.Generic;

public class TimeMng : MonoBehaviour {
	public const float MINUTE = 10f;

	void Update () {
		if (o.d.Mode() == Data.eMODE.GAME || o.d.Mode() == Data.eMODE.OPENING) {
			if (o.d.pause == 0 && !o.map._ending) {
				o.d.SetElapsedTime(o.d.ElapsedTime() + Time.deltaTime * o.d.time_speed);

				// Only one minute is consumed per frame, so any remainder stays in the elapsed
				// time and is handled on later frames.
				if (o.d.ElapsedTime() >= MINUTE) {
					o.d.SetElapsedTime(o.d.ElapsedTime() - MINUTE);
					TimeProgress();
				}
			}
		}
	}

	private void TimeProgress() {
		Data.sTIME time = o.d.Time();

		time.minute++;
		// Minutes carry into the hour, but the hour has no upper wrap here.
		if (time.minute >= 60) {
			time.minute = 0;
			time.hour++;
		}

		o.d.SetTime(time);
		o.ui.SetTimeSignage();
	}

	public static bool IsPassedTime(Data.sTIME t, Data.sTIME limit) {
		// Packs the time as hour*100+minute, so 9:05 becomes 905 and 10:00 becomes 1000; 905 <
		// 1000 gives false. Equal times count as passed.
		int t_val = t.hour * 100 + t.minute;
		int limit_val = limit.hour * 100 + limit.minute;

		if (t_val >= limit_val) return true;
		else return false;
	}
	
	public static void Pause(bool steam = true) {
		o.d.SetPause(1);
		o.ui.SetTimeSignage();

		if (steam) {
			for (int i = 0; i < o.layer.Length; i++) {
				for (int j = 0; j < o.layer[i].house.Length; j++) {
					if (o.layer[i].house[j] != null) {
						o.layer[i].house[j].PauseSteam();
					}
				}
			}
		}
	}

	public static void Resume () {
		o.d.SetPause(0);
		o.ui.SetTimeSignage();

		// During the opening with the hero targeted, the game unpauses but steam is left stopped.
		if (o.d.Mode() == Data.eMODE.OPENING && o.map._target._type == Character.eTYPE.HERO) return;

		for (int i = 0; i < o.layer.Length; i++) {
			for (int j = 0; j < o.layer[i].house.Length; j++) {
				if (o.layer[i].house[j] != null) {
					o.layer[i].house[j].PlaySteam();
				}
			}
		}
	}

	public static List<Character.eTYPE> arrow_character = new List<Character.eTYPE>();
	public static void AddArrowList(Character.eTYPE arrow_type) {
		if (arrow_type == Character.eTYPE.IGNORE) return;
		// Keeps each type at most once, so a single Remove fully clears it.
		if (arrow_character.Contains(arrow_type)) return;

		arrow_character.Add(arrow_type);
	}
	public static void RemoveArrowList(Character.eTYPE arrow_type) {
		if (arrow_type == Character.eTYPE.IGNORE) return;

		arrow_character.Remove(arrow_type);
	}
	public static bool IsArrow(Character.eTYPE type) {
		return arrow_character.Contains(type);
	}

	public static List<Character.eTYPE> GetArrowList() {
		// Returns a copy, so callers can change it without touching the shared list.
		return new List<Character.eTYPE>(arrow_character);
	}
}
