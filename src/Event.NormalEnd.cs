/*
 * Builds the scripted ending as one queue of entries and returns that queue's id. The first Add
 * opens the queue for the given event and yields the id, and every later Add passes that id, so
 * entries are appended in the order written here. A shared opening hides the UI and disables
 * items. It then moves the camera and runs a long chain of character triggers, sounds, screen
 * covers and spell-area steps. The emerald sword item count is read once while the queue is built:
 * zero picks the normal-end tail, any other value picks the true-end tail. Each tail records
 * achievements, saves the ending, releases the camera size and calls Retry.
 */
using UnityEngine;

public partial class Event : Module
{
	/// <summary>
	/// Returns the id from the opening Add so the caller can refer to the whole ending queue. The
	/// item and achievement checks below run here, in this method body, while the entries are being
	/// built. They therefore see the saved data as it stands at this call, not as it will be after
	/// the queued ACHIEVEMENT or SET_EVENT entries take effect.
	/// </summary>
	int NormalEnd(Data.eEVENT events)
	{
		// The opening entry carries the timing mode and thirteen character types, HERO through
		// DRUNKER, and it is the only Add that takes the events value; its return becomes id.
		// Characters outside this list enter later through ShowCharacter, ShowCharacterWithSpeech
		// or TRIGGER entries. These are SACRIFICE_FEMALE, MATURE_MOTHER, LITTLE_GIRL and
		// FEMALE_STRONG.
		int id = Add(new EventQueue(eTIME_CTRL.EXCLUSIVE_ANIMATION,	Character.eTYPE.HERO			,										Character.eTYPE.WITCH			,
																	Character.eTYPE.THIEF_2			,										Character.eTYPE.WOODCUTTER		,										
																	Character.eTYPE.CAT_1			,										Character.eTYPE.ISLAND_OLDMAN	,
																	Character.eTYPE.MOUSE			,										Character.eTYPE.BIRD_1			,										
																	Character.eTYPE.TALL_FEMALE		,										Character.eTYPE.RUNNING_BOY		,
																	Character.eTYPE.ADOLESCENT_MOON	,										Character.eTYPE.FROLIC_DOG		,										
																	Character.eTYPE.DRUNKER)			,				events);

		// ShowUI and SetUIBand are queued here with no argument, and again near the end of each
		// tail with the argument 1. The two pairs bracket the whole scene, so a step moved outside
		// them runs in a different UI state.
		Add(new EventQueue(eTYPE.FUNC, new FuncData(ShowUI)										),							id);
		Add(new EventQueue(eTYPE.FUNC, new FuncData(SetUIBand)									),							id);
		Add(new EventQueue(eTYPE.FUNC, new FuncData(SetHideCharacter, -1)						),							id);
		// These three removals name only a sub-item, with Data.eITEM.NONE as the main item. The
		// WITCH_TREE_STABLE removal also passes 0, as the later WITCH_GET_VASES and LAST_SWORD
		// removals do.
		Add(new EventQueue(eTYPE.REMOVE_ITEM, new RemoveItemData(	Data.eITEM.NONE, Data.eITEM_SUB.SECRET_FRUIT)),	id);										// リンゴを行動不能にする
		Add(new EventQueue(eTYPE.REMOVE_ITEM, new RemoveItemData(	Data.eITEM.NONE, Data.eITEM_SUB.SECRET_ROOM_WALL)),id);										// 壁を行動不能にする
		Add(new EventQueue(eTYPE.REMOVE_ITEM, new RemoveItemData(	Data.eITEM.NONE, Data.eITEM_SUB.WITCH_TREE_STABLE, 0)),	id);										// 木材を行動不能にする
		// HERO's trigger ids do not follow play order. TRIGGER_41 and TRIGGER_42 are queued
		// between TRIGGER_19 and TRIGGER_20, so the order of these Add calls, not the trigger
		// number, decides when each HERO step comes up.
		Add(new EventQueue(eTYPE.TRIGGER, new TriggerData(Character.eTYPE.HERO, Character.eTRIGGER_ID.TRIGGER_9)),			id);									// アクション完了
		
		// -------------------------------------------------------------------------------------------------------------
		Add(new EventQueue(Event.eTYPE.CAMERA_EFFECT_START, new CameraEffectData(ENDING_START_POS, 0.1f, 7), this),			id);
		// The camera size is set several times. The shared part sets 10 here, 8 before the island
		// old man scene, 10 again for the drunker, 8 for the memory room, and 9 with a second
		// argument of 0.02f. The normal tail sets 12; the true tail sets 12 and later 9. Both
		// release the size before Retry.
		Add(new EventQueue(Event.eTYPE.CAMERA_SIZE_FIX_ON, new CameraEffectData(10.0f)),									id);		// 「10」にカメラのサイズを固定化する
		Add(new EventQueue(Event.eTYPE.DELAY, 1.0f),																		id);		// 遅  延 → 一定時間処理を待つ
		Add(new EventQueue(Event.eTYPE.TRIGGER, new TriggerData(Character.eTYPE.WITCH, Character.eTRIGGER_ID.TRIGGER_2)),	id)	;	// アクション完了
		
		// -------------------------------------------------------------------------------------------------------------
		Add(new EventQueue(Event.eTYPE.DELAY, 1.0f),																		id);		// 遅  延 → 一定時間処理を待つ
		// WITCH_GET_VASES is the sub-item touched most in this method. It appears here with false,
		// then takes ITEM_ANIMATION steps 1, 2 and 4 and a REMOVE_ITEM with 0. It gets a second
		// APPEAR_ITEM with false and 3, and one more REMOVE_ITEM in each tail. All of these
		// address the same sub-item, so their relative order sets the states it passes through.
		Add(new EventQueue(Event.eTYPE.APPEAR_ITEM, new AppearItemData(	Data.eITEM.NONE, Data.eITEM_SUB.WITCH_GET_VASES, false)),id);										// 瓶  出現
		Add(new EventQueue(Event.eTYPE.ITEM_ANIMATION, new ItemAnimationData(Data.eITEM.NONE, Data.eITEM_SUB.WITCH_GET_VASES, 1)),id);										// 召喚装置のアニメーション
		
		// -------------------------------------------------------------------------------------------------------------
		Add(new EventQueue(Event.eTYPE.DELAY, 1.0f),			id);		// 遅  延 → 一定時間処理を待つ
		Add(new EventQueue(Event.eTYPE.TRIGGER, new TriggerData(Character.eTYPE.WITCH, Character.eTRIGGER_ID.TRIGGER_3)),	id);	// アクション完了
		// The two one-second delays on either side of WITCH's TRIGGER_3 put at least 2 seconds of
		// waiting between the vase animation 1 and HERO's TRIGGER_10.
		Add(new EventQueue(Event.eTYPE.DELAY, 1.0f),			id);		// 遅  延 → 一定時間処理を待つ
		Add(new EventQueue(Event.eTYPE.TRIGGER, new TriggerData(Character.eTYPE.HERO, Character.eTRIGGER_ID.TRIGGER_10)),		id);	// アクション完了
		
		// -------------------------------------------------------------------------------------------------------------
		Add(new EventQueue(Event.eTYPE.TRIGGER, new TriggerData(Character.eTYPE.WITCH, Character.eTRIGGER_ID.TRIGGER_4)),	id);	// アクション完了
		Add(new EventQueue(Event.eTYPE.ITEM_ANIMATION, new ItemAnimationData(Data.eITEM.NONE, Data.eITEM_SUB.WITCH_GET_VASES, 2), this),						id);	// 召喚装置のアニメーション
		// StopBGM and StopFireAll are queued before StartBGM(2), so the new track begins only
		// after both the earlier music and the fire sounds have been told to stop.
		Add(new EventQueue(Event.eTYPE.FUNC, new FuncData(StopBGM, -1)),						id);										// 世界の終焉 ( BGM停止 )
		Add(new EventQueue(Event.eTYPE.FUNC, new FuncData(StopFireAll, -1)),					id);										// 火の音停止
		Add(new EventQueue(Event.eTYPE.FUNC, new FuncData(StartBGM, 2)),						id);										// 世界の終焉 ( BGM再生 )

		// WITCH's TRIGGER_5 is followed by TRIGGER_10 for eight other characters from the opening
		// list. Only the WOODCUTTER entry passes false, matching its comment as a start rather
		// than a completion.
		Add(new EventQueue(Event.eTYPE.TRIGGER, new TriggerData(Character.eTYPE.WITCH		, Character.eTRIGGER_ID.TRIGGER_5 )),		id)	;			// アクション完了
		Add(new EventQueue(Event.eTYPE.TRIGGER, new TriggerData(Character.eTYPE.WOODCUTTER	, Character.eTRIGGER_ID.TRIGGER_10, false)),	id)	;			// アクション開始
		Add(new EventQueue(Event.eTYPE.TRIGGER, new TriggerData(Character.eTYPE.CAT_1		, Character.eTRIGGER_ID.TRIGGER_10)),		id)	;			// アクション完了
		Add(new EventQueue(Event.eTYPE.TRIGGER, new TriggerData(Character.eTYPE.BIRD_1		, Character.eTRIGGER_ID.TRIGGER_10)),		id)	;			// アクション完了
		Add(new EventQueue(Event.eTYPE.TRIGGER, new TriggerData(Character.eTYPE.TALL_FEMALE	, Character.eTRIGGER_ID.TRIGGER_10)),		id)	;			// アクション完了
		Add(new EventQueue(Event.eTYPE.TRIGGER, new TriggerData(Character.eTYPE.MOUSE		, Character.eTRIGGER_ID.TRIGGER_10)),		id)	;			// アクション完了
		Add(new EventQueue(Event.eTYPE.TRIGGER, new TriggerData(Character.eTYPE.RUNNING_BOY	, Character.eTRIGGER_ID.TRIGGER_10)),		id)	;			// アクション完了
		Add(new EventQueue(Event.eTYPE.TRIGGER, new TriggerData(Character.eTYPE.FROLIC_DOG	, Character.eTRIGGER_ID.TRIGGER_10)),		id)	;			// アクション完了
		Add(new EventQueue(Event.eTYPE.TRIGGER, new TriggerData(Character.eTYPE.ADOLESCENT_MOON, Character.eTRIGGER_ID.TRIGGER_10)),			id)	;			// アクション完了
		// The overlay set here is reverted by SetMaterialUndo after the exchange between the
		// island old man and HERO. Any step inserted between the two runs while the overlay is
		// still applied.
		Add(new EventQueue(Event.eTYPE.FUNC, new FuncData(SetMaterialOverlay)),					id);										// 魔方陣に重なるオブジェクトのマテリアルを、赤マテリアルに変更する
		Add(new EventQueue(Event.eTYPE.DELAY, 2.0f),			id);										// 遅  延 → 一定時間処理を待つ
		
		// -------------------------------------------------------------------------------------------------------------
		Add(new EventQueue(Event.eTYPE.REMOVE_ITEM, new RemoveItemData(	Data.eITEM.NONE, Data.eITEM_SUB.WITCH_GET_VASES, 0)),	id);						// 当たり判定を無効にする
		// WITCH_GATE appears with true and 2, while every WITCH_GET_VASES appearance in this
		// method passes false. The boolean and trailing number go straight into AppearItemData.
		Add(new EventQueue(Event.eTYPE.APPEAR_ITEM, new AppearItemData(	Data.eITEM.NONE, Data.eITEM_SUB.WITCH_GATE, true, 2)),	id);										// 大門  可視

		// Camera starts and ends are not strictly paired. This end and the next one follow single
		// starts, but after ENDING_1_POS four starts are queued in a row, and the next end is
		// queued inside each tail.
		Add(new EventQueue(Event.eTYPE.CAMERA_EFFECT_END, new CameraEffectData(), this),		id);				// カメラの移動「終了」★
		// The character type is cast to int because FuncData's second argument is an int here.
		// ShowCharacter and AddTimeArrow entries take the same cast.
		Add(new EventQueue(Event.eTYPE.FUNC, new FuncData(ShowCharacterWithSpeech, (int)Character.eTYPE.THIEF_2)),		id);										// キャラクター表示 ( 暖炉前 )
		Add(new EventQueue(Event.eTYPE.TRIGGER, new TriggerData(Character.eTYPE.HERO, Character.eTRIGGER_ID.TRIGGER_11)),	id);	// アクション完了
		Add(new EventQueue(Event.eTYPE.TRIGGER, new TriggerData(Character.eTYPE.THIEF_2, Character.eTRIGGER_ID.TRIGGER_10)),id)	;	// アクション完了
		Add(new EventQueue(Event.eTYPE.CAMERA_EFFECT_START, new CameraEffectData(ENDING_0_POS, 0.1f, 3), this),id)	;										// カメラスタート ( 盗賊 )

		// -------------------------------------------------------------------------------------------------------------
		Add(new EventQueue(Event.eTYPE.TRIGGER, new TriggerData(Character.eTYPE.THIEF_2, Character.eTRIGGER_ID.TRIGGER_11)),	id)	;			// アクション完了
		// HERO's TRIGGER_12 and a one-second delay come before ColorWhiteObj(1), so the objects
		// start turning white only after the thief's TRIGGER_11 and HERO's reply.
		Add(new EventQueue(Event.eTYPE.TRIGGER, new TriggerData(Character.eTYPE.HERO, Character.eTRIGGER_ID.TRIGGER_12)),		id)	;			// アクション完了
		Add(new EventQueue(Event.eTYPE.DELAY, 1.0f),			id)	;										// 遅  延 → 一定時間処理を待つ
		Add(new EventQueue(Event.eTYPE.FUNC, new FuncData(ColorWhiteObj, 1)),					id);										// オブジェクトの色を、白色にしていく
		Add(new EventQueue(Event.eTYPE.CAMERA_EFFECT_END, new CameraEffectData(), this),		id);				// カメラの移動「終了」★
		// Both characters are shown with speech before their TRIGGER_11 entries are queued.
		// TALL_FEMALE's trigger passes false, like WOODCUTTER's earlier one.
		Add(new EventQueue(Event.eTYPE.FUNC, new FuncData(ShowCharacterWithSpeech, (int)Character.eTYPE.WOODCUTTER)),			id);										// キャラクター表示 ( 魔女 口と眉 )
		Add(new EventQueue(Event.eTYPE.FUNC, new FuncData(ShowCharacterWithSpeech, (int)Character.eTYPE.TALL_FEMALE)),		id);										// キャラクター表示 ( 檻の中の魔女 )
		Add(new EventQueue(Event.eTYPE.TRIGGER, new TriggerData(Character.eTYPE.THIEF_2, Character.eTRIGGER_ID.TRIGGER_12)),id)		;	// アクション完了
		Add(new EventQueue(Event.eTYPE.TRIGGER, new TriggerData(Character.eTYPE.WOODCUTTER, Character.eTRIGGER_ID.TRIGGER_11)),	id)	;	// アクション完了
		Add(new EventQueue(Event.eTYPE.TRIGGER, new TriggerData(Character.eTYPE.TALL_FEMALE, Character.eTRIGGER_ID.TRIGGER_11, false)),id)					;				// アクション開始
		Add(new EventQueue(Event.eTYPE.TRIGGER, new TriggerData(Character.eTYPE.CAT_1, Character.eTRIGGER_ID.TRIGGER_11)),		id)	;			// アクション完了

		// -------------------------------------------------------------------------------------------------------------
		Add(new EventQueue(Event.eTYPE.CAMERA_SIZE_FIX_ON, new CameraEffectData(8.0f)),		id);				// カメラのサイズを「８」に固定化
		// The island old man and HERO alternate triggers in three pairs: 10 and 13, 11 and 14,
		// then 12 and 15. Reordering any of these six entries changes whose turn each line of the
		// exchange falls on.
		Add(new EventQueue(Event.eTYPE.FUNC, new FuncData(ShowCharacterWithSpeech, (int)Character.eTYPE.ISLAND_OLDMAN)), id);										// キャラクター表示 ( 目を覚ますマイユ )
		Add(new EventQueue(Event.eTYPE.TRIGGER, new TriggerData(Character.eTYPE.ISLAND_OLDMAN, Character.eTRIGGER_ID.TRIGGER_10)),id)		;// アクション完了
		Add(new EventQueue(Event.eTYPE.TRIGGER, new TriggerData(Character.eTYPE.HERO, Character.eTRIGGER_ID.TRIGGER_13)),		id)	;			// アクション完了
		Add(new EventQueue(Event.eTYPE.TRIGGER, new TriggerData(Character.eTYPE.ISLAND_OLDMAN, Character.eTRIGGER_ID.TRIGGER_11)),id)		;// アクション完了
		Add(new EventQueue(Event.eTYPE.TRIGGER, new TriggerData(Character.eTYPE.HERO, Character.eTRIGGER_ID.TRIGGER_14)),		id)	;			// アクション完了

		// -------------------------------------------------------------------------------------------------------------
		Add(new EventQueue(Event.eTYPE.TRIGGER, new TriggerData(Character.eTYPE.ISLAND_OLDMAN, Character.eTRIGGER_ID.TRIGGER_12)),id);	// アクション完了
		Add(new EventQueue(Event.eTYPE.TRIGGER, new TriggerData(Character.eTYPE.HERO, Character.eTRIGGER_ID.TRIGGER_15)),		id);					// アクション完了
		Add(new EventQueue(Event.eTYPE.DELAY, 2.0f),			id);										// 遅  延 → 一定時間処理を待つ
		// The 2-second delay after HERO's TRIGGER_15 precedes the material undo. The overlay is
		// therefore still in place for the whole old man exchange plus 2 seconds.
		Add(new EventQueue(Event.eTYPE.FUNC, new FuncData(SetMaterialUndo)),					id);										// 魔方陣に重なるオブジェクトのマテリアルを、元に戻す
		// SetBitmap(DRUNKER, 0) builds a flags value passed as a single int. Its meaning lies inside
		// SetSpeechColor.
		Add(new EventQueue(Event.eTYPE.FUNC, new FuncData(SetSpeechColor, Utils.SetBitmap((int)Character.eTYPE.DRUNKER, 0))),id);										// 吹き出しの色変化
		// ENDING_1_POS and ENDING_2_POS pass -1.0f where the other camera starts pass 0.1f. The
		// values go unchanged into CameraEffectData.
		Add(new EventQueue(Event.eTYPE.CAMERA_EFFECT_START, new CameraEffectData(ENDING_1_POS, -1.0f, 3), this),id);	// カメラスタート ( 暖炉 )

		// -------------------------------------------------------------------------------------------------------------
		Add(new EventQueue(Event.eTYPE.CAMERA_SIZE_FIX_ON, new CameraEffectData(10.0f)),		id);				// カメラのサイズを「10」に固定化
		// DRUNKER's TRIGGER_10 is queued before the entry that shows DRUNKER with speech. DRUNKER
		// and HERO then alternate 11 and 17, then 12 and 18.
		Add(new EventQueue(Event.eTYPE.TRIGGER, new TriggerData(Character.eTYPE.DRUNKER, Character.eTRIGGER_ID.TRIGGER_10)),	id);			// アクション完了
		Add(new EventQueue(Event.eTYPE.FUNC, new FuncData(ShowCharacterWithSpeech, (int)Character.eTYPE.DRUNKER)),		id);										// キャラクター表示 ( さまよう男ナムティエン )
		Add(new EventQueue(Event.eTYPE.TRIGGER, new TriggerData(Character.eTYPE.HERO, Character.eTRIGGER_ID.TRIGGER_17)),		id);					// アクション完了
		Add(new EventQueue(Event.eTYPE.TRIGGER, new TriggerData(Character.eTYPE.DRUNKER, Character.eTRIGGER_ID.TRIGGER_11)),id);			// アクション完了
		Add(new EventQueue(Event.eTYPE.TRIGGER, new TriggerData(Character.eTYPE.HERO, Character.eTRIGGER_ID.TRIGGER_18)),		id);					// アクション完了
		Add(new EventQueue(Event.eTYPE.TRIGGER, new TriggerData(Character.eTYPE.DRUNKER, Character.eTRIGGER_ID.TRIGGER_12)),id);			// アクション完了

		// -------------------------------------------------------------------------------------------------------------
		Add(new EventQueue(Event.eTYPE.ITEM_ANIMATION, new ItemAnimationData(Data.eITEM.DEMON_SUMMON_DOC, Data.eITEM_SUB.NONE, 1)), id);			// 召喚儀式のアニメーション
		Add(new EventQueue(Event.eTYPE.TRIGGER, new TriggerData(Character.eTYPE.HERO, Character.eTRIGGER_ID.TRIGGER_19)),	id);					// アクション完了
		// =============================================================================================================

		Add(new EventQueue(Event.eTYPE.TRIGGER, new TriggerData(Character.eTYPE.DRUNKER, Character.eTRIGGER_ID.TRIGGER_16, false)),id);				// アクション開始
		// Outdoor audio, the current BGM and sepia are all stopped before
		// SetWhiteDisplay(SetBitmap(1, 2)) is queued. That display is taken away again by
		// SetWhiteDisplay(SetBitmap(1, 0)) once the heartbeat has started.
		Add(new EventQueue(Event.eTYPE.FUNC, new FuncData(StopAudio, -1)),						id);										// 野外の物音停止
		Add(new EventQueue(Event.eTYPE.FUNC, new FuncData(StopBGM, -1)),						id);										// 不穏な理由停止
		Add(new EventQueue(Event.eTYPE.FUNC, new FuncData(SepiaOff, -1)),						id);										// セピア停止
		Add(new EventQueue(Event.eTYPE.FUNC, new FuncData(SetWhiteDisplay, Utils.SetBitmap(1, 2))),		id);								// 白黒ディスプレイ追加
		Add(new EventQueue(Event.eTYPE.TRIGGER, new TriggerData(Character.eTYPE.HERO, Character.eTRIGGER_ID.TRIGGER_41, false)),id);					// アクション開始

		// -------------------------------------------------------------------------------------------------------------
		Add(new EventQueue(Event.eTYPE.CAMERA_EFFECT_START, new CameraEffectData(ENDING_MEMORY_LAST, 0.1f, 3), this),id);		// カメラスタート ( 記憶の灯へ )
		// The agreement created here lives across the memory room camera move. It is destroyed
		// only after the LAST_SWORD removal, so steps between the two can still reach it.
		Add(new EventQueue(Event.eTYPE.FUNC, new FuncData(CreateLastAgreement, -1)),	id);								// 確認契約書を生成
		Add(new EventQueue(Event.eTYPE.TRIGGER, new TriggerData(Character.eTYPE.HERO, Character.eTRIGGER_ID.TRIGGER_42, false)),id);					// アクション開始

		Add(new EventQueue(Event.eTYPE.DELAY, 2.0f),			id);																		// 一時停止
		Add(new EventQueue(Event.eTYPE.FUNC, new FuncData(StartHeartBeat, -1)),	id);															// 心音を再生
		Add(new EventQueue(Event.eTYPE.FUNC, new FuncData(SetWhiteDisplay, Utils.SetBitmap(1, 0))),		id);										// 白黒ディスプレイ削除
		// The light created here is removed by DestroyLastLight after SACRIFICE_FEMALE is shown.
		// StopFireAudio(0) is queued earlier, before the black cover goes up.
		Add(new EventQueue(Event.eTYPE.FUNC, new FuncData(SetLastLight, -1)),	id);																// 記憶の灯を生成
		Add(new EventQueue(Event.eTYPE.CAMERA_SIZE_FIX_ON, new CameraEffectData(8.0f)),		id);												// カメラのサイズを「８」に固定化
		Add(new EventQueue(Event.eTYPE.CAMERA_EFFECT_START, new CameraEffectData(ENDING_2_POS, -1.0f, 7), this),id);										// カメラスタート  ( 記憶の間 )
		Add(new EventQueue(Event.eTYPE.TRIGGER, new TriggerData(Character.eTYPE.HERO, Character.eTRIGGER_ID.TRIGGER_20)),id);			// アクション開始

		// -------------------------------------------------------------------------------------------------------------
		Add(new EventQueue(Event.eTYPE.REMOVE_ITEM, new RemoveItemData(	Data.eITEM.NONE, Data.eITEM_SUB.LAST_SWORD, 0)), id);					// エメラルドの剣を行動不能にする
		Add(new EventQueue(Event.eTYPE.FUNC, new FuncData(DestroyLastAgreement, -1)),	id);										// 確認契約書を破壊
		Add(new EventQueue(Event.eTYPE.FUNC, new FuncData(StopFireAudio, 0)),	id);											// 記憶の灯の炎、停止
		Add(new EventQueue(Event.eTYPE.APPEAR_ITEM, new AppearItemData(	Data.eITEM.NONE, Data.eITEM_SUB.WITCH_GET_VASES, false, 3)),id);				// 火の間のエフェクト初期結果

		// The black cover goes up here; SetDispCoverFrontFadeout later fades it out and
		// SetDispCoverWhite follows. The delays between SetDispCoverBlack and SetDispCoverWhite
		// add up to 1 + 1 + 2 + 4 = 8 seconds, plus whatever time the WITCH trigger takes.
		Add(new EventQueue(Event.eTYPE.FUNC, new FuncData(SetDispCoverBlack, -1)),	id);											// 暗幕表示
		Add(new EventQueue(Event.eTYPE.DELAY, 1.0f),			id);																	// 一時停止
		Add(new EventQueue(Event.eTYPE.FUNC, new FuncData(ShowCharacterWithSpeech, (int)Character.eTYPE.SACRIFICE_FEMALE)),	id);								// キャラクター表示 ( 白い杖 )
		Add(new EventQueue(Event.eTYPE.TRIGGER, new TriggerData(Character.eTYPE.WITCH, Character.eTRIGGER_ID.TRIGGER_6)),id);					// アクション開始
		Add(new EventQueue(Event.eTYPE.FUNC, new FuncData(DestroyLastLight, -1)),	id);											// 記憶の灯 ( オブジェクト ) を削除
		Add(new EventQueue(Event.eTYPE.DELAY, 1.0f),			id);																	// 一時停止
		// SwordSound plays, then 2 seconds pass before StartBGM(4). The new track starts just
		// before the front cover fades.
		Add(new EventQueue(Event.eTYPE.FUNC, new FuncData(SwordSound, -1)),	id);													// 剣の音
		Add(new EventQueue(Event.eTYPE.DELAY, 2.0f),			id);																	// 一時停止
		Add(new EventQueue(Event.eTYPE.FUNC, new FuncData(StartBGM, 4)),	id);													// 最後の片翼
		Add(new EventQueue(Event.eTYPE.FUNC, new FuncData(SetDispCoverFrontFadeout, -1)),	id);									// 前の暗幕削除 ( FadeOut )
		Add(new EventQueue(Event.eTYPE.DELAY, 4.0f),			id);																	// 一時停止
		Add(new EventQueue(Event.eTYPE.FUNC, new FuncData(SetDispCoverWhite, -1)),	id);											// 暗幕表示 ( 白 )
		Add(new EventQueue(Event.eTYPE.DELAY, 2.0f),			id);																	// 一時停止
		Add(new EventQueue(Event.eTYPE.TRIGGER, new TriggerData(Character.eTYPE.WITCH, Character.eTRIGGER_ID.TRIGGER_7, false)),id);				// アクション開始
		// SetMagicArea steps 0 through 3 run in this order in the shared part, and step 4 is
		// queued only in the true-end tail. Step 0 is followed by a 5-second delay before HERO's
		// TRIGGER_21.
		Add(new EventQueue(Event.eTYPE.FUNC, new FuncData(SetMagicArea, 0)),	id);												// spell area ( 浄化 )
		Add(new EventQueue(Event.eTYPE.DELAY, 5.0f),			id);																	// 一時停止
		Add(new EventQueue(Event.eTYPE.TRIGGER, new TriggerData(Character.eTYPE.HERO, Character.eTRIGGER_ID.TRIGGER_21)),id);			// アクション開始
		Add(new EventQueue(Event.eTYPE.DELAY, 1.0f),			id);																	// 一時停止
		// This is the only camera-size entry with two arguments, 9f and 0.02f. The others pass a
		// single size.
		Add(new EventQueue(Event.eTYPE.CAMERA_SIZE_FIX_ON, new CameraEffectData(9f, 0.02f)),		id);									// カメラのサイズを「９.０」に固定化

		Add(new EventQueue(Event.eTYPE.FUNC, new FuncData(StartFireAudio, -1)),	id);												// 火の音
		// The white cover queued earlier fades out only after StartFireAudio. Fire sound therefore
		// begins while the screen is still white.
		Add(new EventQueue(Event.eTYPE.FUNC, new FuncData(SetDispCoverWhiteFadeout, -1)),	id);									// 後の暗幕削除 ( 白 FadeOut )
		Add(new EventQueue(Event.eTYPE.FUNC, new FuncData(SetMagicArea, 1)),	id);												// spell area ( 浄化 )
		Add(new EventQueue(Event.eTYPE.TRIGGER, new TriggerData(Character.eTYPE.WITCH, Character.eTRIGGER_ID.TRIGGER_8)),	id);				// アクション完了
		Add(new EventQueue(Event.eTYPE.TRIGGER, new TriggerData(Character.eTYPE.HERO, Character.eTRIGGER_ID.TRIGGER_22)),		id);					// アクション完了
		Add(new EventQueue(Event.eTYPE.FUNC, new FuncData(SetMagicArea, 2)),	id);												// spell area ( 咲かす )
		// Vase animation 4 sits between spell-area steps 2 and 3, with a one-second delay on each
		// side of step 3.
		Add(new EventQueue(Event.eTYPE.ITEM_ANIMATION, new ItemAnimationData(Data.eITEM.NONE, Data.eITEM_SUB.WITCH_GET_VASES, 4), this), id);		// 魔女の杖隠す
		Add(new EventQueue(Event.eTYPE.DELAY, 1.0f),			id);																	// 一時停止
		Add(new EventQueue(Event.eTYPE.FUNC, new FuncData(SetMagicArea, 3)),	id);												// spell area  ( 待機 )
		Add(new EventQueue(Event.eTYPE.DELAY, 1.0f),			id);																	// 一時停止
		Add(new EventQueue(Event.eTYPE.TRIGGER, new TriggerData(Character.eTYPE.DRUNKER, Character.eTRIGGER_ID.TRIGGER_13)),	id);					// アクション開始
		// The last shared camera start targets ENDING_3_POS. DRUNKER's TRIGGER_13 comes before it,
		// and the HERO/DRUNKER pairs 23, 14 and 24 come after it. These are the final shared steps
		// before the tails.
		Add(new EventQueue(Event.eTYPE.CAMERA_EFFECT_START, new CameraEffectData(ENDING_3_POS, 0.1f, 7)),						id);	// カメラスタート ( さまよえる男 )
		Add(new EventQueue(Event.eTYPE.TRIGGER, new TriggerData(Character.eTYPE.HERO, Character.eTRIGGER_ID.TRIGGER_23)),id);			// アクション開始
		Add(new EventQueue(Event.eTYPE.TRIGGER, new TriggerData(Character.eTYPE.DRUNKER, Character.eTRIGGER_ID.TRIGGER_14)),	id);					// アクション開始
		Add(new EventQueue(Event.eTYPE.TRIGGER, new TriggerData(Character.eTYPE.HERO, Character.eTRIGGER_ID.TRIGGER_24)),id);			// アクション開始
		// -------------------------------------------------------------------------------------------------------------
		bool firstClear = false;	// 最初のクリア ( 新規記録しない )
		bool newEnding	= false;	// 普通のエンディング ( 新規記録しない )
		// A zero count of EMERALD_SWORD in saved data selects the normal-end tail. Any other
		// value, including a negative one, selects the true-end tail.
		if(0 == o.d.Item(Data.eITEM.EMERALD_SWORD))
		{
			Add(new EventQueue(Event.eTYPE.TRIGGER, new TriggerData(Character.eTYPE.DRUNKER, Character.eTRIGGER_ID.TRIGGER_15)),	id);				// アクション開始
			// Both tails repeat the WITCH_GET_VASES removal with 0 right after their first DRUNKER
			// trigger.
			Add(new EventQueue(Event.eTYPE.REMOVE_ITEM, new RemoveItemData(Data.eITEM.NONE, Data.eITEM_SUB.WITCH_GET_VASES, 0)),	id);				// 当たり判定を無効にする
			Add(new EventQueue(Event.eTYPE.TRIGGER, new TriggerData(Character.eTYPE.HERO, Character.eTRIGGER_ID.TRIGGER_25)),	id);					// アクション開始
			Add(new EventQueue(Event.eTYPE.DELAY, 1.0f), id);																			// 一時停止
			// After the black cover fades in, 2 seconds pass and all characters are hidden with 2.
			// Three more seconds pass before the camera size is set to 12, so 5 seconds of delay
			// separate the cover from the first credits.
			Add(new EventQueue(Event.eTYPE.FUNC, new FuncData(SetDispCoverBlackFadein, -1)), id);										// 暗幕表示 ( Fadein )

			Add(new EventQueue(Event.eTYPE.DELAY, 2.0f), id);																			// 一時停止
			Add(new EventQueue(Event.eTYPE.FUNC, new FuncData(SetHideAllCharacter, 2)), id);												// すべてのキャラクターを演出に備えて隠す
			Add(new EventQueue(Event.eTYPE.DELAY, 3.0f), id);																			// 一時停止
			Add(new EventQueue(Event.eTYPE.CAMERA_SIZE_FIX_ON, new CameraEffectData(12)), id);											// カメラを「12」に固定化
			// Endroll(0) is followed by the camera end and HERO's NORMAL_END_1. The 7-second delay
			// then precedes EndrollClear, so the first credits last at least 7 seconds plus the
			// time those entries take.
			Add(new EventQueue(Event.eTYPE.FUNC, new FuncData(Endroll, 0)), id);															// エンドロール表示
			Add(new EventQueue(Event.eTYPE.CAMERA_EFFECT_END, new CameraEffectData(), this), id);										// カメラの移動を終了

			Add(new EventQueue(Event.eTYPE.TRIGGER, new TriggerData(Character.eTYPE.HERO, Character.eTRIGGER_ID.NORMAL_END_1)),		id);		// アクション完了
			Add(new EventQueue(Event.eTYPE.DELAY, 7.0f), id);																			// 一時停止
			Add(new EventQueue(Event.eTYPE.FUNC, new FuncData(EndrollClear, -1)), id);													// エンドロール消去

			Add(new EventQueue(Event.eTYPE.DELAY, 3.0f), id);																			// 一時停止
			// SetDispCoverClear(10) comes 3 seconds after the first credits are cleared. Both
			// tails pass 10 at this point, and the true tail later also passes 1.
			Add(new EventQueue(Event.eTYPE.FUNC, new FuncData(SetDispCoverClear, 10)), id);												// 暗幕削除 ( ConnectText 演出 )
			Add(new EventQueue(Event.eTYPE.TRIGGER, new TriggerData(Character.eTYPE.HERO, Character.eTRIGGER_ID.NORMAL_END_2)),		id);		// アクション完了

			Add(new EventQueue(Event.eTYPE.DELAY, 2.0f), id);																			// 一時停止
			Add(new EventQueue(Event.eTYPE.FUNC, new FuncData(SetDispCoverBlack, -1)), id);												// 暗幕表示 ( Fadein )
			// The second credits, Endroll(1), are shown on a black cover for at least 6 seconds
			// before they are cleared.
			Add(new EventQueue(Event.eTYPE.FUNC, new FuncData(Endroll, 1)), id);															// エンドロール表示
			Add(new EventQueue(Event.eTYPE.DELAY, 6.0f), id);																			// 一時停止
			Add(new EventQueue(Event.eTYPE.FUNC, new FuncData(EndrollClear, -1)), id);													// エンドロール削除

			Add(new EventQueue(Event.eTYPE.DELAY, 3.0f), id);																			// 一時停止
			// The normal tail calls End(6) and the true tail End(7); the SET_EVENT entries also
			// differ, with NORMAL_END here and TRUE_END there.
			Add(new EventQueue(Event.eTYPE.FUNC, new FuncData(End, 6)), id);																// エンディング終了
			
			Add(new EventQueue(Event.eTYPE.TRIGGER, new TriggerData(Character.eTYPE.HERO, Character.eTRIGGER_ID.TRIGGER_LAST)), id);	// アクション終了 ( ※ 処理順番は早いが処理は遅い )
			// Here SET_EVENT is queued after TRIGGER_LAST and before the achievement and save
			// entries. In the true tail, SET_EVENT follows End(7) directly and TRIGGER_LAST comes
			// after the save.
			Add(new EventQueue(Event.eTYPE.SET_EVENT, new SetData(Character.eTYPE.IGNORE, 1, Data.eEVENT.NORMAL_END)), id);

			// ---------------------------------------------------------------------------------------------------------
			if(0 == o.d.Achievement(Data.eACHIEVEMENT.FIRST_CLEAR))
			{
				// A zero from o.d.Achievement is treated as not yet earned. The DATA entry is
				// queued and firstClear is set, so the matching INFO entry is appended at the very
				// end of the queue.
				Add(new EventQueue(Event.eTYPE.ACHIEVEMENT, new AchievementData(Data.eACHIEVEMENT.FIRST_CLEAR, AchievementData.eTYPE.DATA)), id);

				firstClear = true;
			}
			// This check is independent of the FIRST_CLEAR one. On a first run with neither
			// achievement earned, both DATA entries are queued, and INFO entries for NORMAL_END
			// and then FIRST_CLEAR close the queue.
			if(0 == o.d.Achievement(Data.eACHIEVEMENT.NORMAL_END))
			{
				Add(new EventQueue(Event.eTYPE.ACHIEVEMENT, new AchievementData(Data.eACHIEVEMENT.NORMAL_END, AchievementData.eTYPE.DATA)), id);

				newEnding = true;
			}
			// CharacterReg is queued only in this tail, before the ending is saved.
			Add(new EventQueue(Event.eTYPE.FUNC, new FuncData(CharacterReg, 34)), id);							// すべてのキャラクターを登録する
			// NORMAL_END and TRUE_END, in the true branch, are the arguments that tell the two endings
			// apart when the ending event is saved. They must stay distinct.
			Add(new EventQueue(Event.eTYPE.FUNC, new FuncData(SaveEndingEvent, (int)Data.eEVENT.NORMAL_END)), id);						// 終了までのイベントを保存する
			// The camera size released here is the 12 set after the black cover. It is released
			// before Retry.
			Add(new EventQueue(Event.eTYPE.CAMERA_SIZE_FIX_OFF, new CameraEffectData()), id);					// カメラのサイズ固定解除
			Add(new EventQueue(Event.eTYPE.FUNC, new FuncData(Retry, -1)), id);
			// Five seconds pass between Retry and ShowUI(1) in this tail. The true tail spends 3 +
			// 3 = 6 seconds there, with a BGM restart in between.
			Add(new EventQueue(Event.eTYPE.DELAY, 5.0f), id);													// 一時停止
			Add(new EventQueue(Event.eTYPE.FUNC, new FuncData(ShowUI, 1)), id);							// UI表示

			Add(new EventQueue(Event.eTYPE.FUNC, new FuncData(SetUIBand, 1)), id);							// オプションボタンの効果を解除する
			Add(new EventQueue(Event.eTYPE.DELAY, 1.0f), id);													// 一時停止

			// The NORMAL_END notice is queued after the UI returns and a further one-second delay.
			// It uses the flag set above, not a fresh achievement read.
			if(newEnding)																							// 初めて通常エンディングを見た場合(眠りし太.. ＋ 黒いレポート)
			{
				Add(new EventQueue(Event.eTYPE.ACHIEVEMENT, new AchievementData(Data.eACHIEVEMENT.NORMAL_END, AchievementData.eTYPE.INFO)), id);
			}
		}
		// -------------------------------------------------------------------------------------------------------------
		else
		{
			// The true-end tail opens with DRUNKER's TRIGGER_17 and HERO's TRIGGER_36 in place of
			// TRIGGER_15 and TRIGGER_25.
			Add(new EventQueue(Event.eTYPE.TRIGGER, new TriggerData(Character.eTYPE.DRUNKER, Character.eTRIGGER_ID.TRIGGER_17)),	id);				// アクション開始
			Add(new EventQueue(Event.eTYPE.REMOVE_ITEM, new RemoveItemData(Data.eITEM.NONE, Data.eITEM_SUB.WITCH_GET_VASES, 0)),	id);				// 当たり判定を無効にする
			Add(new EventQueue(Event.eTYPE.TRIGGER, new TriggerData(Character.eTYPE.HERO, Character.eTRIGGER_ID.TRIGGER_36)),		id);					// アクション開始
			// SetWhiteDisplay(SetBitmap(0, 1)) is taken away by SetWhiteDisplay(SetBitmap(0, 0))
			// further down. At least 0.5 + 2 = 2.5 seconds of delay lie between them, around the
			// slash, the triggers and the audio stops.
			Add(new EventQueue(Event.eTYPE.FUNC, new FuncData(SetWhiteDisplay, Utils.SetBitmap(0, 1))),		id);								// 白黒ディスプレイ追加
			Add(new EventQueue(Event.eTYPE.FUNC, new FuncData(SlashEmeraldSword, -1)), id);												// 剣を引く演出
			Add(new EventQueue(Event.eTYPE.DELAY, 0.5f), id);																			// 一時停止
			Add(new EventQueue(Event.eTYPE.TRIGGER, new TriggerData(Character.eTYPE.HERO, Character.eTRIGGER_ID.TRIGGER_37)),		id);					// アクション開始
			Add(new EventQueue(Event.eTYPE.TRIGGER, new TriggerData(Character.eTYPE.DRUNKER, Character.eTRIGGER_ID.TRIGGER_18)),	id);					// アクション開始
			// StopFireAudio(0) is queued a second time in this tail, followed by stopping the
			// track started with StartBGM(4).
			Add(new EventQueue(Event.eTYPE.FUNC, new FuncData(StopFireAudio, 0)), id);													// 灯の炎を停止
			Add(new EventQueue(Event.eTYPE.FUNC, new FuncData(StopBGM, -1)), id);														// 最後の片翼 ( BGM停止 )
			Add(new EventQueue(Event.eTYPE.DELAY, 2.0f), id);																			// 一時停止
			Add(new EventQueue(Event.eTYPE.FUNC, new FuncData(SetWhiteDisplay, Utils.SetBitmap(0, 0))), id);								// 白黒ディスプレイ削除
			Add(new EventQueue(Event.eTYPE.DELAY, 2.0f), id);																			// 一時停止
			Add(new EventQueue(Event.eTYPE.TRIGGER, new TriggerData(Character.eTYPE.DRUNKER, Character.eTRIGGER_ID.TRIGGER_19)),	id);					// アクション開始
			// The Asmodeus burn goes through three steps in this tail: it is set here, unset after
			// the character lineup, and removed after the second credits.
			Add(new EventQueue(Event.eTYPE.FUNC, new FuncData(SetAsmodeusBurn, -1)), id);												// アスモデウスの設定に黒い炎を設定
			Add(new EventQueue(Event.eTYPE.TRIGGER, new TriggerData(Character.eTYPE.HERO, Character.eTRIGGER_ID.TRIGGER_38)),id);			// アクション開始
			// The 8-second delay after HERO's TRIGGER_38 is the longest pause before the camera
			// size 12 and the camera end.
			Add(new EventQueue(Event.eTYPE.DELAY, 8.0f), id);																			// 一時停止
			Add(new EventQueue(Event.eTYPE.CAMERA_SIZE_FIX_ON, new CameraEffectData(12)), id);											// カメラを「12」に固定化
			Add(new EventQueue(Event.eTYPE.CAMERA_EFFECT_END, new CameraEffectData(), this), id);										// カメラの移動を終了

			// The four time arrows use the same characters as the first four ShowCharacter entries
			// below, in the same order.
			Add(new EventQueue(Event.eTYPE.FUNC, new FuncData(SetHideAllCharacter, 2)), id);												// 登場キャラクターを退場
			// Four time arrows are added for MATURE_MOTHER, LITTLE_GIRL, WITCH and FEMALE_STRONG, the
			// same as the first four characters shown next. The two lists are kept in matching order.
			Add(new EventQueue(Event.eTYPE.FUNC, new FuncData(AddTimeArrow, (int)Character.eTYPE.MATURE_MOTHER)), id);													// 時を刻む
			Add(new EventQueue(Event.eTYPE.FUNC, new FuncData(AddTimeArrow, (int)Character.eTYPE.LITTLE_GIRL)), id);													// 時を刻む
			Add(new EventQueue(Event.eTYPE.FUNC, new FuncData(AddTimeArrow, (int)Character.eTYPE.WITCH)), id);													// 時を刻む
			Add(new EventQueue(Event.eTYPE.FUNC, new FuncData(AddTimeArrow, (int)Character.eTYPE.FEMALE_STRONG)), id);													// 時を刻む
			// These entries use ShowCharacter without speech, unlike the ShowCharacterWithSpeech
			// entries of the shared part.
			Add(new EventQueue(Event.eTYPE.FUNC, new FuncData(ShowCharacter, (int)Character.eTYPE.MATURE_MOTHER)), id);													// キャラクター表示 ( レンガ職人 )
			Add(new EventQueue(Event.eTYPE.FUNC, new FuncData(ShowCharacter, (int)Character.eTYPE.LITTLE_GIRL)), id);													// キャラクター表示 ( 祝福の開発者 )
			Add(new EventQueue(Event.eTYPE.FUNC, new FuncData(ShowCharacter, (int)Character.eTYPE.WITCH)), id);													// キャラクター表示 ( マイユの母 )
			Add(new EventQueue(Event.eTYPE.FUNC, new FuncData(ShowCharacter, (int)Character.eTYPE.FEMALE_STRONG)), id);													// キャラクター表示 ( 楽し気な少年 )
			Add(new EventQueue(Event.eTYPE.FUNC, new FuncData(ShowCharacter, (int)Character.eTYPE.TALL_FEMALE)), id);													// キャラクター表示 ( 真実を求める魔女 )
			Add(new EventQueue(Event.eTYPE.FUNC, new FuncData(ShowCharacter, (int)Character.eTYPE.CAT_1)), id);													// キャラクター表示 ( 牢獄の魔女 )
			Add(new EventQueue(Event.eTYPE.APPEAR_ITEM, new AppearItemData(	Data.eITEM.NONE, Data.eITEM_SUB.WITCH_TREE, true, 0)), id);		// 初期位置２表示 ( 木２ )

			// BIRD_1 runs TRIGGER_10 through TRIGGER_15 in this tail, in order, spread between the
			// character lineup, the credits and the spell area step 4.
			Add(new EventQueue(Event.eTYPE.TRIGGER, new TriggerData(Character.eTYPE.BIRD_1, Character.eTRIGGER_ID.TRIGGER_10)),	id);					// アクション完了
			Add(new EventQueue(Event.eTYPE.TRIGGER, new TriggerData(Character.eTYPE.BIRD_1, Character.eTRIGGER_ID.TRIGGER_11)),	id);					// アクション完了
			Add(new EventQueue(Event.eTYPE.TRIGGER, new TriggerData(Character.eTYPE.MATURE_MOTHER, Character.eTRIGGER_ID.TRIGGER_10)),id);			// アクション完了
			Add(new EventQueue(Event.eTYPE.TRIGGER, new TriggerData(Character.eTYPE.LITTLE_GIRL, Character.eTRIGGER_ID.TRIGGER_10)),	id);				// アクション完了
			Add(new EventQueue(Event.eTYPE.TRIGGER, new TriggerData(Character.eTYPE.TALL_FEMALE, Character.eTRIGGER_ID.TRIGGER_20, false)),id);			// アクション開始
			Add(new EventQueue(Event.eTYPE.TRIGGER, new TriggerData(Character.eTYPE.CAT_1, Character.eTRIGGER_ID.TRIGGER_12)),		id);				// アクション完了


			// ---------------------------------------------------------------------------------------------------------
			// BGM 開始
			Add(new EventQueue(Event.eTYPE.FUNC, new FuncData(StartQuickBGM, 9)), id);													// 終末の序曲
			Add(new EventQueue(Event.eTYPE.FUNC, new FuncData(UnsetAsmodeusBurn, -1)), id);												// アスモデウスの設定に黒い炎を解除
			Add(new EventQueue(Event.eTYPE.FUNC, new FuncData(HideAllSpeech, -1)), id);													// すべての吹き出しを非表示にする
			Add(new EventQueue(Event.eTYPE.TRIGGER, new TriggerData(Character.eTYPE.BIRD_1, Character.eTRIGGER_ID.TRIGGER_12)),	id);					// アクション完了
			Add(new EventQueue(Event.eTYPE.FUNC, new FuncData(SetDispCoverBlackFadein, -1)), id);										// 暗幕表示 ( Fadein )
			// The 2-second and 3-second delays in a row give 5 seconds after the black cover fades
			// in before Endroll(0).
			Add(new EventQueue(Event.eTYPE.DELAY, 2.0f), id);																			// 一時停止
			Add(new EventQueue(Event.eTYPE.DELAY, 3.0f), id);																			// 一時停止
			Add(new EventQueue(Event.eTYPE.FUNC, new FuncData(Endroll, 0)), id);															// エンドロール表示
			Add(new EventQueue(Event.eTYPE.DELAY, 5.0f), id);																			// 一時停止
			// The first credits are cleared after 5 seconds, and the cover is removed with 10
			// right after, with no delay between the two.
			Add(new EventQueue(Event.eTYPE.FUNC, new FuncData(EndrollClear, -1)), id);													// エンドロール削除
			Add(new EventQueue(Event.eTYPE.FUNC, new FuncData(SetDispCoverClear, 10)), id);												// 暗幕削除 ( ConnectText 演出 )
			Add(new EventQueue(Event.eTYPE.FUNC, new FuncData(ShowCharacter, (int)Character.eTYPE.FROLIC_DOG)), id);													// キャラクター表示 ( 楽し気な成人男性 )
			Add(new EventQueue(Event.eTYPE.FUNC, new FuncData(ShowCharacter, (int)Character.eTYPE.ADOLESCENT_MOON)), id);													// キャラクター表示 ( エウロペ大学の教授 )
			Add(new EventQueue(Event.eTYPE.FUNC, new FuncData(ShowCharacter, (int)Character.eTYPE.RUNNING_BOY)), id);													// キャラクター表示 ( 成長した記憶の子供 )
			Add(new EventQueue(Event.eTYPE.TRIGGER, new TriggerData(Character.eTYPE.BIRD_1, Character.eTRIGGER_ID.TRIGGER_13)),	id)	;				// アクション完了
			Add(new EventQueue(Event.eTYPE.TRIGGER, new TriggerData(Character.eTYPE.ADOLESCENT_MOON, Character.eTRIGGER_ID.TRIGGER_12)),id)	;			// アクション完了
			Add(new EventQueue(Event.eTYPE.TRIGGER, new TriggerData(Character.eTYPE.FEMALE_STRONG, Character.eTRIGGER_ID.TRIGGER_10)),id)	;			// アクション完了
			Add(new EventQueue(Event.eTYPE.TRIGGER, new TriggerData(Character.eTYPE.FROLIC_DOG, Character.eTRIGGER_ID.TRIGGER_11)),	id);				// アクション完了
			// SACRIFICE_FEMALE was brought in by ShowCharacterWithSpeech in the shared part and
			// gets its TRIGGER_10 only in this tail.
			Add(new EventQueue(Event.eTYPE.TRIGGER, new TriggerData(Character.eTYPE.SACRIFICE_FEMALE, Character.eTRIGGER_ID.TRIGGER_10)),id);			// アクション完了
			Add(new EventQueue(Event.eTYPE.TRIGGER, new TriggerData(Character.eTYPE.RUNNING_BOY, Character.eTRIGGER_ID.TRIGGER_11)),id);			// アクション完了
			Add(new EventQueue(Event.eTYPE.TRIGGER, new TriggerData(Character.eTYPE.BIRD_1, Character.eTRIGGER_ID.TRIGGER_14)),	id);					// アクション開始
			Add(new EventQueue(Event.eTYPE.FUNC, new FuncData(SetDispCoverBlack, -1)), id);												// 暗幕表示 ( Fadein )
			Add(new EventQueue(Event.eTYPE.FUNC, new FuncData(Endroll, 1)), id);															// エンドロール表示
			Add(new EventQueue(Event.eTYPE.DELAY, 4.0f), id);																			// 一時停止
			// The second credits here last at least 4 seconds, against 6 in the normal tail.
			Add(new EventQueue(Event.eTYPE.FUNC, new FuncData(EndrollClear, -1)), id);													// エンドロール削除
																																		// ---------------------
			Add(new EventQueue(Event.eTYPE.CAMERA_SIZE_FIX_ON, new CameraEffectData(9)), id);											// カメラを「９」に固定化
			// Five seconds pass after the camera size 9 is set before the Asmodeus burn is
			// removed.
			Add(new EventQueue(Event.eTYPE.DELAY, 5.0f), id);																			// 一時停止
			Add(new EventQueue(Event.eTYPE.FUNC, new FuncData(RemoveAsmodeusBurn, -1)), id);												// アスモデウスの設定を黒い炎を削除

			// Spell-area step 4 comes only here, after steps 0 to 3 in the shared part.
			Add(new EventQueue(Event.eTYPE.FUNC, new FuncData(SetMagicArea, 4)), id);													// spell area ( 繋がる )
			Add(new EventQueue(Event.eTYPE.TRIGGER, new TriggerData(Character.eTYPE.HERO, Character.eTRIGGER_ID.TRUE_END_1)),		id);				// アクション完了
			Add(new EventQueue(Event.eTYPE.TRIGGER, new TriggerData(Character.eTYPE.BIRD_1, Character.eTRIGGER_ID.TRIGGER_15)),	id);					// アクション完了
			// SetDispCoverClear is passed 1 here, where the post-credits clear passed 10.
			Add(new EventQueue(Event.eTYPE.FUNC, new FuncData(SetDispCoverClear, 1)), id);												// 暗幕削除
																																		// ---------------------------------
			Add(new EventQueue(Event.eTYPE.FUNC, new FuncData(CastleMorning, -1)), id);													// 朝 
			Add(new EventQueue(Event.eTYPE.DELAY, 3.0f), id);																			// 一時停止
			// The BGM fade-out is followed by 15 seconds, HERO's TRUE_END_2 and another 11
			// seconds. That puts 26 seconds of delay before the black cover and End(7).
			Add(new EventQueue(Event.eTYPE.FUNC, new FuncData(FadeoutBGM, -1)), id);														// BGM をフェードアウト処理する
			Add(new EventQueue(Event.eTYPE.DELAY, 15.0f), id);																			// 一時停止
			Add(new EventQueue(Event.eTYPE.TRIGGER, new TriggerData(Character.eTYPE.HERO, Character.eTRIGGER_ID.TRUE_END_2)),		id);				// アクション完了
			Add(new EventQueue(Event.eTYPE.DELAY, 11.0f), id);																			// 一時停止
			Add(new EventQueue(Event.eTYPE.FUNC, new FuncData(SetDispCoverBlack, -1)), id);												// 暗幕表示 ( Fadein )
			Add(new EventQueue(Event.eTYPE.DELAY, 1.0f), id);																			// 一時停止
			Add(new EventQueue(Event.eTYPE.FUNC, new FuncData(End, 7)), id);																// エンディング終了
			// SET_EVENT records TRUE_END here, directly after End(7) and before the achievement
			// checks.
			Add(new EventQueue(Event.eTYPE.SET_EVENT, new SetData(Character.eTYPE.IGNORE, 1, Data.eEVENT.TRUE_END)), id);
			// ---------------------------------------------------------------------------------------------------------
			if(0 == o.d.Achievement(Data.eACHIEVEMENT.FIRST_CLEAR))
			{
				// This repeats the FIRST_CLEAR check of the normal tail. Only one tail runs per
				// call, so FIRST_CLEAR gets at most one DATA entry.
				Add(new EventQueue(Event.eTYPE.ACHIEVEMENT, new AchievementData(Data.eACHIEVEMENT.FIRST_CLEAR, AchievementData.eTYPE.DATA)), id);

				firstClear = true;
			}
			// Only the TRUE_END achievement is checked here; NORMAL_END is neither checked nor
			// recorded in this tail.
			if(0 == o.d.Achievement(Data.eACHIEVEMENT.TRUE_END))
			{
				Add(new EventQueue(Event.eTYPE.ACHIEVEMENT, new AchievementData(Data.eACHIEVEMENT.TRUE_END, AchievementData.eTYPE.DATA)), id);

				// This reuses newEnding for the true ending, so in this branch the flag means
				// "TRUE_END is new". The INFO notice just below reads it the same way.
				newEnding = true;
			}
			// The true-end save is queued before TRIGGER_LAST and the camera release. This tail
			// has no CharacterReg entry.
			Add(new EventQueue(Event.eTYPE.FUNC, new FuncData(SaveEndingEvent, (int)Data.eEVENT.TRUE_END)), id);									// 終了までのイベントを保存する

			Add(new EventQueue(Event.eTYPE.TRIGGER, new TriggerData(Character.eTYPE.HERO, Character.eTRIGGER_ID.TRIGGER_LAST)), id);	// アクション終了 ( ※ 処理順番は早いが処理は遅い )
			Add(new EventQueue(Event.eTYPE.CAMERA_SIZE_FIX_OFF, new CameraEffectData()), id);					// カメラのサイズ固定解除
			Add(new EventQueue(Event.eTYPE.FUNC, new FuncData(Retry, -1)), id);
			Add(new EventQueue(Event.eTYPE.DELAY, 3.0f), id);													// 一時停止
			// The BGM is stopped and StartBGM(9) queued after Retry. The normal tail has no music
			// change at this point.
			Add(new EventQueue(Event.eTYPE.FUNC, new FuncData(StopBGM, -1)),id);									// BGM リセット
			Add(new EventQueue(Event.eTYPE.FUNC, new FuncData(StartBGM, 9)),id);									// 反芻する追憶
			Add(new EventQueue(Event.eTYPE.DELAY, 3.0f), id);													// 一時停止
			Add(new EventQueue(Event.eTYPE.FUNC, new FuncData(ShowUI, 1)), id);									// UI表示
			Add(new EventQueue(Event.eTYPE.FUNC, new FuncData(SetUIBand, 1)), id);								// オプションボタンの効果を解除する
			
			// The TRUE_END notice follows SetUIBand(1) directly. The normal tail waits one second
			// at the same point.
			if(newEnding)															// 初めて「真実のエンディング」を見た場合(永遠に時を刻む塔 ＋ 置かれてたノート)
			{
				Add(new EventQueue(Event.eTYPE.ACHIEVEMENT, new AchievementData(Data.eACHIEVEMENT.TRUE_END, AchievementData.eTYPE.INFO)), id);
			}
		}

		// The FIRST_CLEAR notice is appended after either tail, so it is always the last entry
		// when queued. It follows the ending's own notice when both are new.
		if(firstClear)																								// 初めて「クリア」した場合(エウロペイの歩き方)
		{
			Add(new EventQueue(Event.eTYPE.ACHIEVEMENT, new AchievementData(Data.eACHIEVEMENT.FIRST_CLEAR, AchievementData.eTYPE.INFO)), id);
		}
		// The same id returned by the opening Add is returned whichever tail was chosen.
		return id;
	}
}
