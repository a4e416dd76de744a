/*
 * Builds the cutscene event sequences for the grandmother ending and four sad endings. Each method
 * makes a head entry with Add(..., events), takes the id it returns, appends further steps with
 * Add(..., id), and returns that id. Most steps are DELAY waits, character TRIGGERs, and FUNC
 * calls into this class's display, camera, audio and ending-roll helpers. The sad endings share
 * one outline: hide the UI, play the scene, run the ending roll, End, record the event and
 * achievements, save, Retry, then restore the UI. Achievement conditions are read while the
 * sequence is built, not while it plays.
 */
using UnityEngine;

public partial class Event : Module {

	#region エンディング:おばあさん

	/// <summary>
	/// Appends a 2-second delay and then nine trigger steps under the returned id. TRIGGER_10 to
	/// TRIGGER_13 alternate grandmother then old man, and TRIGGER_14 goes to the grandmother alone.
	/// </summary>
	private int EndingKindGrandMother(Data.eEVENT events) {
		// The head entry is a plain 2-second DELAY keyed by events, so nothing precedes the first
		// trigger except that wait.
		int id = Add(new Event.EventQueue(eTYPE.DELAY, 2f), events);

		// Each trigger step passes true as its third TriggerData argument, like nearly every
		// trigger in this file.
		Add(new Event.EventQueue(eTYPE.TRIGGER, new Event.TriggerData(Character.eTYPE.KIND_GRANDMOTHER, Character.eTRIGGER_ID.TRIGGER_10, true)), id);
		Add(new Event.EventQueue(eTYPE.TRIGGER, new Event.TriggerData(Character.eTYPE.WELL_OLD_MAN, Character.eTRIGGER_ID.TRIGGER_10, true)), id);

		Add(new Event.EventQueue(eTYPE.TRIGGER, new Event.TriggerData(Character.eTYPE.KIND_GRANDMOTHER, Character.eTRIGGER_ID.TRIGGER_11, true)), id);
		Add(new Event.EventQueue(eTYPE.TRIGGER, new Event.TriggerData(Character.eTYPE.WELL_OLD_MAN, Character.eTRIGGER_ID.TRIGGER_11, true)), id);

		Add(new Event.EventQueue(eTYPE.TRIGGER, new Event.TriggerData(Character.eTYPE.KIND_GRANDMOTHER, Character.eTRIGGER_ID.TRIGGER_12, true)), id);
		Add(new Event.EventQueue(eTYPE.TRIGGER, new Event.TriggerData(Character.eTYPE.WELL_OLD_MAN, Character.eTRIGGER_ID.TRIGGER_12, true)), id);

		Add(new Event.EventQueue(eTYPE.TRIGGER, new Event.TriggerData(Character.eTYPE.KIND_GRANDMOTHER, Character.eTRIGGER_ID.TRIGGER_13, true)), id);
		Add(new Event.EventQueue(eTYPE.TRIGGER, new Event.TriggerData(Character.eTYPE.WELL_OLD_MAN, Character.eTRIGGER_ID.TRIGGER_13, true)), id);

		// The old man gets no TRIGGER_14, so the grandmother's step is the last entry and closes
		// this short sequence.
		Add(new Event.EventQueue(eTYPE.TRIGGER, new Event.TriggerData(Character.eTYPE.KIND_GRANDMOTHER, Character.eTRIGGER_ID.TRIGGER_14, true)), id);
		
		return id;
	}

	#endregion

	#region サッドエンド

	/// <summary>
	/// Plays the hero-only sad ending. It shows two ending-roll pages with a clear between them,
	/// fades to black, ends, then records the event, achievements and save. Counting only DELAY
	/// steps, Endroll(2) comes 4 seconds in (2 + 2), and End comes 23 seconds after that (4 + 3 + 8
	/// + 3 + 5).
	/// </summary>
	private int SadEnd1(Data.eEVENT events) {
		// The head entry uses the exclusive-animation time control for HERO alone, while SadEnd2
		// to SadEnd4 pass a character array.
		int id = Add(new Event.EventQueue(eTIME_CTRL.EXCLUSIVE_ANIMATION, Character.eTYPE.HERO), events);
		
		// ShowUI and SetUIBand get 0 here and 1 near the end, so any new early exit needs a
		// matching pair of calls with 1.
		Add(new Event.EventQueue(eTYPE.FUNC, new Event.FuncData(ShowUI, 0)), id);
		Add(new Event.EventQueue(eTYPE.FUNC, new Event.FuncData(SetUIBand, 0)), id);
		Add(new Event.EventQueue(eTYPE.FUNC, new Event.FuncData(SetCameraNoise, -1)), id);
		
		Add(new Event.EventQueue(eTYPE.DELAY, 2f), id);
		
		// Both hero sad-end triggers fall between delays, and Endroll runs between them, so
		// SAD_END_2 plays while the first roll page is up.
		Add(new Event.EventQueue(eTYPE.TRIGGER, new Event.TriggerData(Character.eTYPE.HERO, Character.eTRIGGER_ID.SAD_END_1, true)), id);
		
		Add(new Event.EventQueue(eTYPE.DELAY, 2f), id);

		Add(new Event.EventQueue(eTYPE.FUNC, new Event.FuncData(Endroll, 2)), id);
		
		Add(new Event.EventQueue(eTYPE.DELAY, 4f), id);
		
		Add(new Event.EventQueue(eTYPE.TRIGGER, new Event.TriggerData(Character.eTYPE.HERO, Character.eTRIGGER_ID.SAD_END_2, true)), id);
		
		// Clears the first roll page before the 3-second wait and the second page, Endroll(3).
		Add(new Event.EventQueue(eTYPE.FUNC, new Event.FuncData(EndrollClear, -1)), id);
		
		Add(new Event.EventQueue(eTYPE.DELAY, 3f), id);
		
		Add(new Event.EventQueue(eTYPE.FUNC, new Event.FuncData(Endroll, 3)), id);


		Add(new Event.EventQueue(eTYPE.DELAY, 8f), id);
		
		// The black fade-in starts 8 seconds after Endroll(3), and the page is only cleared 3
		// seconds later, so the fade covers it first.
		Add(new Event.EventQueue(eTYPE.FUNC, new Event.FuncData(SetDispCoverBlackFadein, -1)), id);
		
		Add(new Event.EventQueue(eTYPE.DELAY, 3f), id);
		
		Add(new Event.EventQueue(eTYPE.FUNC, new Event.FuncData(EndrollClear, -1)), id);
		
		Add(new Event.EventQueue(eTYPE.DELAY, 5f), id);


		// End is queued before SET_EVENT, the achievements and the save, so all of them come after
		// it in this sequence.
		Add(new Event.EventQueue(eTYPE.FUNC, new Event.FuncData(End, 2)), id);
		
		// Records SAD_END_1 with value 1 and Character.eTYPE.IGNORE as the character field.
		Add(new Event.EventQueue(eTYPE.SET_EVENT, new Event.SetData(Character.eTYPE.IGNORE, 1, Data.eEVENT.SAD_END_1)), id);

		// These flags remember which DATA achievement entries were queued, so the matching INFO
		// entries can be added after the UI returns.
		bool is_new_get = false;
		bool is_first_clear = false;

		// An achievement value of 0 means not yet earned. Because the check runs at build time,
		// earning it elsewhere before playback does not remove this queued entry.
		if (o.d.Achievement(Data.eACHIEVEMENT.SAD_END_1) == 0) {
			Add(new Event.EventQueue(eTYPE.ACHIEVEMENT, new AchievementData(Data.eACHIEVEMENT.SAD_END_1, AchievementData.eTYPE.DATA)), id);
			is_new_get = true;
		}
		// FIRST_CLEAR is checked by each sad ending on its own, so whichever one is built first
		// while it is still 0 queues it.
		if (o.d.Achievement(Data.eACHIEVEMENT.FIRST_CLEAR) == 0) {
			Add(new Event.EventQueue(eTYPE.ACHIEVEMENT, new AchievementData(Data.eACHIEVEMENT.FIRST_CLEAR, AchievementData.eTYPE.DATA)), id);
			is_first_clear = true;
		}

		
		// Saving comes after the DATA achievement entries, so their effect can be part of what is
		// stored. Moving this above them would change that.
		Add(new Event.EventQueue(eTYPE.FUNC, new Event.FuncData(SaveEndingEvent, (int)Data.eEVENT.SAD_END_1)), id);

		// Retry is queued before the UI is shown again. Delays 6 and 5 follow it back to back,
		// adding up to an 11-second wait.
		Add(new Event.EventQueue(eTYPE.FUNC, new Event.FuncData(Retry, -1)), id);
		
		Add(new Event.EventQueue(eTYPE.DELAY, 6f), id);
		Add(new Event.EventQueue(eTYPE.DELAY, 5f), id);

		// UI is restored only after those waits, and only then are the INFO achievement entries
		// queued.
		Add(new Event.EventQueue(eTYPE.FUNC, new Event.FuncData(ShowUI, 1)), id);
		Add(new Event.EventQueue(eTYPE.FUNC, new Event.FuncData(SetUIBand, 1)), id);


		// INFO entries mirror the DATA ones above, in the same order: the ending achievement
		// first, then FIRST_CLEAR.
		if (is_new_get) {
			Add(new Event.EventQueue(eTYPE.ACHIEVEMENT, new AchievementData(Data.eACHIEVEMENT.SAD_END_1, AchievementData.eTYPE.INFO)), id);
		}
		if (is_first_clear) {
			Add(new Event.EventQueue(eTYPE.ACHIEVEMENT, new AchievementData(Data.eACHIEVEMENT.FIRST_CLEAR, AchievementData.eTYPE.INFO)), id);
		}


		return id;
	}

	/// <summary>
	/// Plays a hero-and-witch sad ending. The witch takes the vases item and its animation is
	/// awaited, the hero's three sad-end triggers play under camera noise, and one roll page runs
	/// before the fade, End and bookkeeping. This shares its scene part with SadEnd3 and SadEnd4
	/// and differs in later steps.
	/// </summary>
	private int SadEnd2(Data.eEVENT events) {
		int id = Add(new Event.EventQueue(eTIME_CTRL.EXCLUSIVE_ANIMATION, new Character.eTYPE[] { Character.eTYPE.HERO, Character.eTYPE.WITCH} ), events);

		Add(new Event.EventQueue(eTYPE.FUNC, new Event.FuncData(ShowUI, 0)), id);
		Add(new Event.EventQueue(eTYPE.FUNC, new Event.FuncData(SetUIBand, 0)), id);

		Add(new Event.EventQueue(eTYPE.TRIGGER, new Event.TriggerData(Character.eTYPE.HERO, Character.eTRIGGER_ID.TRIGGER_9, true)), id);
		
		// The camera effect starts at ENDING_START_POS and the size fix is set to 10. Both are
		// undone by CAMERA_EFFECT_END and CAMERA_SIZE_FIX_OFF near the end, so keep these pairs
		// together when editing.
		Add(new Event.EventQueue(eTYPE.CAMERA_EFFECT_START, new Event.CameraEffectData(ENDING_START_POS, 0.1f, 7), this), id);
		Add(new Event.EventQueue(eTYPE.CAMERA_SIZE_FIX_ON, new Event.CameraEffectData(10f, -1), null), id);

		Add(new Event.EventQueue(eTYPE.DELAY, 1f), id);
		
		Add(new Event.EventQueue(eTYPE.TRIGGER, new Event.TriggerData(Character.eTYPE.WITCH, Character.eTRIGGER_ID.TRIGGER_2, true)), id);
		
		Add(new Event.EventQueue(eTYPE.DELAY, 1f), id);
		
		
		// The item appears first, then ITEM_ANIMATION with WAIT_END. It uses the same
		// Data.eITEM.NONE and WITCH_GET_VASES pair, so both steps refer to one item.
		Add(new Event.EventQueue(eTYPE.APPEAR_ITEM, new Event.AppearItemData(Data.eITEM.NONE, Data.eITEM_SUB.WITCH_GET_VASES)), id);
		Add(new Event.EventQueue(eTYPE.ITEM_ANIMATION, new Event.ItemAnimationData(Data.eITEM.NONE, Data.eITEM_SUB.WITCH_GET_VASES, ItemAnimationData.eTYPE.WAIT_END)), id);
		
		Add(new Event.EventQueue(eTYPE.DELAY, 1f), id);
		
		Add(new Event.EventQueue(eTYPE.TRIGGER, new Event.TriggerData(Character.eTYPE.WITCH, Character.eTRIGGER_ID.TRIGGER_3, true)), id);
		
		Add(new Event.EventQueue(eTYPE.DELAY, 1f), id);
		
		Add(new Event.EventQueue(eTYPE.TRIGGER, new Event.TriggerData(Character.eTYPE.HERO, Character.eTRIGGER_ID.SAD_END_3, true)), id);
		
		
		// The witch's TRIGGER_9 is the step where this sequence differs from SadEnd3 and SadEnd4,
		// which use TRIGGER_10 here.
		Add(new Event.EventQueue(eTYPE.TRIGGER, new Event.TriggerData(Character.eTYPE.WITCH, Character.eTRIGGER_ID.TRIGGER_9, true)), id);
		
		Add(new Event.EventQueue(eTYPE.DELAY, 2f), id);
		
		Add(new Event.EventQueue(eTYPE.FUNC, new Event.FuncData(SetCameraNoise, -1)), id);
		
		Add(new Event.EventQueue(eTYPE.DELAY, 2f), id);
		
		Add(new Event.EventQueue(eTYPE.TRIGGER, new Event.TriggerData(Character.eTYPE.HERO, Character.eTRIGGER_ID.SAD_END_1, true)), id);
		
		
		Add(new Event.EventQueue(eTYPE.DELAY, 2f), id);
		
		Add(new Event.EventQueue(eTYPE.TRIGGER, new Event.TriggerData(Character.eTYPE.HERO, Character.eTRIGGER_ID.SAD_END_2, true)), id);
		
		Add(new Event.EventQueue(eTYPE.DELAY, 3f), id);
		
		// This roll page is followed by a 12-second wait, 4 seconds longer than the matching wait
		// in SadEnd1.
		Add(new Event.EventQueue(eTYPE.FUNC, new Event.FuncData(Endroll, 103)), id);
		
		
		
		Add(new Event.EventQueue(eTYPE.DELAY, 12f), id);
		
		Add(new Event.EventQueue(eTYPE.FUNC, new Event.FuncData(SetDispCoverBlackFadein, -1)), id);
		
		Add(new Event.EventQueue(eTYPE.DELAY, 4f), id);

		Add(new Event.EventQueue(eTYPE.FUNC, new Event.FuncData(EndrollClear, -1)), id);
		
		Add(new Event.EventQueue(eTYPE.DELAY, 5f), id);
		
		
		Add(new Event.EventQueue(eTYPE.FUNC, new Event.FuncData(End, 3)), id);
		
		Add(new Event.EventQueue(eTYPE.SET_EVENT, new Event.SetData(Character.eTYPE.IGNORE, 1, Data.eEVENT.SAD_END_2)), id);

		bool is_new_get = false;
		bool is_first_clear = false;
		
		if (o.d.Achievement(Data.eACHIEVEMENT.SAD_END_2) == 0) {
			Add(new Event.EventQueue(eTYPE.ACHIEVEMENT, new AchievementData(Data.eACHIEVEMENT.SAD_END_2, AchievementData.eTYPE.DATA)), id);
			is_new_get = true;
		}
		if (o.d.Achievement(Data.eACHIEVEMENT.FIRST_CLEAR) == 0) {
			Add(new Event.EventQueue(eTYPE.ACHIEVEMENT, new AchievementData(Data.eACHIEVEMENT.FIRST_CLEAR, AchievementData.eTYPE.DATA)), id);
			is_first_clear = true;
		}
		
		
		// Saving again follows the DATA achievement entries. Here the camera cleanup comes after
		// the save and before Retry.
		Add(new Event.EventQueue(eTYPE.FUNC, new Event.FuncData(SaveEndingEvent, (int)Data.eEVENT.SAD_END_2)), id);
		
		// The camera effect ends with duration 0.1, matching the 0.1 used at start, and -1 in the
		// other slots.
		Add(new Event.EventQueue(eTYPE.CAMERA_EFFECT_END, new Event.CameraEffectData(-1f, 0.1f), this), id);
		Add(new Event.EventQueue(eTYPE.CAMERA_SIZE_FIX_OFF, new Event.CameraEffectData(-1f, -1), null), id);

		Add(new Event.EventQueue(eTYPE.FUNC, new Event.FuncData(Retry, -1)), id);
		
		// Only one 6-second wait separates Retry from the UI restore here, against 11 seconds in
		// SadEnd1.
		Add(new Event.EventQueue(eTYPE.DELAY, 6f), id);
		
		Add(new Event.EventQueue(eTYPE.FUNC, new Event.FuncData(ShowUI, 1)), id);
		Add(new Event.EventQueue(eTYPE.FUNC, new Event.FuncData(SetUIBand, 1)), id);
		
		
		if (is_new_get) {
			Add(new Event.EventQueue(eTYPE.ACHIEVEMENT, new AchievementData(Data.eACHIEVEMENT.SAD_END_2, AchievementData.eTYPE.INFO)), id);
		}
		if (is_first_clear) {
			Add(new Event.EventQueue(eTYPE.ACHIEVEMENT, new AchievementData(Data.eACHIEVEMENT.FIRST_CLEAR, AchievementData.eTYPE.INFO)), id);
		}
		
		
		return id;
	}

	/// <summary>
	/// This ending follows SadEnd2's steps but gives the witch TRIGGER_10 after the hero's
	/// SAD_END_3, and passes 4 to both Endroll and End. It records SAD_END_3 and its achievement.
	/// </summary>
	private int SadEnd3(Data.eEVENT events) {
		// The character array lists HERO, WITCH and HERO for the exclusive-animation time control.
		int id = Add(new Event.EventQueue(eTIME_CTRL.EXCLUSIVE_ANIMATION, 
		                                  new Character.eTYPE[] { Character.eTYPE.HERO, Character.eTYPE.WITCH, Character.eTYPE.HERO} ), events);

		Add(new Event.EventQueue(eTYPE.FUNC, new Event.FuncData(ShowUI, 0)), id);
		Add(new Event.EventQueue(eTYPE.FUNC, new Event.FuncData(SetUIBand, 0)), id);

		Add(new Event.EventQueue(eTYPE.TRIGGER, new Event.TriggerData(Character.eTYPE.HERO, Character.eTRIGGER_ID.TRIGGER_9, true)), id);
		
		Add(new Event.EventQueue(eTYPE.CAMERA_EFFECT_START, new Event.CameraEffectData(ENDING_START_POS, 0.1f, 7), this), id);
		Add(new Event.EventQueue(eTYPE.CAMERA_SIZE_FIX_ON, new Event.CameraEffectData(10f, -1), null), id);

		Add(new Event.EventQueue(eTYPE.DELAY, 1f), id);
		
		Add(new Event.EventQueue(eTYPE.TRIGGER, new Event.TriggerData(Character.eTYPE.WITCH, Character.eTRIGGER_ID.TRIGGER_2, true)), id);
		
		Add(new Event.EventQueue(eTYPE.DELAY, 1f), id);
		
		
		Add(new Event.EventQueue(eTYPE.APPEAR_ITEM, new Event.AppearItemData(Data.eITEM.NONE, Data.eITEM_SUB.WITCH_GET_VASES)), id);
		Add(new Event.EventQueue(eTYPE.ITEM_ANIMATION, new Event.ItemAnimationData(Data.eITEM.NONE, Data.eITEM_SUB.WITCH_GET_VASES, ItemAnimationData.eTYPE.WAIT_END)), id);
		
		Add(new Event.EventQueue(eTYPE.DELAY, 1f), id);
		
		Add(new Event.EventQueue(eTYPE.TRIGGER, new Event.TriggerData(Character.eTYPE.WITCH, Character.eTRIGGER_ID.TRIGGER_3, true)), id);
		
		Add(new Event.EventQueue(eTYPE.DELAY, 1f), id);
		
		Add(new Event.EventQueue(eTYPE.TRIGGER, new Event.TriggerData(Character.eTYPE.HERO, Character.eTRIGGER_ID.SAD_END_3, true)), id);
		
		
		// This witch trigger differs from SadEnd2, which queues TRIGGER_9 at this point.
		Add(new Event.EventQueue(eTYPE.TRIGGER, new Event.TriggerData(Character.eTYPE.WITCH, Character.eTRIGGER_ID.TRIGGER_10, true)), id);
		
		Add(new Event.EventQueue(eTYPE.DELAY, 2f), id);
		
		Add(new Event.EventQueue(eTYPE.FUNC, new Event.FuncData(SetCameraNoise, -1)), id);
		
		Add(new Event.EventQueue(eTYPE.DELAY, 2f), id);
		
		Add(new Event.EventQueue(eTYPE.TRIGGER, new Event.TriggerData(Character.eTYPE.HERO, Character.eTRIGGER_ID.SAD_END_1, true)), id);
		
		
		Add(new Event.EventQueue(eTYPE.DELAY, 2f), id);
		
		Add(new Event.EventQueue(eTYPE.TRIGGER, new Event.TriggerData(Character.eTYPE.HERO, Character.eTRIGGER_ID.SAD_END_2, true)), id);
		
		Add(new Event.EventQueue(eTYPE.DELAY, 3f), id);
		
		Add(new Event.EventQueue(eTYPE.FUNC, new Event.FuncData(Endroll, 4)), id);
		
		Add(new Event.EventQueue(eTYPE.DELAY, 12f), id);
		
		Add(new Event.EventQueue(eTYPE.FUNC, new Event.FuncData(SetDispCoverBlackFadein, -1)), id);
		
		Add(new Event.EventQueue(eTYPE.DELAY, 4f), id);
		
		Add(new Event.EventQueue(eTYPE.FUNC, new Event.FuncData(EndrollClear, -1)), id);
		
		Add(new Event.EventQueue(eTYPE.DELAY, 5f), id);
		
		
		Add(new Event.EventQueue(eTYPE.FUNC, new Event.FuncData(End, 4)), id);
		
		Add(new Event.EventQueue(eTYPE.SET_EVENT, new Event.SetData(Character.eTYPE.IGNORE, 1, Data.eEVENT.SAD_END_3)), id);

		bool is_new_get = false;
		bool is_first_clear = false;
		
		if (o.d.Achievement(Data.eACHIEVEMENT.SAD_END_3) == 0) {
			Add(new Event.EventQueue(eTYPE.ACHIEVEMENT, new AchievementData(Data.eACHIEVEMENT.SAD_END_3, AchievementData.eTYPE.DATA)), id);
			is_new_get = true;
		}
		if (o.d.Achievement(Data.eACHIEVEMENT.FIRST_CLEAR) == 0) {
			Add(new Event.EventQueue(eTYPE.ACHIEVEMENT, new AchievementData(Data.eACHIEVEMENT.FIRST_CLEAR, AchievementData.eTYPE.DATA)), id);
			is_first_clear = true;
		}
		
		
		// The save is queued after the achievement checks, with the SAD_END_3 id cast to int as
		// the FuncData argument.
		Add(new Event.EventQueue(eTYPE.FUNC, new Event.FuncData(SaveEndingEvent, (int)Data.eEVENT.SAD_END_3)), id);
		
		Add(new Event.EventQueue(eTYPE.CAMERA_EFFECT_END, new Event.CameraEffectData(-1f, 0.1f), this), id);
		Add(new Event.EventQueue(eTYPE.CAMERA_SIZE_FIX_OFF, new Event.CameraEffectData(-1f, -1), null), id);

		Add(new Event.EventQueue(eTYPE.FUNC, new Event.FuncData(Retry, -1)), id);
		
		
		Add(new Event.EventQueue(eTYPE.DELAY, 6f), id);
		
		Add(new Event.EventQueue(eTYPE.FUNC, new Event.FuncData(ShowUI, 1)), id);
		Add(new Event.EventQueue(eTYPE.FUNC, new Event.FuncData(SetUIBand, 1)), id);
		
		
		if (is_new_get) {
			Add(new Event.EventQueue(eTYPE.ACHIEVEMENT, new AchievementData(Data.eACHIEVEMENT.SAD_END_3, AchievementData.eTYPE.INFO)), id);
		}
		if (is_first_clear) {
			Add(new Event.EventQueue(eTYPE.ACHIEVEMENT, new AchievementData(Data.eACHIEVEMENT.FIRST_CLEAR, AchievementData.eTYPE.INFO)), id);
		}
		
		
		return id;
	}

	/// <summary>
	/// Plays the longest sad ending. After the shared scene it cuts to black with a heartbeat and
	/// stops the music and fire audio. It then shows two roll pages, changes the magic area,
	/// removes the vases item, ends the camera effect, fades through white, clears the cover, and
	/// finishes on the castle scene before End and bookkeeping.
	/// </summary>
	private int SadEnd4(Data.eEVENT events) {
		int id = Add(new Event.EventQueue(eTIME_CTRL.EXCLUSIVE_ANIMATION, 
		                                  new Character.eTYPE[] { 
												  Character.eTYPE.HERO,
												  Character.eTYPE.WITCH
											  } 
									), events);

		Add(new Event.EventQueue(eTYPE.FUNC, new Event.FuncData(ShowUI, 0)), id);
		Add(new Event.EventQueue(eTYPE.FUNC, new Event.FuncData(SetUIBand, 0)), id);
		
		Add(new Event.EventQueue(eTYPE.TRIGGER, new Event.TriggerData(Character.eTYPE.HERO, Character.eTRIGGER_ID.TRIGGER_9, true)), id);
		
		Add(new Event.EventQueue(eTYPE.CAMERA_EFFECT_START, new Event.CameraEffectData(ENDING_START_POS, 0.1f, 7), this), id);
		Add(new Event.EventQueue(eTYPE.CAMERA_SIZE_FIX_ON, new Event.CameraEffectData(10f, -1), null), id);
		
		Add(new Event.EventQueue(eTYPE.DELAY, 1f), id);
		
		Add(new Event.EventQueue(eTYPE.TRIGGER, new Event.TriggerData(Character.eTYPE.WITCH, Character.eTRIGGER_ID.TRIGGER_2, true)), id);
		
		Add(new Event.EventQueue(eTYPE.DELAY, 1f), id);
		
		
		Add(new Event.EventQueue(eTYPE.APPEAR_ITEM, new Event.AppearItemData(Data.eITEM.NONE, Data.eITEM_SUB.WITCH_GET_VASES)), id);
		Add(new Event.EventQueue(eTYPE.ITEM_ANIMATION, new Event.ItemAnimationData(Data.eITEM.NONE, Data.eITEM_SUB.WITCH_GET_VASES, ItemAnimationData.eTYPE.WAIT_END)), id);
		
		Add(new Event.EventQueue(eTYPE.DELAY, 1f), id);
		
		Add(new Event.EventQueue(eTYPE.TRIGGER, new Event.TriggerData(Character.eTYPE.WITCH, Character.eTRIGGER_ID.TRIGGER_3, true)), id);
		
		Add(new Event.EventQueue(eTYPE.DELAY, 1f), id);
		
		Add(new Event.EventQueue(eTYPE.TRIGGER, new Event.TriggerData(Character.eTYPE.HERO, Character.eTRIGGER_ID.SAD_END_3, true)), id);
		
		Add(new Event.EventQueue(eTYPE.TRIGGER, new Event.TriggerData(Character.eTYPE.WITCH, Character.eTRIGGER_ID.TRIGGER_10, true)), id);
		
		Add(new Event.EventQueue(eTYPE.DELAY, 2f), id);
		
		Add(new Event.EventQueue(eTYPE.FUNC, new Event.FuncData(SetCameraNoise, -1)), id);
		
		Add(new Event.EventQueue(eTYPE.DELAY, 2f), id);
		
		Add(new Event.EventQueue(eTYPE.TRIGGER, new Event.TriggerData(Character.eTYPE.HERO, Character.eTRIGGER_ID.SAD_END_1, true)), id);
		
		Add(new Event.EventQueue(eTYPE.DELAY, 2f), id);
		
		Add(new Event.EventQueue(eTYPE.TRIGGER, new Event.TriggerData(Character.eTYPE.HERO, Character.eTRIGGER_ID.SAD_END_2, true)), id);


		// The black cover is set at once, then the heartbeat starts and the BGM and fire audio
		// stop. The 1-second delay and the fade-in follow.
		Add(new Event.EventQueue(eTYPE.FUNC, new Event.FuncData(SetDispCoverBlack, -1)), id);
		
		Add(new Event.EventQueue(eTYPE.FUNC, new Event.FuncData(StartHeartBeat, -1)), id);
		Add(new Event.EventQueue(eTYPE.FUNC, new Event.FuncData(StopBGM, -1)), id);
		Add(new Event.EventQueue(eTYPE.FUNC, new Event.FuncData(StopFireAudio, 0)), id);


		Add(new Event.EventQueue(eTYPE.DELAY, 1f), id);
		
		Add(new Event.EventQueue(eTYPE.FUNC, new Event.FuncData(SetDispCoverBlackFadein, -1)), id);


		Add(new Event.EventQueue(eTYPE.DELAY, 6f), id);
		
		Add(new Event.EventQueue(eTYPE.FUNC, new Event.FuncData(Endroll, 5)), id);


		// The roll page's display time is chosen from the language when the sequence is built: 8
		// seconds for Data.eLANG.JA and 10 for any other language.
		if (o.d.lang == Data.eLANG.JA) {
			Add(new Event.EventQueue(eTYPE.DELAY, 8f), id);
		}
		else {
			Add(new Event.EventQueue(eTYPE.DELAY, 10f), id);
		}
		

		Add(new Event.EventQueue(eTYPE.FUNC, new Event.FuncData(EndrollClear, -1)), id);
		
		Add(new Event.EventQueue(eTYPE.DELAY, 4f), id);

		Add(new Event.EventQueue(eTYPE.FUNC, new Event.FuncData(Endroll, 6)), id);
		
		// SetMagicArea is called with 0 and then 5 back to back, and later with 4, so the order of
		// these calls is kept as written.
		Add(new Event.EventQueue(eTYPE.FUNC, new Event.FuncData(SetMagicArea, 0)), id);
		Add(new Event.EventQueue(eTYPE.FUNC, new Event.FuncData(SetMagicArea, 5)), id);
		// This removes the same NONE and WITCH_GET_VASES item that APPEAR_ITEM added earlier in
		// this sequence.
		Add(new Event.EventQueue(eTYPE.REMOVE_ITEM, new Event.RemoveItemData(Data.eITEM.NONE, Data.eITEM_SUB.WITCH_GET_VASES)), id);

		
		// This is the only trigger in the file that passes false as its third TriggerData
		// argument.
		Add(new Event.EventQueue(eTYPE.TRIGGER, new Event.TriggerData(Character.eTYPE.WITCH, Character.eTRIGGER_ID.TRIGGER_11, false)), id);
		
		
		// Unlike SadEnd2 and SadEnd3, the camera effect ends here, mid-sequence. The size fix
		// stays on until CAMERA_SIZE_FIX_OFF after the save.
		Add(new Event.EventQueue(eTYPE.CAMERA_EFFECT_END, new Event.CameraEffectData(-1f, 0.1f), this), id);

		Add(new Event.EventQueue(eTYPE.DELAY, 8f), id);
		
		Add(new Event.EventQueue(eTYPE.FUNC, new Event.FuncData(EndrollClear, -1)),id);
		
		Add(new Event.EventQueue(eTYPE.DELAY, 2f), id);
		
		// A white fade-out and SetDispCoverClear(2) follow each other, then a 10-second wait
		// before the castle steps.
		Add(new Event.EventQueue(eTYPE.FUNC, new Event.FuncData(SetDispCoverWhiteFadeout, -1)), id);

		Add(new Event.EventQueue(eTYPE.FUNC, new Event.FuncData(SetDispCoverClear, 2)), id);

		Add(new Event.EventQueue(eTYPE.DELAY, 10f), id);

		Add(new Event.EventQueue(eTYPE.FUNC, new Event.FuncData(SetMagicArea, 4)), id);

		// The castle fire and CastleSadEnd run together, then a 3-second wait before the screen is
		// set black for End.
		Add(new Event.EventQueue(eTYPE.FUNC, new Event.FuncData(SetCastleDissappearFire, -1)),id);
		Add(new Event.EventQueue(eTYPE.FUNC, new Event.FuncData(CastleSadEnd, -1)), id);
		
		Add(new Event.EventQueue(eTYPE.DELAY, 3f), id);

		Add(new Event.EventQueue(eTYPE.FUNC, new Event.FuncData(SetDispCoverBlack, -1)), id);
		
		Add(new Event.EventQueue(eTYPE.DELAY, 2f), id);
		
		Add(new Event.EventQueue(eTYPE.FUNC, new Event.FuncData(End, 5)), id);
		
		Add(new Event.EventQueue(eTYPE.SET_EVENT, new Event.SetData(Character.eTYPE.IGNORE, 1, Data.eEVENT.SAD_END_4)), id);
		
		bool is_new_get = false;
		bool is_first_clear = false;
		
		if (o.d.Achievement(Data.eACHIEVEMENT.SAD_END_4) == 0) {
			Add(new Event.EventQueue(eTYPE.ACHIEVEMENT, new AchievementData(Data.eACHIEVEMENT.SAD_END_4, AchievementData.eTYPE.DATA)), id);
			is_new_get = true;
		}
		if (o.d.Achievement(Data.eACHIEVEMENT.FIRST_CLEAR) == 0) {
			Add(new Event.EventQueue(eTYPE.ACHIEVEMENT, new AchievementData(Data.eACHIEVEMENT.FIRST_CLEAR, AchievementData.eTYPE.DATA)), id);
			is_first_clear = true;
		}
		
		
		// The save follows the SAD_END_4 and FIRST_CLEAR DATA entries, as in the other sad
		// endings.
		Add(new Event.EventQueue(eTYPE.FUNC, new Event.FuncData(SaveEndingEvent, (int)Data.eEVENT.SAD_END_4)), id);
		
		// Undoes the size fix from the start. The camera effect itself was already ended before
		// the white fade.
		Add(new Event.EventQueue(eTYPE.CAMERA_SIZE_FIX_OFF, new Event.CameraEffectData(-1f, -1), null), id);
		
		Add(new Event.EventQueue(eTYPE.FUNC, new Event.FuncData(Retry, -1)), id);
		
		
		Add(new Event.EventQueue(eTYPE.DELAY, 6f), id);
		
		Add(new Event.EventQueue(eTYPE.FUNC, new Event.FuncData(ShowUI, 1)), id);
		Add(new Event.EventQueue(eTYPE.FUNC, new Event.FuncData(SetUIBand, 1)), id);
		
		
		// INFO entries come after the UI is restored, so a change that clears these flags would
		// also drop the INFO entries.
		if (is_new_get) {
			Add(new Event.EventQueue(eTYPE.ACHIEVEMENT, new AchievementData(Data.eACHIEVEMENT.SAD_END_4, AchievementData.eTYPE.INFO)), id);
		}
		if (is_first_clear) {
			Add(new Event.EventQueue(eTYPE.ACHIEVEMENT, new AchievementData(Data.eACHIEVEMENT.FIRST_CLEAR, AchievementData.eTYPE.INFO)), id);
		}
		
		
		return id;
	}

	#endregion
}
