/*
 * Builds and starts a queued sequence of story steps for one requested event. OccurEvent switches
 * on the event and checks saved progress through o.d: event values, item and rope counts, keys,
 * achievements and registered characters. When a case's check passes, its first Add takes the
 * event and returns an id, and each later Add passes that id to queue one step: UI, camera, music,
 * trigger, narration, item or stored value. After the switch, a built sequence gets an INVOKE step
 * for the caller when one was passed, and Execute(id) decides the result; with nothing built the
 * method returns false.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/*!
@brief イベントを管理するクラス
*/
public partial class Event : Module
{
	/*! 
	@brief イベントを発生させる
	@param[in] events		イベント名
	@param[in] _invoker		イベントを呼び出したオブジェクトのポインタ
	@param[in] type			キャラクターのタイプ
	@param[in] narration_id	ナレーションID
	@param[in] item			アイテム名
	@param[in] item_sub		アイテム名（派生）
	@return					成功
	*/
	public bool OccurEvent(Data.eEVENT events, Module _invoker = null, Character.eTYPE type = Character.eTYPE.IGNORE, int narration_id = -1, Data.eITEM item = Data.eITEM.NONE, Data.eITEM_SUB item_sub = Data.eITEM_SUB.NONE)
	{
		// Sentinel meaning that no sequence was built. A case whose check passes overwrites it
		// with the value returned by its first Add. A case whose check fails, and the default
		// branch, leave it at -1, so the tail of the method skips Execute and returns false.
		int id = -1;

		// Each case builds either one sequence or nothing. Its first Add passes the event as the
		// second argument and keeps the returned value as id. Every later Add passes id, so the
		// order of Add calls in the source is the order in which the steps are queued. Every o.d,
		// o.map and o.character read inside a case is evaluated now, while the sequence is built,
		// not when its steps later run.
		switch (events)
		{

		// プロローグ
		case Data.eEVENT.PROLOGUE:
			// The prologue is queued only while this event's own value reads 0. It has no time
			// control and no character list, and its one step is a SET_EVENT carrying value 1 with
			// eEVENT.NONE.
			if (o.d.Event(events) == 0)
			{
				id = Add(new EventQueue(eTIME_CTRL.NONE, Character.eTYPE.IGNORE), events);
				{
					Add(new EventQueue(
						eTYPE.SET_EVENT,
						new SetData(Character.eTYPE.IGNORE, 1, Data.eEVENT.NONE)
					),
					id);
				}
			}
			break;

		// Seaside meeting with THIEF_1, the longest scripted sequence in this switch. Nothing is
		// queued unless this event still reads 0.
		case Data.eEVENT.THIEF_IN_SEASIDE:
			// The hero's _ad.double_tap reset under this check is a direct assignment, not a
			// queued step. It takes effect immediately, before Execute is reached. The same reset
			// comes before the first Add in many other cases.
			if (o.d.Event(events) == 0)
			{
				//　プレイヤーの方向
				o.GetHero()._ad.double_tap = false;

				// イベント制御開始
				id = Add(new EventQueue(eTIME_CTRL.EXCLUSIVE_ANIMATION, new Character.eTYPE[] { Character.eTYPE.HERO, Character.eTYPE.THIEF_1 }), events);
				{
					// The header above opens the sequence with EXCLUSIVE_ANIMATION for HERO and
					// THIEF_1, the two characters whose triggers are queued below. ShowUI 0 is the
					// first step and ShowUI 1 comes near the end, so any new step meant to run
					// while the UI is hidden belongs between that pair.
					Add(new EventQueue(
						eTYPE.FUNC,
						new FuncData(ShowUI, 0)
					),
					id);

					// バンド停止
					Add(new EventQueue(
						eTYPE.FUNC,
						new FuncData(SetUIBand, 0)
					),
					id);
					// 森の中
					Add(new EventQueue(
						eTYPE.FUNC,
						new FuncData(StartBGM, 7)
					),
					id);
					// 方向固定
					Add(new EventQueue(
						eTYPE.FUNC,
						new FuncData(
							SetCharacterDir,
							Utils.SetBitmap((int)Character.eTYPE.HERO, 2)
						)
					),
					id);
					// 海辺を歩く
					Add(new EventQueue(
						eTYPE.FUNC,
						new FuncData(SpeechClear, (int)Character.eTYPE.THIEF_1)
					),
					id);
					// setup-配置19:19→18
					Add(new EventQueue(
						eTYPE.TRIGGER,
						new TriggerData(
							Character.eTYPE.THIEF_1,
							Character.eTRIGGER_ID.TRIGGER_1
						)
					),
					id);
					// ようやく、
					Add(new EventQueue(
						eTYPE.TRIGGER,
						new TriggerData(
							Character.eTYPE.HERO,
							Character.eTRIGGER_ID.TRIGGER_30,
							true
						)
					),
					id);
					// は？
					Add(new EventQueue(
						eTYPE.TRIGGER,
						new TriggerData(
							Character.eTYPE.HERO,
							Character.eTRIGGER_ID.TRIGGER_28
						)
					),
					id);

					// The DELAY steps in this case are 0.5, 1, 2, 1, 1, 0.3 and 1 seconds, 6.8
					// seconds in all, on top of the time taken by the trigger, camera and
					// narration steps. Changing one of them shifts every later camera and music
					// cue in the sequence.
					Add(new EventQueue(
						eTYPE.DELAY,
						0.5f
					),
					id);
					// Camera values step through 13f, 12f, 10f and back to 12f across this case.
					// The first two CAMERA_SIZE_FIX_ON steps each lead into a CAMERA_EFFECT_START
					// focused on THIEF_1. The closing CAMERA_SIZE_FIX_OFF and CAMERA_EFFECT_END
					// near the end are the matching pair.
					Add(new EventQueue(
						eTYPE.CAMERA_SIZE_FIX_ON,
						new CameraEffectData(
							13f
						)
					),
					id);
					// The third EventQueue argument, this, appears on the CAMERA_EFFECT_START
					// steps here and on the ITEM_ANIMATION steps elsewhere. o.d.Focus(THIEF_1) is
					// evaluated while queuing, so the focus value reflects the state at call time,
					// not at playback.
					Add(new EventQueue(
						eTYPE.CAMERA_EFFECT_START,
						new CameraEffectData(
							THIEF_CONFRONT,
							0.3f,
							o.d.Focus(Character.eTYPE.THIEF_1)
						),
						this
					),
					id);
					// One-second pause between the THIEF_CONFRONT camera move and the next size
					// change.
					Add(new EventQueue(
						eTYPE.DELAY,
						1f
					),
					id);
					// This size step passes a second value, 0.1f, while the 13f step above uses
					// the one-argument CameraEffectData constructor.
					Add(new EventQueue(
						eTYPE.CAMERA_SIZE_FIX_ON,
						new CameraEffectData(
							12f,
							0.1f
						)
					),
					id);
					//　見上げる
					Add(new EventQueue(
						eTYPE.TRIGGER,
						new TriggerData(
							Character.eTYPE.THIEF_1,
							Character.eTRIGGER_ID.TRIGGER_5,
							true
						)
					),
					id);
					// A 2-second hold after THIEF_1's TRIGGER_5, queued with true as the third
					// TriggerData value, before the view changes again.
					Add(new EventQueue(
						eTYPE.DELAY,
						2f
					),
					id);
					// The smallest size value in this sequence, 10f, queued just before the camera
					// moves to THIEF_CURSE_POS.
					Add(new EventQueue(
						eTYPE.CAMERA_SIZE_FIX_ON,
						new CameraEffectData(
							10f,
							0.1f
						)
					),
					id);
					// Second camera effect of the sequence. It moves to THIEF_CURSE_POS with 0.1f,
					// faster than the 0.3f used for THIEF_CONFRONT, and is still focused on
					// THIEF_1 through o.d.Focus read at call time.
					Add(new EventQueue(
						eTYPE.CAMERA_EFFECT_START,
						new CameraEffectData(
							THIEF_CURSE_POS,
							0.1f,
							o.d.Focus(Character.eTYPE.THIEF_1)
						),
						this
					),
					id);
					Add(new EventQueue(
						eTYPE.DELAY,
						1f
					),
					id);
					// SetWhiteDisplay is used as a pair here: this call with Utils.SetBitmap(2, 1)
					// is matched further down by Utils.SetBitmap(2, 0). The quick BGM 6 and
					// THIEF_1's TRIGGER_6 line sit between them. Both calls build their argument
					// with the same helper and differ only in the second value.
					Add(new EventQueue(
						eTYPE.FUNC,
						new FuncData(
							SetWhiteDisplay, Utils.SetBitmap(2, 1)//ライトU
						)
					),
					id);
					// クレセントムーン
					Add(new EventQueue(
						eTYPE.FUNC,
						new FuncData(StartQuickBGM, 6)
					),
					id);
					// セリフ
					Add(new EventQueue(
						eTYPE.TRIGGER,
						new TriggerData(
							Character.eTYPE.THIEF_1,
							Character.eTRIGGER_ID.TRIGGER_6,
							true
						)//4.5s
					),
					id);
					// One-second wait after THIEF_1's TRIGGER_6, before the size returns to 12f
					// and the white display is switched back.
					Add(new EventQueue(
						eTYPE.DELAY,
						1f
					),
					id);
					// Size goes back to the 12f used before the close-up. No CAMERA_EFFECT_END is
					// queued until the closing steps, so the THIEF_CURSE_POS effect is the last
					// camera effect started in this case.
					Add(new EventQueue(
						eTYPE.CAMERA_SIZE_FIX_ON,
						new CameraEffectData(
							12f
						)
					),
					id);
					// Second half of the SetWhiteDisplay pair opened with Utils.SetBitmap(2, 1);
					// only the second value differs.
					Add(new EventQueue(
						eTYPE.FUNC,
						new FuncData(
							SetWhiteDisplay, Utils.SetBitmap(2, 0)//ライトOFF
						)
					),
					id);
					// Short 0.3-second gap between the display change and the return to BGM 7, the
					// same track that was started at the opening of the sequence.
					Add(new EventQueue(
						eTYPE.DELAY,
						0.3f
					),
					id);
					// 森の中
					Add(new EventQueue(
						eTYPE.FUNC,
						new FuncData(StartBGM, 7)
					),
					id);
					// One-second wait before THIEF_1 states the rules with TRIGGER_3.
					Add(new EventQueue(
						eTYPE.DELAY,
						1f
					),
					id);
					// 以下のルールです。
					Add(new EventQueue(
						eTYPE.TRIGGER,
						new TriggerData(
							Character.eTYPE.THIEF_1,
							Character.eTRIGGER_ID.TRIGGER_3,
							true
						)
					),
					id);
					// The UI band returns here, right after the rules trigger and before narration
					// 34. ShowUI 1 is queued only after the camera closing steps, so the band and
					// the rest of the UI come back at different points in the queue.
					Add(new EventQueue(
						eTYPE.FUNC,
						new FuncData(SetUIBand, 1)
					),
					id); // バンド再開
					// Narration 34 is queued before StartBGM 1, so the switch to track 1 follows
					// the narration in queue order.
					Add(new EventQueue(
						eTYPE.NARRATION,
						new NarrationData(34)
					),
					id);
					// Music moves from the BGM 7 started earlier to track 1 after the narration.
					Add(new EventQueue(
						eTYPE.FUNC,
						new FuncData(StartBGM, 1)
					),
					id);
					// This HERO trigger passes false as the third TriggerData value, unlike the
					// earlier hero triggers in this case, which pass true or leave it out.
					Add(new EventQueue(
						eTYPE.TRIGGER,
						new TriggerData(
							Character.eTYPE.HERO,
							Character.eTRIGGER_ID.TRIGGER_32,
							false
						)
					),
					id);
					// Closing camera pair: CAMERA_SIZE_FIX_OFF with -1f and 0.05f, then
					// CAMERA_EFFECT_END with 0f, 0.1f and this. They correspond to the FIX_ON and
					// EFFECT_START steps opened above.
					Add(new EventQueue(
						eTYPE.CAMERA_SIZE_FIX_OFF,
						new CameraEffectData(
							-1f,
							0.05f
						)
					),
					id);
					// Ends the camera effect last started at THIEF_CURSE_POS. It passes this like
					// the two START steps did.
					Add(new EventQueue(
						eTYPE.CAMERA_EFFECT_END,
						new CameraEffectData(
							0f,
							0.1f
						),
						this
					),
					id);
					// The UI is shown again only after both camera closing steps, matching the
					// ShowUI 0 that opened the sequence.
					Add(new EventQueue(
						eTYPE.FUNC,
						new FuncData(ShowUI, 1)
					),
					id);
					// SetArea is queued with -1. As with every FuncData step, the int travels
					// together with the function reference.
					Add(new EventQueue(
						eTYPE.FUNC,
						new FuncData(SetArea, -1)
					),
					id);
					// Two SET_EVENT steps follow: one stores 1 for SEASIDE_SOUTH, the next stores
					// 1 with eEVENT.NONE.
					Add(new EventQueue(
						eTYPE.SET_EVENT,
						new SetData(
							Character.eTYPE.IGNORE,
							1,
							Data.eEVENT.SEASIDE_SOUTH
						)
					),
					id);
					// The SET_EVENT with value 1 and eEVENT.NONE is the step most cases in this
					// switch end with.
					Add(new EventQueue(
						eTYPE.SET_EVENT,
						new SetData(Character.eTYPE.IGNORE, 1, Data.eEVENT.NONE)
					),
					id);
					// THIEF_FIRST_TALK_SKIP is the value the THIEF_1_FIRST_TALK case below stores
					// as 1. It is read now, at queue time. When it already reads 1, one more step
					// stores 1 for THIEF_1_FIRST_TALK itself.
					if (o.d.Event(Data.eEVENT.THIEF_FIRST_TALK_SKIP) == 1)
					{            // OPをスキップ
						// Queued only on the skip path, as the last step of the seaside sequence.
						Add(new EventQueue(
							eTYPE.SET_EVENT,
							new SetData(
								Character.eTYPE.IGNORE,
								1,
								Data.eEVENT.THIEF_1_FIRST_TALK
							)
						),
						id);  // THIEF-1のチュートリアルイベントをスキップ
					}
				}
			}
			// Leaving with id set, so the tail of the method adds the optional INVOKE step and
			// calls Execute.
			break;

		// THIEF-1 最初の会話
		case Data.eEVENT.THIEF_1_FIRST_TALK:    // イベント制御を行わず発生
			// Guarded by the vase count instead of the event's own value. The sequence is built
			// every time this event is requested while o.d.Item(VASES) is 0.
			if (o.d.Item(Data.eITEM.VASES) == 0) // vasesを持っていない時
			{
				//　プレイヤーの方向
				o.GetHero()._ad.double_tap = false;

				// Opened with ALL and IGNORE rather than a character list.
				id = Add(new EventQueue(eTIME_CTRL.ALL, Character.eTYPE.IGNORE), events);
				{
					// 一時的にUI消去
					Add(new EventQueue(
							eTYPE.FUNC,
							new FuncData(ShowUI, 0)
					),
					id);
					// 落とした花瓶を拾えば彼女が見ているのは結び目と
					Add(new EventQueue(
						eTYPE.NARRATION,
						new NarrationData(0)
					),
					id);

					// Stores 1 for THIEF_FIRST_TALK_SKIP. The THIEF_IN_SEASIDE case reads that
					// value while queuing and, when it is 1, adds a step storing 1 for
					// THIEF_1_FIRST_TALK.
					Add(new EventQueue(
					eTYPE.SET_EVENT,
					new SetData(Character.eTYPE.IGNORE, 1, Data.eEVENT.THIEF_FIRST_TALK_SKIP)), id); // OPをスキップ
					// A second SET_EVENT with eEVENT.NONE follows, then the UI is shown again.
					Add(new EventQueue(
						eTYPE.SET_EVENT,
						new SetData(Character.eTYPE.IGNORE, 1, Data.eEVENT.NONE)
					),
					id);

					Add(new EventQueue(
						eTYPE.FUNC,
						new FuncData(ShowUI, 1)
					),
					id);
				}
			}
			// When vases are already held, id stays -1 and the method returns false.
			break;

		// Places the dropped-vase sub-item once.
		case Data.eEVENT.THIEF_DROP_VASES:
			// Only while this event still reads 0. The APPEAR_ITEM pairs eITEM.NONE with a
			// sub-item, DROP_VASES, the form used throughout this switch whenever a sub-item
			// rather than an inventory item is placed or removed.
			if (o.d.Event(events) == 0)
			{
				id = Add(new EventQueue(eTIME_CTRL.NONE, Character.eTYPE.IGNORE), events);
				{
					// 落ちている花瓶を表示
					Add(new EventQueue(
						eTYPE.APPEAR_ITEM,
						new AppearItemData(
							Data.eITEM.NONE,
							Data.eITEM_SUB.DROP_VASES
						)
					),
					id);
					// This SetData names THIEF_1 as its character instead of IGNORE.
					Add(new EventQueue(
						eTYPE.SET_EVENT,
						new SetData(
							Character.eTYPE.THIEF_1,
							1,
							Data.eEVENT.NONE
						)
					),
					id); // シチュエーションを処理
				}
			}
			break;
		// No check at all: every request queues the removal of the DROP_VASES sub-item and a store
		// of 1.
		case Data.eEVENT.CAT_STEAL_VASES:
			// NONE time control with IGNORE. The REMOVE_ITEM step is queued even when the dropped
			// vase was never placed.
			id = Add(new EventQueue(eTIME_CTRL.NONE, Character.eTYPE.IGNORE), events);
			{
				// 窃盗で花瓶を破壊
				Add(new EventQueue(
					eTYPE.REMOVE_ITEM,
					new RemoveItemData(
						Data.eITEM.NONE,
						Data.eITEM_SUB.DROP_VASES
					)
				),
				id);
				// The character passed to SetData is CAT_1 here, where THIEF_DROP_VASES passes
				// THIEF_1.
				Add(new EventQueue(
					eTYPE.SET_EVENT,
					new SetData(
						Character.eTYPE.CAT_1,
						1,
						Data.eEVENT.NONE
					)
				),
				id); // シチュエーションを処理
			}
			break;
		// Bell tower setup, queued once.
		case Data.eEVENT.CAT_AT_BELL_TOWER:
			// Only while this event reads 0. Two SET_EVENT steps store 1, one with eEVENT.NONE and
			// one for TOP_TOWER, before the PUT_VASES sub-item is placed with false and 0.
			if (o.d.Event(events) == 0)
			{
				id = Add(new EventQueue(eTIME_CTRL.NONE, Character.eTYPE.IGNORE), events);
				{
					// The store with eEVENT.NONE comes before the TOP_TOWER store here; most other
					// cases queue it at the end.
					Add(new EventQueue(
						eTYPE.SET_EVENT,
							new SetData(
							Character.eTYPE.IGNORE,
							1,
							Data.eEVENT.NONE
						)
					),
					id);
					// Stores 1 for TOP_TOWER as part of the same sequence.
					Add(new EventQueue(
						eTYPE.SET_EVENT,
						new SetData(
							Character.eTYPE.IGNORE,
							1,
							Data.eEVENT.TOP_TOWER
						)
					),
					id);
					// 設置用の花瓶を時計塔3Fバルコニーの5に設置
					Add(new EventQueue(
						eTYPE.APPEAR_ITEM,
						new AppearItemData(
							Data.eITEM.NONE,
							Data.eITEM_SUB.PUT_VASES, false, 0
						)
					),
					id);
				}
			}
			break;
		// Handing over the vases, queued once.
		case Data.eEVENT.GET_VASES:
			// Only while this event reads 0. It also gates CHARACTER_REG's StartTargetDesc step,
			// which is queued only when GET_VASES reads 1.
			if (o.d.Event(events) == 0)
			{
				//　プレイヤーの方向
				o.GetHero()._ad.double_tap = false;

				// Opened with EXCLUSIVE_ANIMATION for HERO and CAT_1. StopFireAll near the start
				// and ResumeFireAll near the end are a pair, so both belong in the sequence
				// together.
				id = Add(new EventQueue(eTIME_CTRL.EXCLUSIVE_ANIMATION, new Character.eTYPE[] { Character.eTYPE.HERO, Character.eTYPE.CAT_1 }), events);
				{
					// UI消去
					Add(new EventQueue(
							eTYPE.FUNC,
							new FuncData(ShowUI, 0)
					),
					id);
					//　バンド停止
					Add(new EventQueue(
						eTYPE.FUNC,
						new FuncData(SetUIBand, 0)
					),
					id);
					// クレセントムーン
					Add(new EventQueue(
						eTYPE.FUNC,
						new FuncData(StartQuickBGM, 8)
					),
					id);
					// 停止
					Add(new EventQueue(
						eTYPE.FUNC,
						new FuncData(StopFireAll, -1)
					),
					id);
					// 女の泣き声
					Add(new EventQueue(
						eTYPE.TRIGGER,
						new TriggerData(
							Character.eTYPE.HERO,
							Character.eTRIGGER_ID.TRIGGER_39,
							false
						)
					),
					id);
					// Three-second wait after the hero's TRIGGER_39. PUT_VASES is then placed with
					// 1 and removed in the very next step, in that order.
					Add(new EventQueue(
						eTYPE.DELAY,
						3f
					),
					id);
					// 高台用の花瓶を時計塔3Fバルコニーの5に設置
					Add(new EventQueue(
						eTYPE.APPEAR_ITEM,
						new AppearItemData(
							Data.eITEM.NONE,
							Data.eITEM_SUB.PUT_VASES, false, 1
						)
					),
					id);
					// Removes the PUT_VASES sub-item that the step just above placed, and that
					// CAT_AT_BELL_TOWER placed with 0.
					Add(new EventQueue(
						eTYPE.REMOVE_ITEM,
						new RemoveItemData(
							Data.eITEM.NONE,
							Data.eITEM_SUB.PUT_VASES
						)
					),
					id);

					// After the band returns, a time-control entry with ALL and IGNORE is queued
					// as an ordinary step with id, and later an EXCLUSIVE_ANIMATION entry for HERO
					// and CAT_1 follows. Time-control entries are therefore not limited to the
					// first Add of a case.
					Add(new EventQueue(
						eTYPE.FUNC,
						new FuncData(SetUIBand, 1)
					),
					id);
					// 花瓶を取りましたが、
					Add(new EventQueue(
						eTIME_CTRL.ALL,
						Character.eTYPE.IGNORE
					),
					id);
					// Narration 6 follows the ALL entry queued just above.
					Add(new EventQueue(
						eTYPE.NARRATION,
						new NarrationData(6)
					),
					id);

					// The GET_VASES notice is queued after narration 6 and before the hero's
					// TRIGGER_40.
					Add(new EventQueue(
						eTYPE.NOTICE,
						new NoticeData(Notice.eTYPE.GET_VASES)
					),
					id);

					//　見せろ
					Add(new EventQueue(
						eTYPE.TRIGGER,
						new TriggerData(
							Character.eTYPE.HERO,
							Character.eTRIGGER_ID.TRIGGER_40
						)
					),
					id);
					// One-second wait, then the second time-control entry for HERO and CAT_1.
					Add(new EventQueue(
						eTYPE.DELAY,
						1f
					),
					id);
					// 光が集まる演出
					Add(new EventQueue(
						eTIME_CTRL.EXCLUSIVE_ANIMATION,
						new Character.eTYPE[] { Character.eTYPE.HERO, Character.eTYPE.CAT_1 }
					),
					id);

					// 渡す
					Add(new EventQueue(
						eTYPE.TRIGGER,
						new TriggerData(
							Character.eTYPE.CAT_1,
							Character.eTRIGGER_ID.TRIGGER_4,
							true
						)
					),
					id);

					// The UI returns before the ITEM step, so the pickup happens with the UI
					// shown.
					Add(new EventQueue(
						eTYPE.FUNC,
						new FuncData(ShowUI, 1)
					),
					id);

					// The vases are given with ItemData(VASES, NONE, false, 1, true), the argument
					// pattern used for most single pickups in this switch. DROP_AX passes 0 and
					// false instead, and ropes and fish pass true as the third value.
					Add(new EventQueue(
						eTYPE.ITEM,
						new ItemData(
							Data.eITEM.VASES,
							Data.eITEM_ROPE.NONE,
							false,
							1,
							true
						)
					),
					id);
					// Resumes what StopFireAll stopped at the start of this sequence.
					Add(new EventQueue(
						eTYPE.FUNC,
						new FuncData(ResumeFireAll, -1)
					),
					id);
					// ベルのBGMに戻す
					Add(new EventQueue(
						eTYPE.FUNC,
						new FuncData(StartBGM, 1)
					),
					id);
					// CAT_1's TRIGGER_5 follows the return to BGM track 1.
					Add(new EventQueue(
						eTYPE.TRIGGER,
						new TriggerData(
							Character.eTYPE.CAT_1,
							Character.eTRIGGER_ID.TRIGGER_5
						)
					),
					id);

					// Progress is stored in three steps: KEY_WITCH_TREASURE is set to 1, a
					// SET_EVENT with eEVENT.NONE stores 1, and SET_KEY gives WITCH_TREASURE 100.
					Add(new EventQueue(
						eTYPE.SET_EVENT,
						new SetData(
							Character.eTYPE.IGNORE,
							1,
							Data.eEVENT.KEY_WITCH_TREASURE
						)
					),
					id);
					// The store with eEVENT.NONE sits between the KEY_WITCH_TREASURE store and the
					// key step.
					Add(new EventQueue(
						eTYPE.SET_EVENT,
						new SetData(Character.eTYPE.IGNORE, 1, Data.eEVENT.NONE)
					),
					id);
					{
						// WITCH_TREASURE gets 100. The ENDING case compares keys against 100 with
						// >=, but it checks only DOC, HOPE, RING and DIARY.
						Add(new EventQueue(
							eTYPE.SET_KEY,
							new KeyData(Data.eKEY.WITCH_TREASURE, 100)
						),
						id);
					}
				}
			}
			break;
		// A meeting that depends on two registered characters.
		case Data.eEVENT.HEAR_RESIDENT:  // すでに生贄の女の子をみていて，赤い月がある状態で赤い月と出会う
			// Three conditions, all read now: this event reads 0, and CharacterReg returns 1 for
			// both ADOLESCENT_MOON and SACRIFICE_FEMALE. If any one fails, id stays -1 and the
			// method returns false.
			if (o.d.Event(events) == 0 &&
				o.d.CharacterReg(Character.eTYPE.ADOLESCENT_MOON) == 1 &&
				o.d.CharacterReg(Character.eTYPE.SACRIFICE_FEMALE) == 1)
			{
				// NONE time control with one SET_EVENT step, the shortest shape a sequence takes
				// in this switch.
				id = Add(new EventQueue(eTIME_CTRL.NONE, Character.eTYPE.IGNORE), events);
				{
					Add(new EventQueue(
						eTYPE.SET_EVENT,
						new SetData(Character.eTYPE.IGNORE, 1, Data.eEVENT.NONE)
					),
					id);// シチュエーションを処理
				}
			}
			break;

		// 鐘塔から降りるハーケン
		case Data.eEVENT.BELL_LADDER:
			// The bell ladder scene, only while this event reads 0.
			if (o.d.Event(events) == 0)
			{
				//　プレイヤーの方向
				o.GetHero()._ad.double_tap = false;

				// Only HERO is given EXCLUSIVE_ANIMATION here.
				id = Add(new EventQueue(eTIME_CTRL.EXCLUSIVE_ANIMATION, Character.eTYPE.HERO), events);
				{

					// 一時的にUI消去
					Add(new EventQueue(
							eTYPE.FUNC,
							new FuncData(ShowUI, 0)
					),
					id);

					// 突然、銛のようなものが見えた
					Add(new EventQueue(
						eTYPE.TRIGGER,
						new TriggerData(
							Character.eTYPE.HERO,
							Character.eTRIGGER_ID.TRIGGER_34,
							true
						)
					),
					id);
					// Narration 48 comes after the hero's TRIGGER_34 and before the UI band is
					// stopped, so the band change follows the narration in queue order.
					Add(new EventQueue(
						eTYPE.NARRATION,
						new NarrationData(48)
					),
					id);
					// バンド停止
					Add(new EventQueue(
						eTYPE.FUNC,
						new FuncData(SetUIBand, 0)
					),
					id);
					// Size 10f with 0.05f, then the camera moves to BELL_LADDER_POS focused on
					// HERO.
					Add(new EventQueue(
						eTYPE.CAMERA_SIZE_FIX_ON,
						new CameraEffectData(
							10f,
							0.05f
						)
					),
					id);
					// The BELL_LADDER sub-item is placed with false and 0 while this effect is
					// active. The FIX_OFF and EFFECT_END steps that follow close the camera steps
					// opened here.
					Add(new EventQueue(
						eTYPE.CAMERA_EFFECT_START,
						new CameraEffectData(
							BELL_LADDER_POS,
							0.1f,
							o.d.Focus(Character.eTYPE.HERO)
						),
						this
					),
					id);
					// ハーケンを表示
					Add(new EventQueue(
						eTYPE.APPEAR_ITEM,
						new AppearItemData(
							Data.eITEM.NONE,
							Data.eITEM_SUB.BELL_LADDER, false, 0)
					),
					id);
					// Closing pair: size off with -1f and 0.1f, then the effect end with 0f, 0.1f
					// and this.
					Add(new EventQueue(
						eTYPE.CAMERA_SIZE_FIX_OFF,
						new CameraEffectData(
							-1f,
							0.1f
						)
					),
					id);
					Add(new EventQueue(
						eTYPE.CAMERA_EFFECT_END,
						new CameraEffectData(
							0f,
							0.1f
						),
						this
					),
					id);

					// The SET_EVENT comes before the HOPE key step and before the UI band and UI
					// return.
					Add(new EventQueue(
						eTYPE.SET_EVENT,
						new SetData(
							Character.eTYPE.IGNORE,
							1,
							Data.eEVENT.NONE
						)
					),
					id); // シチュエーションを処理
					// HOPE gets 10 here. READ_LETTER also passes 10, and
					// BABY_STATUE_IN_LEFT_TOWER, BABY_TO_MOTHER, GET_DAGGER and QUEENS_MARK each
					// pass 20.
					Add(new EventQueue(
						eTYPE.SET_KEY,
						new KeyData(
							Data.eKEY.HOPE,
							10
						)
					),
					id);
					// バンド再開
					Add(new EventQueue(
						eTYPE.FUNC,
						new FuncData(SetUIBand, 1)
					),
					id);
					// Final step, matching the ShowUI 0 at the start of the sequence.
					Add(new EventQueue(
						eTYPE.FUNC,
						new FuncData(ShowUI, 1)
					),
					id);// 一時的にUI消去を復帰
				}
			}
			break;

		// Reading the letter. The narration is queued on every request, not just the first.
		case Data.eEVENT.READ_LETTER:
			//　プレイヤーの方向
			o.GetHero()._ad.double_tap = false;

			// The hero's double_tap is reset and the ALL header is queued without a check, so a
			// repeated read still shows narration 49.
			id = Add(new EventQueue(eTIME_CTRL.ALL, Character.eTYPE.IGNORE), events);
			{

				// 一時的にUI消去
				Add(new EventQueue(
						eTYPE.FUNC,
						new FuncData(ShowUI, 0)
				),
				id);
				// Narration 49 sits between the UI hide and the UI restore.
				Add(new EventQueue(
					eTYPE.NARRATION,
					new NarrationData(49)
				),
				id);
				// This SET_EVENT is queued on every read.
				Add(new EventQueue(
					eTYPE.SET_EVENT,
					new SetData(
						Character.eTYPE.IGNORE,
						1,
						Data.eEVENT.NONE
					)
				),
				id); // シチュエーションを処理
				// The UI is restored before the optional key step, so on a first read the HOPE
				// step is the last one queued.
				Add(new EventQueue(
					eTYPE.FUNC,
					new FuncData(ShowUI, 1)
				),
				id);
				// Only this step depends on the event still reading 0, and the read happens now. A
				// repeat read therefore queues the same four steps without the key.
				if (o.d.Event(events) == 0)
				{
					Add(new EventQueue(
						eTYPE.SET_KEY,
						new KeyData(
							Data.eKEY.HOPE,
							10
						)
					),
					id);
				}
			}
			// This case always sets id, so it never returns false through the tail's final line.
			break;

		// Goddess statue scene. Part of it runs on every request and part only the first time.
		case Data.eEVENT.CHECK_GODDESS:
			//　プレイヤーの方向
			o.GetHero()._ad.double_tap = false;

			// EXCLUSIVE_ANIMATION lists six characters: HERO, ISLAND_OLDMAN, FEMALE_STRONG,
			// FROLIC_DOG, RUNNING_BOY and CHASING_BOY.
			id = Add(new EventQueue(
				eTIME_CTRL.EXCLUSIVE_ANIMATION,
				new Character.eTYPE[] {
					Character.eTYPE.HERO, Character.eTYPE.ISLAND_OLDMAN,
					Character.eTYPE.FEMALE_STRONG,
					Character.eTYPE.FROLIC_DOG,
					Character.eTYPE.RUNNING_BOY,
					Character.eTYPE.CHASING_BOY
			}), events);
			{

				// 一時的にUI消去
				Add(new EventQueue(
						eTYPE.FUNC,
						new FuncData(ShowUI, 0)
				),
				id);
				// Opening steps queued on every call: size 8f with 0.1f, narration 33, band stop,
				// and the GODDESS animation with 0.
				Add(new EventQueue(
						eTYPE.CAMERA_SIZE_FIX_ON,
						new CameraEffectData(
							8f,
							0.1f
						)
				),
				id);
				// Narration 33 comes between the size change and the band stop.
				Add(new EventQueue(
					eTYPE.NARRATION,
					new NarrationData(33)
				),
				id);
				// バンド停止
				Add(new EventQueue(
					eTYPE.FUNC,
					new FuncData(SetUIBand, 0)
				),
				id);
				// Plays the GODDESS sub-item animation with argument 0 on every request, before
				// the first-time check.
				Add(new EventQueue(
					eTYPE.ITEM_ANIMATION,
					new ItemAnimationData(
						Data.eITEM.NONE,
						Data.eITEM_SUB.GODDESS,
						0
					),
					this
				),
				id);
				// First-time block, read now. The camera alternates between GODDESS_POS and
				// BELL_POS, all focused on ISLAND_OLDMAN through o.d.Focus read at call time. BGM
				// is stopped before RingBell and restarted with StartBGM 1 after the 8-second
				// delay.
				if (o.d.Event(events) == 0)
				{
					// Size 10f with 0.1f, then the first move to GODDESS_POS with 0.2f.
					Add(new EventQueue(
						eTYPE.CAMERA_SIZE_FIX_ON,
						new CameraEffectData(
							10f,
							0.1f
						)
					),
					id);
					Add(new EventQueue(
						eTYPE.CAMERA_EFFECT_START,
						new CameraEffectData(
							GODDESS_POS,
							0.2f,
							o.d.Focus(Character.eTYPE.ISLAND_OLDMAN)
						),
						this
					),
					id);
					// ISLAND_OLDMAN's TRIGGER_3, with true as the third value, comes before the
					// music stops.
					Add(new EventQueue(
						eTYPE.TRIGGER,
						new TriggerData(
							Character.eTYPE.ISLAND_OLDMAN,
							Character.eTRIGGER_ID.TRIGGER_3,
							true
						)
					),
					id);
					// StopBGM with -1 is queued before the bell rings.
					Add(new EventQueue(
						eTYPE.FUNC,
						new FuncData(StopBGM, -1)
					),
					id);
					// The fixed value rises from 10f to 20f with 0.04f just before the bell step;
					// it drops back to 10f after the 8-second wait.
					Add(new EventQueue(
						eTYPE.CAMERA_SIZE_FIX_ON,
						new CameraEffectData(
							20f,
							0.04f
						)
					),
					id);
					// RingBell is queued between the size change and the move to BELL_POS.
					Add(new EventQueue(
						eTYPE.FUNC,
						new FuncData(RingBell, -1)
					),
					id);
					// Camera moves to BELL_POS with 0.1f, still focused on ISLAND_OLDMAN.
					Add(new EventQueue(
						eTYPE.CAMERA_EFFECT_START,
						new CameraEffectData(
							BELL_POS,
							0.1f,
							o.d.Focus(Character.eTYPE.ISLAND_OLDMAN)
						),
						this
					),
					id);
					// Longest wait in this case, 8 seconds, between the bell camera move and the
					// return to GODDESS_POS.
					Add(new EventQueue(
						eTYPE.DELAY,
						8f
					),
					id);
					// Size goes back to 10f with 0.04f.
					Add(new EventQueue(
						eTYPE.CAMERA_SIZE_FIX_ON,
						new CameraEffectData(
							10f,
							0.04f
						)
					),
					id);
					// Back to GODDESS_POS with 0.1f, the second effect start at that position in
					// this block.
					Add(new EventQueue(
						eTYPE.CAMERA_EFFECT_START,
						new CameraEffectData(
							GODDESS_POS,
							0.1f,
							o.d.Focus(Character.eTYPE.ISLAND_OLDMAN)
						),
						this
					),
					id);
					// BGMを復活させる
					Add(new EventQueue(
						eTYPE.FUNC,
						new FuncData(StartBGM, 1)
					),
					id);
					// One-second pause after the music returns, before ISLAND_OLDMAN's TRIGGER_4.
					Add(new EventQueue(
						eTYPE.DELAY,
						1f
					),
					id);
					// ISLAND_OLDMAN's second trigger in this block, again with true.
					Add(new EventQueue(
						eTYPE.TRIGGER,
						new TriggerData(
							Character.eTYPE.ISLAND_OLDMAN,
							Character.eTRIGGER_ID.TRIGGER_4,
							true
						)
					),
					id);
					// Stores 1 with eEVENT.NONE and for KEY_LEGEND, then gives LEGEND 100.
					Add(new EventQueue(
						eTYPE.SET_EVENT,
						new SetData(
							Character.eTYPE.IGNORE,
							1,
							Data.eEVENT.NONE
						)
					),
					id);
					// KEY_LEGEND is stored only in the first-time block.
					Add(new EventQueue(
						eTYPE.SET_EVENT,
						new SetData(
							Character.eTYPE.IGNORE,
							1,
							Data.eEVENT.KEY_LEGEND
						)
					),
					id);
					// LEGEND gets 100 inside the first-time block only.
					Add(new EventQueue(
						eTYPE.SET_KEY,
						new KeyData(
							Data.eKEY.LEGEND,
							100
						)
					),
					id);
					// The effect end sits inside the first-time block because every
					// CAMERA_EFFECT_START in this case is queued only there too.
					Add(new EventQueue(
						eTYPE.CAMERA_EFFECT_END,
						new CameraEffectData(0f),
						this
					),
					id);
				}
				// Queued on every call, including repeats where no effect was started. It closes
				// the CAMERA_SIZE_FIX_ON 8f from the opening, which is also queued every time.
				Add(new EventQueue(
					eTYPE.CAMERA_SIZE_FIX_OFF,
					new CameraEffectData(
						0f,
						0.1f
					)
				),
				id);
				// Band and UI return last, on every request.
				Add(new EventQueue(
					eTYPE.FUNC,
					new FuncData(SetUIBand, 1)
				),
				id); // バンド再開
				// Matches the ShowUI 0 queued at the start of the case.
				Add(new EventQueue(
					eTYPE.FUNC,
					new FuncData(ShowUI, 1)
				),
				id);
			}
			// The case always sets id, whether or not the first-time block was queued.
			break;

		// Basement key pickup, queued once.
		case Data.eEVENT.KEY_OF_BASEROOM:
			// Only while this event reads 0. The key is taken off as a placed item first, then
			// given to the player with ItemData, and DIARY gets 10.
			if (o.d.Event(events) == 0)
			{
				//　プレイヤーの方向
				o.GetHero()._ad.double_tap = false;

				// NONE time control, so no character list is passed.
				id = Add(new EventQueue(eTIME_CTRL.NONE, Character.eTYPE.IGNORE), events);
				{
					// RemoveItemData(BASEMENT_KEY) comes before ItemData(BASEMENT_KEY), the
					// removal-then-give order shared by the STICK, ROD, DIARY, DAGGER, RING,
					// EMERALD_SWORD and BABY_ORNAMENT pickups.
					Add(new EventQueue(
						eTYPE.REMOVE_ITEM,
						new RemoveItemData(
							Data.eITEM.BASEMENT_KEY
						)
					),
					id);
					// Gives one basement key with the usual false, 1, true values.
					Add(new EventQueue(
						eTYPE.ITEM,
						new ItemData(
							Data.eITEM.BASEMENT_KEY,
							Data.eITEM_ROPE.NONE,
							false,
							1,
							true
						)
					),
					id);
					// The SET_EVENT is queued before the DIARY key step.
					Add(new EventQueue(
						eTYPE.SET_EVENT,
						new SetData(Character.eTYPE.IGNORE, 1, Data.eEVENT.NONE)
					),
					id);
					// DIARY gets 10, as it does in AX_WOODCUTTER, ROD_IN_HOUSE, FLINT_IN_WELL,
					// GET_AX_FROM_WOODCUTTER and FIRST_LIGHT_BASEMENT.
					Add(new EventQueue(
						eTYPE.SET_KEY,
						new KeyData(
							Data.eKEY.DIARY,
							10
						)
					),
					id);
				}
			}
			break;
		// Mouse question. The store depends on which character the map targets.
		case Data.eEVENT.MOUSE_WHERE_FROM:
			// The header is queued whatever the map target is. id is set, and Execute is called,
			// even when the SET_EVENT below is skipped.
			id = Add(new EventQueue(eTIME_CTRL.NONE, Character.eTYPE.IGNORE), events);
			{
				// o.map.Target() is read now. Only when its _type is MOUSE does the sequence
				// contain a step.
				if (o.map.Target()._type == Character.eTYPE.MOUSE)
				{
					// The SetData names MOUSE as its character.
					Add(new EventQueue(
						eTYPE.SET_EVENT,
						new SetData(
							Character.eTYPE.MOUSE,
							1,
							Data.eEVENT.NONE
						)
					),
					id);
				}
			}
			// Leaves with id set in both outcomes of the target check.
			break;
		// Stick pickup, no check.
		case Data.eEVENT.GET_STICK:
			// Every request removes the STICK, gives one back and stores 1, so a repeat queues all
			// three again.
			id = Add(new EventQueue(eTIME_CTRL.NONE, Character.eTYPE.IGNORE), events);
			{
				// The removal comes before the give, the same order used by the other pickup
				// cases.
				Add(new EventQueue(
					eTYPE.REMOVE_ITEM,
					new RemoveItemData(
						Data.eITEM.STICK
					)
				),
				id);
				Add(new EventQueue(
					eTYPE.ITEM,
					new ItemData(
						Data.eITEM.STICK,
						Data.eITEM_ROPE.NONE,
						false,
						1,
						true
					)
				),
				id);
				// The only SET_EVENT in this case; no key is changed.
				Add(new EventQueue(
					eTYPE.SET_EVENT,
					new SetData(Character.eTYPE.IGNORE, 1, Data.eEVENT.NONE)
				),
				id);
			}
			// Leaves with id set on every request.
			break;
		// Woodcutter's axe scene. This event's value is not checked.
		case Data.eEVENT.AX_WOODCUTTER:
			//　プレイヤーの方向
			o.GetHero()._ad.double_tap = false;

			// Only HERO is given EXCLUSIVE_ANIMATION.
			id = Add(new EventQueue(
				eTIME_CTRL.EXCLUSIVE_ANIMATION,
				Character.eTYPE.HERO
			),
			events);
			{

				// 一時的にUI消去
				Add(new EventQueue(
						eTYPE.FUNC,
						new FuncData(ShowUI, 0)
				),
				id);
				// The band stops after the UI is hidden and returns just before the UI, the
				// bracket used by most scenes in this switch.
				Add(new EventQueue(
					eTYPE.FUNC,
					new FuncData(SetUIBand, 0)
				),
				id);
				//　お前，何をする気だ
				Add(new EventQueue(
					eTYPE.TRIGGER,
					new TriggerData(
						Character.eTYPE.HERO,
						Character.eTRIGGER_ID.TRIGGER_44,
						true
					)
				),
				id);
				// The BLOCK sub-item is animated with 1 and passes this, then removed with 0 in
				// the next step.
				Add(new EventQueue(
					eTYPE.ITEM_ANIMATION,
					new ItemAnimationData(
						Data.eITEM.NONE,
						Data.eITEM_SUB.BLOCK,
						1
					),
					this
				),
				id);
				// Removes BLOCK with a third value of 0.
				Add(new EventQueue(
					eTYPE.REMOVE_ITEM,
					new RemoveItemData(
						Data.eITEM.NONE,
						Data.eITEM_SUB.BLOCK,
						0
					)
				),
				id);
				// A POST step with no data is queued after the removal and before the band and UI
				// return.
				Add(new EventQueue(
					eTYPE.POST
				),
				id);
				// Band back on after the POST step.
				Add(new EventQueue(
					eTYPE.FUNC,
					new FuncData(SetUIBand, 1)
				),
				id);
				// UI back on before the SET_EVENT and key steps.
				Add(new EventQueue(
					eTYPE.FUNC,
					new FuncData(ShowUI, 1)
				),
				id);
				// Stores 1 with eEVENT.NONE on every request.
				Add(new EventQueue(
					eTYPE.SET_EVENT,
					new SetData(Character.eTYPE.IGNORE, 1, Data.eEVENT.NONE)
				),
				id);
				{
					// DIARY gets 10 on every request, since the case has no first-time check.
					Add(new EventQueue(
						eTYPE.SET_KEY,
						new KeyData(
							Data.eKEY.DIARY,
							10
						)
					),
					id);
				}
			}
			// Leaves with id set on every request.
			break;
		// Turning fish fat into fish oil.
		case Data.eEVENT.FISH_OIL_BY_FISH:
			// Only while no FISH_OIL is held. The oil is given first, then FISH_FAT is removed
			// using a count computed now.
			if (o.d.Item(Data.eITEM.FISH_OIL) == 0)
			{
				// NONE time control with IGNORE.
				id = Add(new EventQueue(
					eTIME_CTRL.NONE,
					Character.eTYPE.IGNORE
				),
				events);
				{
					// Gives one FISH_OIL with false, 1, true.
					Add(new EventQueue(
						eTYPE.ITEM,
						new ItemData(
							Data.eITEM.FISH_OIL,
							Data.eITEM_ROPE.NONE,
							false,
							1,
							true
						)
					),
					id);
					// The third value is o.d.Item(FISH_FAT) - 1, read while queuing, and it
					// reaches RemoveItemData unchanged. Holding 3 passes 2, holding 1 passes 0,
					// and holding 0 passes -1.
					Add(new EventQueue(
						eTYPE.REMOVE_ITEM,
						new RemoveItemData(
							Data.eITEM.FISH_FAT,
							Data.eITEM_SUB.NONE,
							o.d.Item(Data.eITEM.FISH_FAT) - 1
						)
					),
					id);
					// Stores 1 with eEVENT.NONE after the two item steps.
					Add(new EventQueue(
						eTYPE.SET_EVENT,
						new SetData(Character.eTYPE.IGNORE, 1, Data.eEVENT.NONE)
					),
					id);
				}
			}
			// When FISH_OIL is already held, id stays -1 and the method returns false.
			break;
		// Rod pickup, no check.
		case Data.eEVENT.ROD_IN_HOUSE:
			// Opened with ALL and IGNORE. Every request queues remove, give, a store of 1 and
			// DIARY 10.
			id = Add(new EventQueue(
				eTIME_CTRL.ALL,
				Character.eTYPE.IGNORE
			),
			events);
			{
				// The ROD is removed before it is given.
				Add(new EventQueue(
					eTYPE.REMOVE_ITEM,
					new RemoveItemData(
						Data.eITEM.ROD,
						Data.eITEM_SUB.NONE
					)
				),
				id);
				// Gives one ROD with false, 1, true.
				Add(new EventQueue(
					eTYPE.ITEM,
					new ItemData(
						Data.eITEM.ROD,
						Data.eITEM_ROPE.NONE,
						false,
						1,
						true
					)
				),
				id);
				// Stores 1 with eEVENT.NONE.
				Add(new EventQueue(
					eTYPE.SET_EVENT,
					new SetData(Character.eTYPE.IGNORE, 1, Data.eEVENT.NONE)
				),
				id);
				// DIARY 10 is queued on every request, since nothing here checks the event's
				// value.
				Add(new EventQueue(
					eTYPE.SET_KEY,
					new KeyData(
						Data.eKEY.DIARY,
						10
					)
				),
				id);
			}
			// Leaves with id set on every request.
			break;
		// Letter pickup, no check.
		case Data.eEVENT.LETTER_IS_TOWER:
			// Only a give and a store; no REMOVE_ITEM step comes before the ItemData here.
			id = Add(new EventQueue(
				eTIME_CTRL.ALL,
				Character.eTYPE.IGNORE
			),
			events);
			{
				// Gives one LETTER.
				Add(new EventQueue(
					eTYPE.ITEM,
					new ItemData(
						Data.eITEM.LETTER,
						Data.eITEM_ROPE.NONE,
						false,
						1,
						true
					)
				),
				id);
				// Stores 1 with eEVENT.NONE.
				Add(new EventQueue(
					eTYPE.SET_EVENT,
					new SetData(Character.eTYPE.IGNORE, 1, Data.eEVENT.NONE)
				),
				id);
			}
			// Leaves with id set on every request.
			break;

		// Flint in the well.
		case Data.eEVENT.FLINT_IN_WELL:
			// Only while no FLINT is held.
			if (o.d.Item(Data.eITEM.FLINT) == 0)
			{
				// Opened with ALL and IGNORE.
				id = Add(new EventQueue(
					eTIME_CTRL.ALL,
					Character.eTYPE.IGNORE
				),
				events);
				{
					// ItemData(FLINT) is queued first, and RemoveItemData(FLINT, NONE) comes
					// second.
					Add(new EventQueue(
						eTYPE.ITEM,
						new ItemData(
							Data.eITEM.FLINT,
							Data.eITEM_ROPE.NONE,
							false,
							1,
							true
						)
					),
					id);
					// Queued after the give, the reverse of the removal-then-give order used by
					// the other pickups.
					Add(new EventQueue(
						eTYPE.REMOVE_ITEM,
						new RemoveItemData(
							Data.eITEM.FLINT,
							Data.eITEM_SUB.NONE
						)
					),
					id);
					// Read now. On a first occurrence the store and DIARY 10 are added; on later
					// requests with no flint held only the two item steps are queued.
					if (o.d.Event(events) == 0)
					{
						// Stores 1 with eEVENT.NONE, first time only.
						Add(new EventQueue(
							eTYPE.SET_EVENT,
							new SetData(Character.eTYPE.IGNORE, 1, Data.eEVENT.NONE)
						),
						id);
						// DIARY 10, first time only.
						Add(new EventQueue(
							eTYPE.SET_KEY,
							new KeyData(
								Data.eKEY.DIARY,
								10
							)
						),
						id);
					}
				}
			}
			// When flint is held, id stays -1 and the method returns false.
			break;

		// Diary pickup, queued once.
		case Data.eEVENT.GET_DIARY:
			// Only while this event reads 0.
			if (o.d.Event(events) == 0)
			{
				// Opened with ALL and IGNORE.
				id = Add(new EventQueue(
					eTIME_CTRL.ALL,
					Character.eTYPE.IGNORE
				),
				events);
				{
					// The DIARY item is removed before it is given.
					Add(new EventQueue(
						eTYPE.REMOVE_ITEM,
						new RemoveItemData(
							Data.eITEM.DIARY
						)
					),
					id);
					// Gives one DIARY with false, 1, true.
					Add(new EventQueue(
						eTYPE.ITEM,
						new ItemData(
							Data.eITEM.DIARY,
							Data.eITEM_ROPE.NONE,
							false,
							1,
							true
						)
					),
					id);
					// Stores 1 with eEVENT.NONE.
					Add(new EventQueue(
						eTYPE.SET_EVENT,
						new SetData(Character.eTYPE.IGNORE, 1, Data.eEVENT.NONE)
					),
					id);
					// DIARY gets 20, twice the 10 used by the smaller diary steps. READ_DIARY also
					// passes 20.
					Add(new EventQueue(
						eTYPE.SET_KEY,
						new KeyData(
							Data.eKEY.DIARY,
							20
						)
					),
					id);
				}
			}
			// When the diary was already picked up, id stays -1 and nothing is queued.
			break;

		// Reading the diary. Both the first read and later reads build a sequence.
		case Data.eEVENT.READ_DIARY:
			// On a first read, fire effects stop, quick BGM 8 plays, narration 4 runs, fire
			// resumes and music is restored; then KEY_DIARY is stored and DIARY gets 20. The else
			// path only shows narration 4 between a UI hide and a UI restore.
			if (o.d.Event(events) == 0)
			{
				//　プレイヤーの方向
				o.GetHero()._ad.double_tap = false;

				// Opened with ALL and IGNORE on the first read.
				id = Add(new EventQueue(eTIME_CTRL.ALL, Character.eTYPE.IGNORE), events);
				{
					// 停止
					Add(new EventQueue(
						eTYPE.FUNC,
						new FuncData(StopFireAll, -1)
					),
					id);
					// クレセントムーン
					Add(new EventQueue(
						eTYPE.FUNC,
						new FuncData(StartQuickBGM, 8)
					),
					id);
					// ShowUI 0 comes after the music and fire changes here, where most scenes hide
					// the UI first.
					Add(new EventQueue(
							eTYPE.FUNC,
							new FuncData(ShowUI, 0)
					),
					id);
					// Narration 4, the same id the repeat path uses.
					Add(new EventQueue(
						eTYPE.NARRATION,
						new NarrationData(4)
					),
					id);
					// Pairs with the StopFireAll at the start of this branch.
					Add(new EventQueue(
						eTYPE.FUNC,
						new FuncData(
							ResumeFireAll, -1
						)
					),
					id);
					// (int)o.d.Bgm() is read while queuing, so the restored track is the one
					// stored at call time, before any queued music step has run. QUEENS_NAME and
					// SECRET_OF_WITCH restore music the same way.
					Add(new EventQueue(
						eTYPE.FUNC,
						new FuncData(
							StartBGM,
							(int)o.d.Bgm()
						)
					),
					id);
					// UI back on before the store and key steps.
					Add(new EventQueue(
						eTYPE.FUNC,
						new FuncData(ShowUI, 1)
					),
					id);
					// Stores 1 for KEY_DIARY.
					Add(new EventQueue(
						eTYPE.SET_EVENT,
						new SetData(
							Character.eTYPE.IGNORE,
							1,
							Data.eEVENT.KEY_DIARY
						)
					),
					id);
					// Stores 1 with eEVENT.NONE.
					Add(new EventQueue(
						eTYPE.SET_EVENT,
						new SetData(Character.eTYPE.IGNORE, 1, Data.eEVENT.NONE)
					),
					id);
					// 日記の解読1 → 20
					Add(new EventQueue(
						eTYPE.SET_KEY,
						new KeyData(
							Data.eKEY.DIARY,
							20
						)
					),
					id);
				}
			}
			else
			{
				// Repeat read: an ALL header and three steps, with no music, fire or key change.
				id = Add(new EventQueue(eTIME_CTRL.ALL, Character.eTYPE.IGNORE), events);
				{
					// Hides the UI for the narration.
					Add(new EventQueue(
					eTYPE.FUNC,
					new FuncData(ShowUI, 0)
				),
				id);

					// Same narration 4 as the first read.
					Add(new EventQueue(
						eTYPE.NARRATION,
						new NarrationData(4)
					),
					id);
					// Restores the UI after the narration.
					Add(new EventQueue(
					eTYPE.FUNC,
					new FuncData(ShowUI, 1)
				),
				id);
				}
			}
			// Both branches set id, so this case never returns false through the tail's final
			// line.
			break;
		// Unchecked one-step sequence: a NONE header and a single store of 1 on every request.
		case Data.eEVENT.TWO_MOTHER_STATUE:
			id = Add(new EventQueue(eTIME_CTRL.NONE, Character.eTYPE.IGNORE), events);
			{
				// The only step of this sequence.
				Add(new EventQueue(
					eTYPE.SET_EVENT,
					new SetData(Character.eTYPE.IGNORE, 1, Data.eEVENT.NONE)
				),
				id);// シチュエーションを処理
			}
			// Leaves with id set on every request.
			break;

		// Same one-step shape as TWO_MOTHER_STATUE, with no check.
		case Data.eEVENT.PRAY_TO_MOTHER_STATUE:
			id = Add(new EventQueue(
				eTIME_CTRL.NONE,
				Character.eTYPE.IGNORE
			),
			events);
			{
				// The only step of this sequence.
				Add(new EventQueue(
					eTYPE.SET_EVENT,
					new SetData(Character.eTYPE.IGNORE, 1, Data.eEVENT.NONE)
				),
				id);// シチュエーションを処理
			}
			// Leaves with id set on every request.
			break;
		// Same one-step shape, with no check.
		case Data.eEVENT.INTO_LAKE:
			id = Add(new EventQueue(
				eTIME_CTRL.NONE, Character.eTYPE.IGNORE
			),
			events);
			{
				// The only step of this sequence.
				Add(new EventQueue(
					eTYPE.SET_EVENT,
					new SetData(Character.eTYPE.IGNORE, 1, Data.eEVENT.NONE)
				),
				id);// シチュエーションを処理
			}
			// Leaves with id set on every request.
			break;
		// Baby ornament pickup in the left tower.
		case Data.eEVENT.BABY_STATUE_IN_LEFT_TOWER:
			// Only while this event reads 0. The ornament is removed, given, the event stored, and
			// HOPE gets 20.
			if (o.d.Event(events) == 0)
			{
				// NONE time control with IGNORE.
				id = Add(new EventQueue(
					eTIME_CTRL.NONE,
					Character.eTYPE.IGNORE
				),
				events);
				{
					// Removes BABY_ORNAMENT before giving it.
					Add(new EventQueue(
						eTYPE.REMOVE_ITEM,
						new RemoveItemData(
							Data.eITEM.BABY_ORNAMENT,
							Data.eITEM_SUB.NONE
						)
					),
					id);
					// Gives one BABY_ORNAMENT with false, 1, true.
					Add(new EventQueue(
						eTYPE.ITEM,
						new ItemData(
							Data.eITEM.BABY_ORNAMENT,
							Data.eITEM_ROPE.NONE,
							false,
							1,
							true
						)
					),
					id);
					// Stores 1 with eEVENT.NONE.
					Add(new EventQueue(
						eTYPE.SET_EVENT,
						new SetData(Character.eTYPE.IGNORE, 1, Data.eEVENT.NONE)
					),
					id);
					// HOPE gets 20.
					Add(new EventQueue(
						eTYPE.SET_KEY,
						new KeyData(
							Data.eKEY.HOPE,
							20
						)
					),
					id);
				}
			}
			// When the ornament was already taken, id stays -1 and nothing is queued.
			break;
		// Placing the ornament on the statue, once.
		case Data.eEVENT.BABY_TO_MOTHER:
			// Only while this event reads 0.
			if (o.d.Event(events) == 0)
			{
				//　プレイヤーの方向
				o.GetHero()._ad.double_tap = false;

				// Only HERO is given EXCLUSIVE_ANIMATION.
				id = Add(new EventQueue(eTIME_CTRL.EXCLUSIVE_ANIMATION, Character.eTYPE.HERO), events);
				{
					// The hero's TRIGGER_35 plays before the ornament is placed and before the UI
					// is hidden.
					Add(new EventQueue(
						eTYPE.TRIGGER,
						new TriggerData(
							Character.eTYPE.HERO,
							Character.eTRIGGER_ID.TRIGGER_35,
							true
						)
					),
					id);
					// PUT_BABY_ORNAMENT is placed with false and 1.
					Add(new EventQueue(
						eTYPE.APPEAR_ITEM,
						new AppearItemData(
							Data.eITEM.NONE,
							Data.eITEM_SUB.PUT_BABY_ORNAMENT, false, 1
						)
					),
					id);
					// 一時的にUI消去
					Add(new EventQueue(
							eTYPE.FUNC,
							new FuncData(ShowUI, 0)
					),
					id);
					// Narration 23 comes between the UI hide and the band stop.
					Add(new EventQueue(
						eTYPE.NARRATION,
						new NarrationData(23)
					),
					id);
					// The band stops after the narration here.
					Add(new EventQueue(
						eTYPE.FUNC,
						new FuncData(SetUIBand, 0)
					),
					id);
					// One-second pause, then size 12f and the DAGGER animation with 1.
					Add(new EventQueue(
						eTYPE.DELAY,
						1f
					),
					id);
					// Size 12f using the one-argument constructor.
					Add(new EventQueue(
						eTYPE.CAMERA_SIZE_FIX_ON,
						new CameraEffectData(
							12f
						)
					),
					id);
					// Animates eITEM.DAGGER with sub-item NONE and 1, passing this. GET_DAGGER
					// later removes and gives the same item.
					Add(new EventQueue(
						eTYPE.ITEM_ANIMATION,
						new ItemAnimationData(
							Data.eITEM.DAGGER,
							Data.eITEM_SUB.NONE,
							1
						),
						this
					),
					id);
					// One-second hold after the dagger animation.
					Add(new EventQueue(
						eTYPE.DELAY,
						1f
					),
					id);

					// The store is queued before the camera, band and UI return.
					Add(new EventQueue(
						eTYPE.SET_EVENT,
						new SetData(
							Character.eTYPE.IGNORE,
							1,
							Data.eEVENT.NONE
						)
					),
					id); // シチュエーションを処理
					// Closes the 12f size step.
					Add(new EventQueue(
						eTYPE.CAMERA_SIZE_FIX_OFF,
						new CameraEffectData(0)
					),
					id);
					// Band back on.
					Add(new EventQueue(
						eTYPE.FUNC,
						new FuncData(SetUIBand, 1)
					),
					id);
					// UI back on before HOPE 20, the last step.
					Add(new EventQueue(
						eTYPE.FUNC,
						new FuncData(ShowUI, 1)
					),
					id);// UI消去を復帰
					// HOPE gets 20, the same amount as the ornament pickup.
					Add(new EventQueue(
						eTYPE.SET_KEY,
						new KeyData(
							Data.eKEY.HOPE,
							20
						)
					),
					id);
				}
			}
			// When this event already reads 1, id stays -1 and nothing is queued.
			break;
		// Dagger pickup, queued once.
		case Data.eEVENT.GET_DAGGER:
			// Only while this event reads 0.
			if (o.d.Event(events) == 0)
			{
				// NONE time control with IGNORE.
				id = Add(new EventQueue(
					eTIME_CTRL.NONE,
					Character.eTYPE.IGNORE
				),
				events);
				{
					// Removes DAGGER before giving it.
					Add(new EventQueue(
						eTYPE.REMOVE_ITEM,
						new RemoveItemData(
							Data.eITEM.DAGGER,
							Data.eITEM_SUB.NONE
						)
					),
					id);
					// Gives one DAGGER.
					Add(new EventQueue(
						eTYPE.ITEM,
						new ItemData(
							Data.eITEM.DAGGER,
							Data.eITEM_ROPE.NONE,
							false,
							1,
							true
						)
					),
					id);
					// Stores 1 with eEVENT.NONE.
					Add(new EventQueue(
						eTYPE.SET_EVENT,
						new SetData(Character.eTYPE.IGNORE, 1, Data.eEVENT.NONE)
					),
					id);
					// HOPE 20.
					Add(new EventQueue(
						eTYPE.SET_KEY,
						new KeyData(
							Data.eKEY.HOPE,
							20
						)
					),
					id);
				}
			}
			// When this event already reads 1, id stays -1.
			break;
		// Unchecked one-step sequence: a NONE header and one store of 1.
		case Data.eEVENT.QUEEN_INDICATE_BACK:
			id = Add(new EventQueue(
				eTIME_CTRL.NONE,
				Character.eTYPE.IGNORE
			),
			events);
			{
				// The only step.
				Add(new EventQueue(
					eTYPE.SET_EVENT,
					new SetData(Character.eTYPE.IGNORE, 1, Data.eEVENT.NONE)
				),
				id);// シチュエーションを処理
			}
			// Leaves with id set on every request.
			break;
		// Same one-step shape, with no check.
		case Data.eEVENT.ADOLESCENT_IS_BRIDGE:
			id = Add(new EventQueue(eTIME_CTRL.NONE, Character.eTYPE.IGNORE), events);
			{
				// The only step.
				Add(new EventQueue(
					eTYPE.SET_EVENT,
					new SetData(Character.eTYPE.IGNORE, 1, Data.eEVENT.NONE)
				),
				id);// シチュエーションを処理
			}
			// Leaves with id set on every request.
			break;
		// Same one-step shape, with no check.
		case Data.eEVENT.MOON_AIMING_TIME:
			id = Add(new EventQueue(eTIME_CTRL.NONE, Character.eTYPE.IGNORE), events);
			{
				// The only step.
				Add(new EventQueue(
					eTYPE.SET_EVENT,
					new SetData(Character.eTYPE.IGNORE, 1, Data.eEVENT.NONE)
				),
				id);// シチュエーションを処理
			}
			// Leaves with id set on every request.
			break;
		// The queen's mark scene, queued once.
		case Data.eEVENT.QUEENS_MARK:
			// Only while this event reads 0. GET_DOC reads this event to decide whether to remove
			// THIEF_BOOK.
			if (o.d.Event(events) == 0)
			{
				// The double_tap reset has no leading comment here but works as in the other
				// cases: assigned immediately, before the header is queued.
				o.GetHero()._ad.double_tap = false;

				// Only HERO is given EXCLUSIVE_ANIMATION.
				id = Add(new EventQueue(
					eTIME_CTRL.EXCLUSIVE_ANIMATION,
					Character.eTYPE.HERO
				),
				events);
				{
					// Quick BGM 8 is queued before the UI is hidden, unlike most scenes.
					Add(new EventQueue(
						eTYPE.FUNC,
						new FuncData(
							StartQuickBGM, 8
						)
					),
					id);
					// 一時的にUI消去
					Add(new EventQueue(
						eTYPE.FUNC,
						new FuncData(ShowUI, 0)
					),
					id);
					// Band stops before ResumeSteam is queued with -1.
					Add(new EventQueue(
						eTYPE.FUNC,
						new FuncData(SetUIBand, 0)
					),
					id);
					// SP1
					Add(new EventQueue(
						eTYPE.FUNC,
						new FuncData(ResumeSteam, -1) // 停止を解除
					),
					id);
					// The DELAY steps in this case total 22.5 seconds: 1, 1, 1, 0.5, 2, 2, 2, 2,
					// 1, 8 and 2.
					Add(new EventQueue(
						eTYPE.DELAY,
						1f
					),
					id);
					// Size 12 is passed as an int literal.
					Add(new EventQueue(
						eTYPE.CAMERA_SIZE_FIX_ON,
						new CameraEffectData(12)
					),
					id);
					// The hero's TRIGGER_8 comes before DAGGER_AT_MARK is placed.
					Add(new EventQueue(
						eTYPE.TRIGGER,
						new TriggerData(
							Character.eTYPE.HERO,
							Character.eTRIGGER_ID.TRIGGER_8,
							true
						)
					),
					id);
					// Places the DAGGER_AT_MARK sub-item with no further values.
					Add(new EventQueue(
						eTYPE.APPEAR_ITEM,
						new AppearItemData(
							Data.eITEM.NONE,
							Data.eITEM_SUB.DAGGER_AT_MARK
						)
					),
					id);
					// One-second wait before the same sub-item is animated with 0.
					Add(new EventQueue(
						eTYPE.DELAY,
						1f
					),
					id);
					// 台座にナイフをかざして光らせる
					Add(new EventQueue(
						eTYPE.ITEM_ANIMATION,
						new ItemAnimationData(
							Data.eITEM.NONE,
							Data.eITEM_SUB.DAGGER_AT_MARK,
							0
						),
						this
					),
					id);
					// One-second wait after the animation, then the size is released.
					Add(new EventQueue(
						eTYPE.DELAY,
						1f
					),
					id);
					// Size released before SetIslandAll and the light stages.
					Add(new EventQueue(
						eTYPE.CAMERA_SIZE_FIX_OFF,
						new CameraEffectData(0)
					),
					id);

					// 光が囲む
					Add(new EventQueue(
						eTYPE.FUNC,
						new FuncData(SetIslandAll, -1) // 地面の処理 
					),
					id);

					// 囲みはじめ
					Add(new EventQueue(
						eTYPE.CAMERA_EFFECT_START,
						new CameraEffectData(
							SPEND_LIGHT_1, -1,
							4 // 端
						),
						this
					),
					id);

					// The light spreads in four stages. Each pairs a CAMERA_EFFECT_START at
					// SPEND_LIGHT_1 to SPEND_LIGHT_4, second value -1 and third 4, with SpendLight
					// 0 to 3. The stages are separated by 2-second delays. Only the first stage
					// has the 0.5-second wait between its camera step and SpendLight.
					Add(new EventQueue(
						eTYPE.DELAY,
						0.5f
					),
					id);
					// Stage 0 of SpendLight.
					Add(new EventQueue(
						eTYPE.FUNC,
						new FuncData(SpendLight, 0)
					),
					id);

					// 更にすすむ
					Add(new EventQueue(
						eTYPE.DELAY,
						2f
					),
					id);
					// Second stage at SPEND_LIGHT_2, with SpendLight 1 right after it.
					Add(new EventQueue(
						eTYPE.CAMERA_EFFECT_START,
						new CameraEffectData(
							SPEND_LIGHT_2, -1,
							4 // 最奥
						),
						this
					),
					id);
					// Stage 1 of SpendLight.
					Add(new EventQueue(
						eTYPE.FUNC,
						new FuncData(SpendLight, 1)
					),
					id);

					// Two seconds between stages 1 and 2.
					Add(new EventQueue(
						eTYPE.DELAY,
						2f
					),
					id);
					// 光が海につたう
					Add(new EventQueue(
						eTYPE.CAMERA_EFFECT_START,
						new CameraEffectData(
							SPEND_LIGHT_3, -1,
							4 // 端
						),
						this
					),
					id);
					// Stage 2 of SpendLight, right after the SPEND_LIGHT_3 camera step.
					Add(new EventQueue(
						eTYPE.FUNC,
						new FuncData(SpendLight, 2)
					),
					id);

					// Two seconds between stages 2 and 3.
					Add(new EventQueue(
						eTYPE.DELAY,
						2f
					),
					id);
					// 光が海を目指す
					Add(new EventQueue(
						eTYPE.CAMERA_EFFECT_START,
						new CameraEffectData(
							SPEND_LIGHT_4, -1,
							4 // 最奥
						),
						this
					),
					id);
					// Stage 3 of SpendLight, the last, right after the SPEND_LIGHT_4 camera step.
					Add(new EventQueue(
						eTYPE.FUNC,
						new FuncData(SpendLight, 3)
					),
					id);

					// 光が満ちる
					Add(new EventQueue(
						eTYPE.DELAY,
						2f
					),
					id);

					// SetIslandHero and ShowCharacter(HERO) come after the four stages and before
					// CAMERA_EFFECT_END. They pair with SetIslandAll, queued before the first
					// stage.
					Add(new EventQueue(
						eTYPE.FUNC,
						new FuncData(SetIslandHero, -1) // 島の地面を元に戻す
					),
					id);
					// ShowCharacter receives HERO's enum value cast to int.
					Add(new EventQueue(
						eTYPE.FUNC,
						new FuncData(ShowCharacter, (int)Character.eTYPE.HERO)
					),
					id);

					// Ends the last of the four light effects, passing this like the START steps.
					Add(new EventQueue(
						eTYPE.CAMERA_EFFECT_END,
						new CameraEffectData(
							0f
						),
						this
					),
					id);
					// Band back on before narration 37.
					Add(new EventQueue(
						eTYPE.FUNC,
						new FuncData(SetUIBand, 1)
					),
					id);

					// Narration 37 is queued after the band returns but while the UI is still
					// hidden.
					Add(new EventQueue(
						eTYPE.NARRATION, // 光を使いましたか
						new NarrationData(37)
					),
					id);
					// One second between the narration and subtitle set 7.
					Add(new EventQueue(
						eTYPE.DELAY,
						1f
					),
					id);
					// Subtitle set 7 is created, held 8 seconds, cleared with 2, and destroyed
					// with 2 after another 2 seconds: 10 seconds from creation to destruction.
					// QUEENS_NAME and BAD_END use the same create, wait, clear, destroy order.
					Add(new EventQueue(
						eTYPE.FUNC,
						new FuncData(
							CreateSubtitles, 7
						)
					),
					id);
					// The 8-second hold for subtitle set 7.
					Add(new EventQueue(
						eTYPE.DELAY,
						8f
					),
					id);
					// Clear is queued with 2.
					Add(new EventQueue(
						eTYPE.FUNC,
						new FuncData(
							ClearSubtitles, 2
						)
					),
					id);
					// Two seconds between clear and destroy.
					Add(new EventQueue(
						eTYPE.DELAY,
						2f
					),
					id);
					// Destroy is queued with 2, the same value the clear used.
					Add(new EventQueue(
						eTYPE.FUNC,
						new FuncData(
							DestroySubtitles, 2
						)
					),
					id);
					// UI back on after the subtitles are destroyed.
					Add(new EventQueue(
						eTYPE.FUNC,
						new FuncData(ShowUI, 1)
					),
					id);
					// Music switches to track 11 rather than restoring o.d.Bgm().
					Add(new EventQueue(
						eTYPE.FUNC,
						new FuncData(StartBGM, 11) // スケール
					),
					id);
					// Stores 1 for KEY_HOPE.
					Add(new EventQueue(
						eTYPE.SET_EVENT,
						new SetData(
							Character.eTYPE.IGNORE,
							1,
							Data.eEVENT.KEY_HOPE
						)
					),
					id);
					// Stores 1 with eEVENT.NONE.
					Add(new EventQueue(
						eTYPE.SET_EVENT,
						new SetData(Character.eTYPE.IGNORE, 1, Data.eEVENT.NONE)
					),
					id);// シチュエーションを処理
					// GET_DOC reads QUEENS_MARK the same way, so the THIEF_BOOK removal is queued
					// by whichever of the two is queued while the other already reads 1.
					if (o.d.Event(Data.eEVENT.GET_DOC) == 1)
					{          // 魔女の書を手に入れている
						// Removes the THIEF_BOOK sub-item.
						Add(new EventQueue(
							eTYPE.REMOVE_ITEM,
							new RemoveItemData(
								Data.eITEM.NONE,
								Data.eITEM_SUB.THIEF_BOOK
							)
						),
						id);//  盗人の書削除
					}
					// HOPE 20 is queued before the optional WELL_OLD_MAN trigger.
					Add(new EventQueue(
						eTYPE.SET_KEY,
						new KeyData(
							Data.eKEY.HOPE,
							20
						)
					),
					id);
					// The extra trigger is queued only if the well old man's stored index equals
					// TRIGGER_14 as resolved on character[WELL_OLD_MAN]. Both are read when the event fires.
					if (o.d.ViaIndex(Character.eTYPE.WELL_OLD_MAN) ==
							o.character[(int)Character.eTYPE.WELL_OLD_MAN].GetTriggerID(Character.eTRIGGER_ID.TRIGGER_14))
					{
						// TriggerData is built with the named argument repeat set to false.
						Add(new EventQueue(
							eTYPE.TRIGGER,
							new TriggerData(
								Character.eTYPE.WELL_OLD_MAN,
								Character.eTRIGGER_ID.TRIGGER_15,
								repeat: false
							)
						),
						id); // ノイズが発生してメッセージ切り替え
					}
				}
			}
			// When this event already reads 1, id stays -1.
			break;

		// Unchecked one-step sequence.
		case Data.eEVENT.STORAGE_WHEN_NO_FISHERMAN:
			id = Add(new EventQueue(
				eTIME_CTRL.NONE,
				Character.eTYPE.IGNORE
			),
			events);
			{
				// The only step.
				Add(new EventQueue(
					eTYPE.SET_EVENT,
					new SetData(Character.eTYPE.IGNORE, 1, Data.eEVENT.NONE)
				),
				id);// シチュエーションを処理
			}
			// Leaves with id set on every request.
			break;
		// Same one-step shape, with no check.
		case Data.eEVENT.LIGHT_IN_STORAGE:
			id = Add(new EventQueue(
				eTIME_CTRL.NONE,
				Character.eTYPE.IGNORE
			),
			events);
			{
				// The only step.
				Add(new EventQueue(
					eTYPE.SET_EVENT,
					new SetData(Character.eTYPE.IGNORE, 1, Data.eEVENT.NONE)
				),
				id); // シチュエーションを処理
			}
			// Leaves with id set on every request.
			break;
		// Same one-step shape, with no check.
		case Data.eEVENT.STORAGE_FROM_STAIRS:
			id = Add(new EventQueue(
				eTIME_CTRL.NONE,
				Character.eTYPE.IGNORE
			),
			events);
			{
				// The only step.
				Add(new EventQueue(
					eTYPE.SET_EVENT,
					new SetData(Character.eTYPE.IGNORE, 1, Data.eEVENT.NONE)
				),
				id); // シチュエーションを処理
			}
			// Leaves with id set on every request.
			break;
		// Pillar room. The store depends on the type argument.
		case Data.eEVENT.PILLER_ROOM:
			// The header is queued for any caller, so id is set even when nothing is added below.
			id = Add(new EventQueue(eTIME_CTRL.NONE, Character.eTYPE.IGNORE), events);
			{
				// プレイヤー制御邪魔する柱
				if (type == o.map.Target()._type)
				{
					// Queued only when the type argument equals o.map.Target()._type, read now.
					// With the default IGNORE, it is compared against the target's type like any
					// other value.
					Add(new EventQueue(
						eTYPE.SET_EVENT,
						new SetData(
							Character.eTYPE.IGNORE,
							1,
							Data.eEVENT.NONE
						)
					),
					id); // シチュエーションを処理
				}
			}
			// Leaves with id set in both outcomes of the type check.
			break;

		// Rusted ring dialogue, queued once.
		case Data.eEVENT.RUSTED_RING:
			// Only while this event reads 0.
			if (o.d.Event(events) == 0)
			{
				// プレイヤーの方向
				o.GetHero()._ad.double_tap = false;

				// Opened with ALL and IGNORE.
				id = Add(new EventQueue(eTIME_CTRL.ALL, Character.eTYPE.IGNORE), events);
				{
					// あの男ならばそのようなもの
					Add(new EventQueue(
						eTYPE.TRIGGER,
						new TriggerData(
							Character.eTYPE.GOLDSMITH,
							Character.eTRIGGER_ID.TRIGGER_2,
							false
						)
					),
					id);
					// Stores 1 with eEVENT.NONE after the GOLDSMITH trigger, which passes false as
					// its third value.
					Add(new EventQueue(
						eTYPE.SET_EVENT,
						new SetData(Character.eTYPE.IGNORE, 1, Data.eEVENT.NONE)
					),
					id);
				}
			}
			// When this event already reads 1, id stays -1.
			break;

		// Ring pickup. The item steps run on every request, the store and key only the first time.
		case Data.eEVENT.GET_RING:
			// Opened with ALL and IGNORE, with no check, so the header and the two item steps are
			// always queued.
			id = Add(new EventQueue(
				eTIME_CTRL.ALL,
				Character.eTYPE.IGNORE
			),
			events);
			{
				// Removes the RING before giving it.
				Add(new EventQueue(
					eTYPE.REMOVE_ITEM,
					new RemoveItemData(
						Data.eITEM.RING
					)
				),
				id);
				// Gives one RING.
				Add(new EventQueue(
					eTYPE.ITEM,
					new ItemData(
						Data.eITEM.RING,
						Data.eITEM_ROPE.NONE,
						false,
						1,
						true
					)
				),
				id);
				// Read now. Only a first occurrence adds the store and RING 50.
				if (o.d.Event(events) == 0)
				{
					// Stores 1 with eEVENT.NONE, first time only.
					Add(new EventQueue(
						eTYPE.SET_EVENT,
						new SetData(
							Character.eTYPE.IGNORE,
							1,
							Data.eEVENT.NONE
						)
					),
					id); // シチュエーションを処理
					// RING gets 50 here. QUEENS_NAME's first run also passes 50.
					Add(new EventQueue(
						eTYPE.SET_KEY,
						new KeyData(
							Data.eKEY.RING,
							50
						)
					),
					id); // 呪いの指輪解読
				}
			}
			// Leaves with id set on every request.
			break;

		// The queen's name. A full scene the first time, a short replay afterwards.
		case Data.eEVENT.QUEENS_NAME:
			// The first-time path runs while this event reads 0. The else path replays only the
			// trigger and narration.
			if (o.d.Event(events) == 0)
			{
				//　プレイヤーの方向
				o.GetHero()._ad.double_tap = false;

				// Only HERO is given EXCLUSIVE_ANIMATION.
				id = Add(new EventQueue(
					eTIME_CTRL.EXCLUSIVE_ANIMATION,
					Character.eTYPE.HERO
				),
				events);
				{
					// The sequence opens with a one-second wait before the UI is hidden.
					Add(new EventQueue(
						eTYPE.DELAY,
						1f
					),
					id);
					Add(new EventQueue(
							eTYPE.FUNC,
							new FuncData(ShowUI, 0)
					),
					id);
					// Size 10f with the one-argument constructor.
					Add(new EventQueue(
						eTYPE.CAMERA_SIZE_FIX_ON,
						new CameraEffectData(10f)
					),
					id);
					// The hero's TRIGGER_31, with true, comes before narration 14. The else path
					// queues the same pair.
					Add(new EventQueue(
						eTYPE.TRIGGER,
						new TriggerData(
							Character.eTYPE.HERO,
							Character.eTRIGGER_ID.TRIGGER_31,
							true
						)
					),
					id);
					// Narration 14, also used by the replay path.
					Add(new EventQueue(
						eTYPE.NARRATION,
						new NarrationData(14)
					),
					id);
					// Quick BGM 8, then StopFireAll, both after the narration.
					Add(new EventQueue(
						eTYPE.FUNC,
						new FuncData(StartQuickBGM, 8)
					),
					id);
					// Paired with ResumeFireAll near the end of this branch.
					Add(new EventQueue(
						eTYPE.FUNC,
						new FuncData(StopFireAll, -1)
					),
					id);

					// The band stop comes after the fire stop here.
					Add(new EventQueue(
						eTYPE.FUNC,
						new FuncData(SetUIBand, 0)
					),
					id);
					// SetYOffsetLower 0 here is matched by SetYOffsetLower 1 after the white
					// display is switched back. BAD_END uses the same pair.
					Add(new EventQueue(
						eTYPE.FUNC,
						new FuncData(SetYOffsetLower, 0)
					),
					id);

					// One-second wait before the white display turns on.
					Add(new EventQueue(
						eTYPE.DELAY,
						1f
					),
					id);
					// SetWhiteDisplay with Utils.SetBitmap(1, 1) opens a pair closed by
					// Utils.SetBitmap(1, 0), with only the hero's TRIGGER_26 between them.
					Add(new EventQueue(
						eTYPE.FUNC,
						new FuncData(
							SetWhiteDisplay, Utils.SetBitmap(1, 1)
						)
					),
					id);
					// シャイターン：聴こえる！聴こえるぞォ！俺はお前を知っている！
					Add(new EventQueue(
						eTYPE.TRIGGER,
						new TriggerData(
							Character.eTYPE.HERO,
							Character.eTRIGGER_ID.TRIGGER_26,
							true
						)
					),
					id);
					// Closes the white display pair.
					Add(new EventQueue(
						eTYPE.FUNC,
						new FuncData(
							SetWhiteDisplay, Utils.SetBitmap(1, 0)
						)
					),
					id);
					// Band back on.
					Add(new EventQueue(
						eTYPE.FUNC,
						new FuncData(SetUIBand, 1)
					),
					id);
					// Closes the SetYOffsetLower pair.
					Add(new EventQueue(
						eTYPE.FUNC,
						new FuncData(SetYOffsetLower, 1)
					),
					id);
					// Releases the 10f size.
					Add(new EventQueue(
						eTYPE.CAMERA_SIZE_FIX_OFF,
						new CameraEffectData(0)
					),
					id);
					// Places the BONFIRE sub-item with false and 0.
					Add(new EventQueue(
						eTYPE.APPEAR_ITEM,
						new AppearItemData(
							Data.eITEM.NONE,
							Data.eITEM_SUB.BONFIRE, false, 0
						)
					),
					id);
					// One second before the CURSE_OFF notice.
					Add(new EventQueue(
						eTYPE.DELAY,
						1f
					),
					id);
					// Notice with CURSE_OFF.
					Add(new EventQueue(
						eTYPE.NOTICE,
						new NoticeData(Notice.eTYPE.CURSE_OFF)
					),
					id);
					// Stores 1 for KEY_RING.
					Add(new EventQueue(
						eTYPE.SET_EVENT,
						new SetData(
							Character.eTYPE.IGNORE,
							1,
							Data.eEVENT.KEY_RING
						)
					),
					id);
					// Stores 1 with eEVENT.NONE.
					Add(new EventQueue(
						eTYPE.SET_EVENT,
						new SetData(
							Character.eTYPE.IGNORE, 1, Data.eEVENT.NONE
						)
					),
					id);
					// One second before subtitle set 6.
					Add(new EventQueue(
						eTYPE.DELAY,
						1f
					),
					id);
					// Subtitle set 6 is created with a one-second wait before it.
					Add(new EventQueue(
						eTYPE.FUNC,
						new FuncData(
							CreateSubtitles, 6 // ココロ
						)
					),
					id);
					// JA waits 11 seconds and every other language waits 8, to match the
					// subtitle length. The clear and destroy steps below follow from this wait.
					if (o.d.lang == Data.eLANG.JA)
					{  // 日本語と英語で台詞が異なる
						// JA hold length.
						Add(new EventQueue(
							eTYPE.DELAY,
							11f
						),
						id);
					}
					else
					{
						// Hold length for every other language.
						Add(new EventQueue(
							eTYPE.DELAY,
							8f
						),
						id);
					}
					// Counting from CreateSubtitles 6, JA reaches this clear after 11 seconds and
					// the destroy after 13. Other languages reach them after 8 and 10 seconds.
					Add(new EventQueue(
						eTYPE.FUNC,
						new FuncData(
							ClearSubtitles, 2
						)
					),
					id);
					// Two seconds between clear and destroy.
					Add(new EventQueue(
						eTYPE.DELAY,
						2f
					),
					id);
					// Destroy is queued with 2.
					Add(new EventQueue(
						eTYPE.FUNC,
						new FuncData(
							DestroySubtitles, 2
						)
					),
					id);
					// Pairs with the StopFireAll earlier in this branch.
					Add(new EventQueue(
						eTYPE.FUNC,
						new FuncData(ResumeFireAll, -1)
					),
					id);
					// The track number comes from o.d.Bgm() at call time.
					Add(new EventQueue(
						eTYPE.FUNC,
						new FuncData(
							StartBGM,
							(int)o.d.Bgm()
						)
					),
					id);

					// UI back on before the ring key step.
					Add(new EventQueue(
						eTYPE.FUNC,
						new FuncData(ShowUI, 1)
					),
					id);
					// 【呪い１解読】
					Add(new EventQueue(
						eTYPE.SET_KEY,
						new KeyData(
							Data.eKEY.RING,
							50
						)
					),
					id); // 呪いの指輪解読
				}
			}
			else
			{
				// Replay path: only HERO is given EXCLUSIVE_ANIMATION. The UI hide, 10f size,
				// TRIGGER_31 and narration 14 are queued, with no music, subtitle, store or key
				// steps.
				id = Add(new EventQueue(
				eTIME_CTRL.EXCLUSIVE_ANIMATION,
				Character.eTYPE.HERO
			),
			events);
				{
					// In the replay, the UI is hidden before the one-second wait; the first-time
					// path waits first.
					Add(new EventQueue(
						eTYPE.FUNC,
						new FuncData(ShowUI, 0)
					),
					id);

					// One-second wait.
					Add(new EventQueue(
						eTYPE.DELAY,
						1f
					),
					id);
					// Size 10f.
					Add(new EventQueue(
						eTYPE.CAMERA_SIZE_FIX_ON,
						new CameraEffectData(10f)
					),
					id);
					// Same trigger as the first-time path.
					Add(new EventQueue(
						eTYPE.TRIGGER,
						new TriggerData(
							Character.eTYPE.HERO,
							Character.eTRIGGER_ID.TRIGGER_31,
							true
						)
					),
					id);
					// Same narration id as the first-time path.
					Add(new EventQueue(
						eTYPE.NARRATION,
						new NarrationData(14)
					),
					id);
					// Releases the size before the UI returns.
					Add(new EventQueue(
						eTYPE.CAMERA_SIZE_FIX_OFF,
						new CameraEffectData(0)
					),
					id);
					// UI back on.
					Add(new EventQueue(
						eTYPE.FUNC,
						new FuncData(ShowUI, 1)
					),
					id);
				}
			}
			// Both branches set id, so this case never returns false through the tail's final
			// line.
			break;

		// Dropping the axe, queued once.
		case Data.eEVENT.DROP_AX:
			// Only while this event reads 0. GET_AX later queues a store of 0 for DROP_AX.
			if (o.d.Event(events) == 0)
			{
				//　プレイヤーの方向
				o.GetHero()._ad.double_tap = false;

				// Only HERO is given EXCLUSIVE_ANIMATION.
				id = Add(new EventQueue(
					eTIME_CTRL.EXCLUSIVE_ANIMATION,
					Character.eTYPE.HERO
				),
				events);
				{
					// One-second wait before the UI is hidden.
					Add(new EventQueue(
						eTYPE.DELAY,
						1f
					),
					id);
					// UI hidden after the opening wait.
					Add(new EventQueue(
						eTYPE.FUNC,
						new FuncData(ShowUI, 0)
					),
					id);
					// バンド停止
					Add(new EventQueue(
						eTYPE.FUNC,
						new FuncData(SetUIBand, 0)
					),
					id);
					// Size 10f with 0.05f.
					Add(new EventQueue(
						eTYPE.CAMERA_SIZE_FIX_ON,
						new CameraEffectData(
							10f,
							0.05f
						)
					),
					id);
					// Camera moves to DROP_AX_POS with 0.05f; the third value is 5, not an
					// o.d.Focus result.
					Add(new EventQueue(
						eTYPE.CAMERA_EFFECT_START,
						new CameraEffectData(
							DROP_AX_POS,
							0.05f,
							5 // 斧演出用
						),
						this
					),
					id);
					// One-second hold before the hero's TRIGGER_6.
					Add(new EventQueue(
						eTYPE.DELAY,
						1f
					),
					id);
					// Hero's TRIGGER_6, with true.
					Add(new EventQueue(
						eTYPE.TRIGGER,
						new TriggerData(
							Character.eTYPE.HERO,
							Character.eTRIGGER_ID.TRIGGER_6,
							true
						)
					),
					id);
					// Places the DROP_AX sub-item. GET_AX later removes the same sub-item.
					Add(new EventQueue(
						eTYPE.APPEAR_ITEM,
						new AppearItemData(
							Data.eITEM.NONE,
							Data.eITEM_SUB.DROP_AX
						)
					),
					id);
					// This ItemData passes 0 and false where pickups pass 1 and true; the values
					// reach ItemData unchanged.
					Add(new EventQueue(
						eTYPE.ITEM,
						new ItemData(
							Data.eITEM.AX,
							Data.eITEM_ROPE.NONE,
							false,
							0,
							false
						)
					),
					id);
					// Closing pair: size off with 0f and 0.1f, then effect end with -1f and 0.05f
					// and without this.
					Add(new EventQueue(
						eTYPE.CAMERA_SIZE_FIX_OFF,
						new CameraEffectData(
							0f,
							0.1f
						)
					),
					id);
					// Effect end here passes no this argument.
					Add(new EventQueue(
						eTYPE.CAMERA_EFFECT_END,
						new CameraEffectData(
							-1f,
							0.05f
						)
					),
					id);
					// Band back on before narration 29.
					Add(new EventQueue(
						eTYPE.FUNC,
						new FuncData(SetUIBand, 1)
					),
					id);
					// Narration 29 is queued after the band returns.
					Add(new EventQueue(
						eTYPE.NARRATION,
						new NarrationData(29)
					),
					id);
					// UI back on before the three stores.
					Add(new EventQueue(
						eTYPE.FUNC,
						new FuncData(ShowUI, 1)
					),
					id);

					// Stores 1 for RELEASE_AX. PUT_LAKE_AX and PUT_CAVE_AX store the same, and
					// GET_AX queues 0 for it.
					Add(new EventQueue(
						eTYPE.SET_EVENT,
						new SetData(
							Character.eTYPE.IGNORE,
							1,
							Data.eEVENT.RELEASE_AX
						)
					),
					id);
					// Stores 1 with eEVENT.NONE.
					Add(new EventQueue(
						eTYPE.SET_EVENT,
						new SetData(
							Character.eTYPE.IGNORE,
							1,
							Data.eEVENT.NONE
						)
					),
					id); // シチュエーションを処理
					// DROP_AX_ROUTE is stored after the NONE store. GET_AX queues 0 for
					// PUT_LAKE_AX, PUT_CAVE_AX, DROP_AX and RELEASE_AX, but not for DROP_AX_ROUTE.
					Add(new EventQueue(
						eTYPE.SET_EVENT,
						new SetData(
							Character.eTYPE.IGNORE,
							1,
							Data.eEVENT.DROP_AX_ROUTE
						)
					),
					id);
				}
			}
			// When this event already reads 1, id stays -1.
			break;

		// The five ROPE_IS_ cases share one shape. Each is checked on that rope's o.d.Rope value
		// being 0. It removes the placed rope by its eITEM_ROPE value, gives a ROPE item tagged
		// with the same value using true, 1, true, then stores 1.
		case Data.eEVENT.ROPE_IS_HOUSE_1:
			// Reads the HOUSE_1 rope's value now.
			if (o.d.Rope(Data.eITEM_ROPE.HOUSE_1) == 0)
			{
				// Opened with ALL and IGNORE.
				id = Add(new EventQueue(eTIME_CTRL.ALL, Character.eTYPE.IGNORE), events);
				{
					// RemoveItemData is given the eITEM_ROPE value directly.
					Add(new EventQueue(
						eTYPE.REMOVE_ITEM,
						new RemoveItemData(
							Data.eITEM_ROPE.HOUSE_1
						)
					),
					id);
					// ItemData passes ROPE, the HOUSE_1 rope value, and true as the third value,
					// where most other pickups pass false.
					Add(new EventQueue(
						eTYPE.ITEM,
						new ItemData(
							Data.eITEM.ROPE,
							Data.eITEM_ROPE.HOUSE_1,
							true,
							1,
							true
						)
					),
					id);
					// Stores 1 with eEVENT.NONE.
					Add(new EventQueue(
						eTYPE.SET_EVENT,
						new SetData(
							Character.eTYPE.IGNORE,
							1,
							Data.eEVENT.NONE
						)
					),
					id); // シチュエーションを処理
				}
			}
			// When the HOUSE_1 rope already reads nonzero, id stays -1.
			break;
		// Same shape for HOUSE_2.
		case Data.eEVENT.ROPE_IS_HOUSE_2:
			// Reads the HOUSE_2 rope's value now.
			if (o.d.Rope(Data.eITEM_ROPE.HOUSE_2) == 0)
			{
				// Opened with ALL and IGNORE.
				id = Add(new EventQueue(eTIME_CTRL.ALL, Character.eTYPE.IGNORE), events);
				{
					// Removes the HOUSE_2 rope.
					Add(new EventQueue(
						eTYPE.REMOVE_ITEM,
						new RemoveItemData(
							Data.eITEM_ROPE.HOUSE_2
						)
					),
					id);
					// Gives ROPE tagged HOUSE_2.
					Add(new EventQueue(
						eTYPE.ITEM,
						new ItemData(
							Data.eITEM.ROPE,
							Data.eITEM_ROPE.HOUSE_2,
							true,
							1,
							true
						)
					),
					id);
					// Stores 1 with eEVENT.NONE.
					Add(new EventQueue(
						eTYPE.SET_EVENT,
						new SetData(
							Character.eTYPE.IGNORE,
							1,
							Data.eEVENT.NONE
						)
					),
					id); // シチュエーションを処理
				}
			}
			// When the HOUSE_2 rope already reads nonzero, id stays -1.
			break;
		// Same shape for HOUSE_3.
		case Data.eEVENT.ROPE_IS_HOUSE_3:
			// Reads the HOUSE_3 rope's value now.
			if (o.d.Rope(Data.eITEM_ROPE.HOUSE_3) == 0)
			{
				// Opened with ALL and IGNORE.
				id = Add(new EventQueue(eTIME_CTRL.ALL, Character.eTYPE.IGNORE), events);
				{
					// Removes the HOUSE_3 rope.
					Add(new EventQueue(
						eTYPE.REMOVE_ITEM,
						new RemoveItemData(
							Data.eITEM_ROPE.HOUSE_3
						)
					),
					id);
					// Gives ROPE tagged HOUSE_3.
					Add(new EventQueue(
						eTYPE.ITEM,
						new ItemData(
							Data.eITEM.ROPE,
							Data.eITEM_ROPE.HOUSE_3,
							true,
							1,
							true
						)
					),
					id);
					// Stores 1 with eEVENT.NONE.
					Add(new EventQueue(
						eTYPE.SET_EVENT,
						new SetData(
							Character.eTYPE.IGNORE,
							1,
							Data.eEVENT.NONE
						)
					),
					id); // シチュエーションを処理
				}
			}
			// When the HOUSE_3 rope already reads nonzero, id stays -1.
			break;
		// Same shape for the TOWER rope.
		case Data.eEVENT.ROPE_IS_TOWER:
			// Reads the TOWER rope's value now.
			if (o.d.Rope(Data.eITEM_ROPE.TOWER) == 0)
			{
				// Opened with ALL and IGNORE.
				id = Add(new EventQueue(eTIME_CTRL.ALL, Character.eTYPE.IGNORE), events);
				{
					// Removes the TOWER rope.
					Add(new EventQueue(
						eTYPE.REMOVE_ITEM,
						new RemoveItemData(
							Data.eITEM_ROPE.TOWER
						)
					),
					id);
					// Gives ROPE tagged TOWER.
					Add(new EventQueue(
						eTYPE.ITEM,
						new ItemData(
							Data.eITEM.ROPE,
							Data.eITEM_ROPE.TOWER,
							true,
							1,
							true
						)
					),
					id);
					// Stores 1 with eEVENT.NONE.
					Add(new EventQueue(
						eTYPE.SET_EVENT,
						new SetData(
							Character.eTYPE.IGNORE,
							1,
							Data.eEVENT.NONE
						)
					),
					id); // シチュエーションを処理
				}
			}
			// When the TOWER rope already reads nonzero, id stays -1.
			break;
		// Same shape for the BOAT rope.
		case Data.eEVENT.ROPE_IS_BOAT:
			// Reads the BOAT rope's value now.
			if (o.d.Rope(Data.eITEM_ROPE.BOAT) == 0)
			{
				// Opened with ALL and IGNORE.
				id = Add(new EventQueue(eTIME_CTRL.ALL, Character.eTYPE.IGNORE), events);
				{
					// Removes the BOAT rope.
					Add(new EventQueue(
						eTYPE.REMOVE_ITEM,
						new RemoveItemData(
							Data.eITEM_ROPE.BOAT
						)
					),
					id);
					// Gives ROPE tagged BOAT.
					Add(new EventQueue(
						eTYPE.ITEM,
						new ItemData(
							Data.eITEM.ROPE,
							Data.eITEM_ROPE.BOAT,
							true,
							1,
							true
						)
					),
					id);
					// Stores 1 with eEVENT.NONE.
					Add(new EventQueue(
						eTYPE.SET_EVENT,
						new SetData(
							Character.eTYPE.IGNORE,
							1,
							Data.eEVENT.NONE
						)
					),
					id); // シチュエーションを処理
				}
			}
			// When the BOAT rope already reads nonzero, id stays -1.
			break;
		// Thief in the forest. The first request and later requests build different sequences.
		case Data.eEVENT.THIEF_IN_FOREST:
			// The first-time path adds a time arrow for THIEF_2 around the thief's TRIGGER_2.
			// Later requests show narration 35 and remove DEMON_SUMMON_DOC.
			if (o.d.Event(events) == 0)
			{
				// プレイヤーの方向
				o.GetHero()._ad.double_tap = false;

				// The first time uses NONE time control with IGNORE.
				id = Add(new EventQueue(
					eTIME_CTRL.NONE,
					Character.eTYPE.IGNORE
				),
				events);
				{
					// マーカー
					Add(new EventQueue(
						eTYPE.FUNC,
						new FuncData(AddTimeArrow, (int)Character.eTYPE.THIEF_2)
					),
					id);

					//　うわぁ〜
					Add(new EventQueue(
						eTYPE.TRIGGER,
						new TriggerData(
							Character.eTYPE.THIEF_2,
							Character.eTRIGGER_ID.TRIGGER_2,
							true
						)
					),
					id);
					// Stores 1 with eEVENT.NONE between the trigger and the arrow removal.
					Add(new EventQueue(
						eTYPE.SET_EVENT,
						new SetData(Character.eTYPE.IGNORE, 1, Data.eEVENT.NONE)
					),
					id);
					// RemoveTimeArrow closes what AddTimeArrow opened, both keyed by THIEF_2's
					// enum value cast to int.
					Add(new EventQueue(
						eTYPE.FUNC,
						new FuncData(RemoveTimeArrow, (int)Character.eTYPE.THIEF_2)
					),
					id);
				}
			}
			else
			{
				//　プレイヤーの方向
				o.GetHero()._ad.double_tap = false;

				// The repeat path uses ALL time control and names THIEF_2 instead of IGNORE.
				id = Add(new EventQueue(eTIME_CTRL.ALL, Character.eTYPE.THIEF_2), events);
				{
					// 一時的にUI消去
					Add(new EventQueue(
						eTYPE.FUNC,
						new FuncData(ShowUI, 0)
					),
					id);
					// Narration 35 between the UI hide and the item removal.
					Add(new EventQueue(
						eTYPE.NARRATION,
						new NarrationData(35)
					),
					id);
					// Removes DEMON_SUMMON_DOC by item alone. The queued step does not depend on
					// how many are held.
					Add(new EventQueue(
						eTYPE.REMOVE_ITEM,
						new RemoveItemData(
							Data.eITEM.DEMON_SUMMON_DOC
						)
					),
					id); //　世界を封印する
					// UI back on.
					Add(new EventQueue(
						eTYPE.FUNC,
						new FuncData(ShowUI, 1)
					),
					id);
				}
			}
			// Both branches set id, so this case never returns false through the tail's final
			// line.
			break;

		// Document translation, no check.
		case Data.eEVENT.TRANSLATION_DOC:
			// Opened with ALL and IGNORE on every request.
			id = Add(new EventQueue(eTIME_CTRL.ALL, Character.eTYPE.IGNORE), events);
			{
				// Removal goes through the RemoveDataItem function with the item's int value, not
				// through a REMOVE_ITEM step.
				Add(new EventQueue(
					eTYPE.FUNC,
					new FuncData(RemoveDataItem, (int)Data.eITEM.DEMON_SUMMON_DOC)
				),
				id);
				// Gives one DEMON_SUMMON_DOC right after.
				Add(new EventQueue(
					eTYPE.ITEM,
					new ItemData(
						Data.eITEM.DEMON_SUMMON_DOC,
						Data.eITEM_ROPE.NONE,
						false,
						1,
						true
					)
				),
				id);

				// Stores 1 with eEVENT.NONE before the optional WELL_OLD_MAN trigger.
				Add(new EventQueue(
					eTYPE.SET_EVENT,
					new SetData(Character.eTYPE.IGNORE, 1, Data.eEVENT.NONE)
				),
				id);
				// This uses the same check on character[WELL_OLD_MAN] as QUEENS_MARK and GET_DOC, so
				// whichever of them fires while TRIGGER_14 is current queues TRIGGER_15.
				if (o.d.ViaIndex(Character.eTYPE.WELL_OLD_MAN) ==
						o.character[(int)Character.eTYPE.WELL_OLD_MAN].GetTriggerID(Character.eTRIGGER_ID.TRIGGER_14))
				{
					// Same named repeat: false as the other two copies of this trigger.
					Add(new EventQueue(
						eTYPE.TRIGGER,
						new TriggerData(
							Character.eTYPE.WELL_OLD_MAN,
							Character.eTRIGGER_ID.TRIGGER_15,
							repeat: false
						)
					),
					id); // ノイズが発生してメッセージ切り替え
				}
			}
			// Leaves with id set on every request.
			break;
		// The witch's secret. It depends on the translation having been done.
		case Data.eEVENT.SECRET_OF_WITCH:
			// Requires TRANSLATION_DOC to read 1. Otherwise no sequence is built and the method
			// returns false.
			if (o.d.Event(Data.eEVENT.TRANSLATION_DOC) == 1)
			{
				//　プレイヤーの方向
				o.GetHero()._ad.double_tap = false;

				// Inside that check, a first read plays quick BGM 8 and narration 7, restores
				// music, stores KEY_DOC and gives DOC 50. A later read only shows narration 7.
				if (o.d.Event(events) == 0)
				{
					// First read: ALL with IGNORE.
					id = Add(new EventQueue(eTIME_CTRL.ALL, Character.eTYPE.IGNORE), events);
					{
						// Quick BGM 8 is queued before the UI hide.
						Add(new EventQueue(
							eTYPE.FUNC,
							new FuncData(
								StartQuickBGM, 8
							)
						),
						id);
						// UI hidden for narration 7.
						Add(new EventQueue(
							eTYPE.FUNC,
							new FuncData(ShowUI, 0)
						),
						id);
						// Narration 7, also used by the repeat path.
						Add(new EventQueue(
							eTYPE.NARRATION,
							new NarrationData(7)
						),
						id);
						// Track number from o.d.Bgm() at call time.
						Add(new EventQueue(
							eTYPE.FUNC,
							new FuncData(
								StartBGM,
								(int)o.d.Bgm()
							)
						),
						id);
						// UI back on before the store and key steps.
						Add(new EventQueue(
							eTYPE.FUNC,
							new FuncData(ShowUI, 1)
						),
						id);
						// Stores 1 for KEY_DOC.
						Add(new EventQueue(
							eTYPE.SET_EVENT,
							new SetData(
								Character.eTYPE.IGNORE,
								1,
								Data.eEVENT.KEY_DOC
							)
						),
						id);
						// Stores 1 with eEVENT.NONE.
						Add(new EventQueue(
							eTYPE.SET_EVENT,
							new SetData(Character.eTYPE.IGNORE, 1, Data.eEVENT.NONE)
						),
						id);
						// DOC gets 50 here. GET_DOC also passes 50.
						Add(new EventQueue(
							eTYPE.SET_KEY,
							new KeyData(
								Data.eKEY.DOC,
								50
							)
						),
						id);
					}
				}
				else
				{
					// Repeat read: a UI hide, narration 7 and a UI restore only.
					id = Add(new EventQueue(eTIME_CTRL.ALL, Character.eTYPE.IGNORE), events);
					{
						// Hides the UI.
						Add(new EventQueue(
							eTYPE.FUNC,
							new FuncData(ShowUI, 0)
						),
						id);
						// Same narration as the first read.
						Add(new EventQueue(
							eTYPE.NARRATION,
							new NarrationData(7)
						),
						id);
						// Restores the UI.
						Add(new EventQueue(
							eTYPE.FUNC,
							new FuncData(ShowUI, 1)
						),
						id);
					}
				}
			}
			// When TRANSLATION_DOC does not read 1, id stays -1.
			break;

		// The emerald sword location. It needs a finished run.
		case Data.eEVENT.EMERALD_SWORD_IS_CASTLE:
			// Both checks are read now: the NORMAL_END achievement reads 1 and this event reads 0.
			// Otherwise nothing is queued.
			if (o.d.Achievement(Data.eACHIEVEMENT.NORMAL_END) == 1 &&
				o.d.Event(events) == 0)
			{ // 一週回ったとき
				// NONE time control with one store.
				id = Add(new EventQueue(
					eTIME_CTRL.NONE,
					Character.eTYPE.IGNORE
				),
				events);
				{
					// The only step.
					Add(new EventQueue(
						eTYPE.SET_EVENT,
						new SetData(Character.eTYPE.IGNORE, 1, Data.eEVENT.NONE)
					),
					id);// シチュエーションを処理
				}
			}
			// When either check fails, id stays -1.
			break;

		// Emerald sword pickup.
		case Data.eEVENT.GET_EMERALD_SWORD:
			// Requires NORMAL_END to read 1 and no EMERALD_SWORD held, both read now.
			if (o.d.Achievement(Data.eACHIEVEMENT.NORMAL_END) == 1 &&
				o.d.Item(Data.eITEM.EMERALD_SWORD) == 0)
			{ // 一週回ったとき
				// NONE time control with IGNORE.
				id = Add(new EventQueue(
					eTIME_CTRL.NONE,
					Character.eTYPE.IGNORE
				),
				events);
				{
					// Removes the sword before giving it.
					Add(new EventQueue(
						eTYPE.REMOVE_ITEM,
						new RemoveItemData(
							Data.eITEM.EMERALD_SWORD
						)
					),
					id);
					// Gives one EMERALD_SWORD.
					Add(new EventQueue(
						eTYPE.ITEM,
						new ItemData(
							Data.eITEM.EMERALD_SWORD,
							Data.eITEM_ROPE.NONE,
							false,
							1,
							true
						)
					),
					id);
					// Stores 1 with eEVENT.NONE.
					Add(new EventQueue(
						eTYPE.SET_EVENT,
						new SetData(Character.eTYPE.IGNORE, 1, Data.eEVENT.NONE)
					),
					id);// シチュエーションを処理
					// SWORD gets 100. The ENDING case does not read the SWORD key.
					Add(new EventQueue(
						eTYPE.SET_KEY,
						new KeyData(
							Data.eKEY.SWORD,
							100
						)
					),
					id);
				}
			}
			// When either check fails, id stays -1.
			break;

		// Visit to the goldsmith, no check.
		case Data.eEVENT.GO_TO_GOLDSMITH:
			//　プレイヤーの方向
			o.GetHero()._ad.double_tap = false;

			// EXCLUSIVE_ANIMATION names GOLDSMITH rather than HERO.
			id = Add(new EventQueue(
				eTIME_CTRL.EXCLUSIVE_ANIMATION,
				Character.eTYPE.GOLDSMITH
			),
			events);
			{
				// 一時的にUI消去
				Add(new EventQueue(
						eTYPE.FUNC,
						new FuncData(ShowUI, 0)
				),
				id);
				// Band stops after the UI is hidden.
				Add(new EventQueue(
					eTYPE.FUNC,
					new FuncData(SetUIBand, 0)
				),
				id);
				// Size 10f.
				Add(new EventQueue(
					eTYPE.CAMERA_SIZE_FIX_ON,
					new CameraEffectData(10f)
				),
				id);
				// Camera moves to GOLDSMITH_POS with 0.1f; the third value is 7, not an o.d.Focus
				// result.
				Add(new EventQueue(
					eTYPE.CAMERA_EFFECT_START,
					new CameraEffectData(
						GOLDSMITH_POS,
						0.1f,
						7
					),
					this
				),
				id);
				// Quick BGM 8.
				Add(new EventQueue(
					eTYPE.FUNC,
					new FuncData(
						StartQuickBGM, 8
					)
				),
				id);
				// StopFireAudio with 1 is paired with ResumeFireAudio with 1 near the end.
				Add(new EventQueue(
					eTYPE.FUNC,
					new FuncData(StopFireAudio, 1)
				),
				id);
				// One second before the white display turns on.
				Add(new EventQueue(
					eTYPE.DELAY,
					1f
				),
				id);
				// 指輪判定
				Add(new EventQueue(
					eTYPE.FUNC,
					new FuncData(
						SetWhiteDisplay, Utils.SetBitmap(16, 1)
					)
				),
				id);
				// The GOLDSMITH's TRIGGER_1 sits inside the white display pair built with
				// Utils.SetBitmap(16, 1) and Utils.SetBitmap(16, 0).
				Add(new EventQueue(
					eTYPE.TRIGGER,
					new TriggerData(
						Character.eTYPE.GOLDSMITH,
						Character.eTRIGGER_ID.TRIGGER_1,
						true
					)
				),
				id);
				// Closes the white display pair.
				Add(new EventQueue(
					eTYPE.FUNC,
					new FuncData(
						SetWhiteDisplay, Utils.SetBitmap(16, 0)
					)
				),
				id);
				// Band back on before the effect ends.
				Add(new EventQueue(
					eTYPE.FUNC,
					new FuncData(SetUIBand, 1)
				),
				id); // バンド再開
				// Effect end with -1f and 0.1f.
				Add(new EventQueue(
					eTYPE.CAMERA_EFFECT_END,
					new CameraEffectData(-1f, 0.1f)
				),
				id);
				// Narration 13 comes after the effect ends but before the size is released.
				Add(new EventQueue(
					eTYPE.NARRATION,
					new NarrationData(13)
				),
				id);
				// Releases the 10f size.
				Add(new EventQueue(
					eTYPE.CAMERA_SIZE_FIX_OFF,
					new CameraEffectData(0f)
				),
				id);
				// Music returns to track 1.
				Add(new EventQueue(
					eTYPE.FUNC,
					new FuncData(StartBGM, 1)
				),
				id);
				// Closes the fire audio pair.
				Add(new EventQueue(
					eTYPE.FUNC,
					new FuncData(ResumeFireAudio, 1)
				),
				id);
				// UI back on before the store.
				Add(new EventQueue(
					eTYPE.FUNC,
					new FuncData(ShowUI, 1)
				),
				id);

				// Stores 1 with eEVENT.NONE on every request.
				Add(new EventQueue(
					eTYPE.SET_EVENT,
					new SetData(
						Character.eTYPE.IGNORE,
						1,
						Data.eEVENT.NONE
					)
				),
				id); // シチュエーションを処理
			}
			// Leaves with id set on every request.
			break;
		// The woodcutter's secret room, queued once.
		case Data.eEVENT.AX_WOODCUTTER_SECRET_ROOM:
			// Only while this event reads 0.
			if (o.d.Event(events) == 0)
			{
				//　プレイヤーの方向
				o.GetHero()._ad.double_tap = false;

				// Only HERO is given EXCLUSIVE_ANIMATION.
				id = Add(new EventQueue(
					eTIME_CTRL.EXCLUSIVE_ANIMATION,
					Character.eTYPE.HERO
				),
				events);
				{
					// 一時的にUI消去
					Add(new EventQueue(
						eTYPE.FUNC,
						new FuncData(ShowUI, 0)
					),
					id);
					// Band stops after the UI is hidden.
					Add(new EventQueue(
						eTYPE.FUNC,
						new FuncData(SetUIBand, 0)
					),
					id);
					// Size 12f.
					Add(new EventQueue(
						eTYPE.CAMERA_SIZE_FIX_ON,
						new CameraEffectData(12f)
					),
					id);
					// One-second wait before the hero's TRIGGER_7.
					Add(new EventQueue(
						eTYPE.DELAY,
						1f
					),
					id);
					// Hero's TRIGGER_7, with true.
					Add(new EventQueue(
						eTYPE.TRIGGER,
						new TriggerData(
							Character.eTYPE.HERO,
							Character.eTRIGGER_ID.TRIGGER_7,
							true
						)
					),
					id);
					// Band back on.
					Add(new EventQueue(
						eTYPE.FUNC,
						new FuncData(SetUIBand, 1)
					),
					id);
					// Size released before the wall is removed.
					Add(new EventQueue(
						eTYPE.CAMERA_SIZE_FIX_OFF,
						new CameraEffectData(0f)
					),
					id);
					// Removes the SECRET_ROOM_WALL sub-item.
					Add(new EventQueue(
						eTYPE.REMOVE_ITEM,
						new RemoveItemData(
							Data.eITEM.NONE,
							Data.eITEM_SUB.SECRET_ROOM_WALL
						)
					),
					id);
					// UI back on before the store.
					Add(new EventQueue(
						eTYPE.FUNC,
						new FuncData(ShowUI, 1)
					),
					id);

					// Stores 1 with eEVENT.NONE.
					Add(new EventQueue(
						eTYPE.SET_EVENT,
						new SetData(
							Character.eTYPE.IGNORE,
							1,
							Data.eEVENT.NONE
						)
					),
					id); // シチュエーションを処理
				}
			}
			// When this event already reads 1, id stays -1.
			break;
		// Demon summoning document pickup, queued once.
		case Data.eEVENT.GET_DOC:
			// Only while this event reads 0. QUEENS_MARK reads this event to decide whether to
			// remove THIEF_BOOK.
			if (o.d.Event(events) == 0)
			{
				//　プレイヤーの方向
				o.GetHero()._ad.double_tap = false;

				// Opened with ALL and IGNORE.
				id = Add(new EventQueue(eTIME_CTRL.ALL, Character.eTYPE.IGNORE), events);
				{
					// Removes DEMON_SUMMON_DOC with sub-item NONE and 0, before giving it.
					Add(new EventQueue(
						eTYPE.REMOVE_ITEM,
						new RemoveItemData(
							Data.eITEM.DEMON_SUMMON_DOC,
							Data.eITEM_SUB.NONE, 0
						)
					),
					id);
					// Gives one DEMON_SUMMON_DOC.
					Add(new EventQueue(
						eTYPE.ITEM,
						new ItemData(
							Data.eITEM.DEMON_SUMMON_DOC,
							Data.eITEM_ROPE.NONE,
							false,
							1,
							true
						)
					),
					id);
					// QUEENS_MARK is read now. When it already reads 1, THIEF_BOOK is removed
					// here; otherwise the QUEENS_MARK case removes it when it runs after GET_DOC
					// reads 1.
					if (o.d.Event(Data.eEVENT.QUEENS_MARK) == 1)
					{          // 書に触れている
						// Removes the THIEF_BOOK sub-item.
						Add(new EventQueue(
							eTYPE.REMOVE_ITEM,
							new RemoveItemData(
								Data.eITEM.NONE,
								Data.eITEM_SUB.THIEF_BOOK
							)
						),
						id);//  盗人の書削除
					}
					// Both sides are read now; o.character is indexed by WELL_OLD_MAN's enum value
					// cast to int.
					if (o.d.ViaIndex(Character.eTYPE.WELL_OLD_MAN) ==
							o.character[(int)Character.eTYPE.WELL_OLD_MAN].GetTriggerID(Character.eTRIGGER_ID.TRIGGER_14))
					{
						// Trigger 15 with repeat: false.
						Add(new EventQueue(
							eTYPE.TRIGGER,
							new TriggerData(
								Character.eTYPE.WELL_OLD_MAN,
								Character.eTRIGGER_ID.TRIGGER_15,
								repeat: false
							)
						),
						id); // ノイズが発生してメッセージ切り替え
					}
					// Stores 1 with eEVENT.NONE.
					Add(new EventQueue(
						eTYPE.SET_EVENT,
						new SetData(Character.eTYPE.IGNORE, 1, Data.eEVENT.NONE)
					),
					id);
					// DOC gets 50, as in SECRET_OF_WITCH.
					Add(new EventQueue(
						eTYPE.SET_KEY,
						new KeyData(
							Data.eKEY.DOC,
							50
						)
					),
					id);
				}
			}
			// When this event already reads 1, id stays -1.
			break;

		// Registers a character, chosen by the type argument.
		case Data.eEVENT.CHARACTER_REG:
			// Reads CharacterReg for the type argument. Only a type that still reads 0 is
			// registered. HEAR_RESIDENT checks this same register for value 1.
			if (o.d.CharacterReg(type) == 0)
			{
				//　プレイヤーの方向
				o.GetHero()._ad.double_tap = false;
				
				// Opened with ALL and IGNORE.
				id = Add(new EventQueue(
					eTIME_CTRL.ALL,
					Character.eTYPE.IGNORE
				),
				events);
				{
					// A CHARACTER step carrying the type argument, 0 and eEVENT.NONE.
					Add(new EventQueue(
						eTYPE.CHARACTER,
						new SetData(
							type,
							0,
							Data.eEVENT.NONE
						)
					),
					id);
					// さっき入手した虹色のねじを使って。
					if (o.d.Event(Data.eEVENT.GET_VASES) == 1 &&
						type == Character.eTYPE.MOUSE)
					{
						// Queued only when GET_VASES already reads 1 and the registered type is
						// MOUSE, both checked now.
						Add(new EventQueue(
							eTYPE.FUNC,
							new FuncData(StartTargetDesc, -1)
						),
						id);
					}
				}
			}
			// When the type is already registered, id stays -1.
			break;
		// Generic narration, chosen by the narration_id argument.
		case Data.eEVENT.NARRATION:
			//　プレイヤーの方向
			o.GetHero()._ad.double_tap = false;
			
			// Opened with ALL and IGNORE, with no check.
			id = Add(new EventQueue(eTIME_CTRL.ALL, Character.eTYPE.IGNORE), events);
			{
				// 一時的にUI消去
				Add(new EventQueue(
						eTYPE.FUNC,
						new FuncData(ShowUI, 0)
				),
				id);

				// narration_id is passed unchanged. A caller that leaves the default gets
				// NarrationData(-1).
				Add(new EventQueue(
					eTYPE.NARRATION,
					new NarrationData(narration_id)
				),
				id);

				// Restores the UI hidden at the start.
				Add(new EventQueue(
						eTYPE.FUNC,
						new FuncData(ShowUI, 1)
				),
				id);
			}
			// Leaves with id set on every request.
			break;
		// Generic single-item give, chosen by the item argument.
		case Data.eEVENT.ITEM:
			//　プレイヤーの方向
			o.GetHero()._ad.double_tap = false;
			
			// Opened with ALL and IGNORE, with no check.
			id = Add(new EventQueue(eTIME_CTRL.ALL, Character.eTYPE.IGNORE), events);
			{
				// Gives one of the item argument with false, 1, true. No removal or store step is
				// queued, and the default NONE is passed through as it is.
				Add(new EventQueue(
					eTYPE.ITEM,
					new ItemData(
						item,
						Data.eITEM_ROPE.NONE,
						false,
						1,
						true
					)
				),
				id);
			}
			// Leaves with id set on every request.
			break;
		// Picking up an axe, using the item argument rather than a fixed item.
		case Data.eEVENT.GET_AX:
			// NONE time control with no check.
			id = Add(new EventQueue(eTIME_CTRL.NONE, Character.eTYPE.IGNORE), events);
			{
				// Three removals with the item argument and the LAKE_AX, CAVE_AX and DROP_AX
				// sub-items, the three places the PUT_LAKE_AX, PUT_CAVE_AX and DROP_AX cases can
				// put an axe.
				Add(new EventQueue(
					eTYPE.REMOVE_ITEM,
					new RemoveItemData(
						item, Data.eITEM_SUB.LAKE_AX)
					),
					id);  // 湖の斧
				// Removes the CAVE_AX placement.
				Add(new EventQueue(
					eTYPE.REMOVE_ITEM,
					new RemoveItemData(
						item,
						Data.eITEM_SUB.CAVE_AX
					)
				),
				id);  // 洞窟の斧
				// Removes the DROP_AX placement.
				Add(new EventQueue(
					eTYPE.REMOVE_ITEM,
					new RemoveItemData(
						item,
						Data.eITEM_SUB.DROP_AX
					)
				),
				id);  // 落ちている斧
				// Gives one of the item argument after the three removals.
				Add(new EventQueue(
					eTYPE.ITEM,
					new ItemData(
						item,
						Data.eITEM_ROPE.NONE,
						false,
						1,
						true
					)
				),
				id);

				// Four SET_EVENT steps with value 0 follow, for PUT_LAKE_AX, PUT_CAVE_AX, DROP_AX
				// and RELEASE_AX. The stores that name an event all pass 0 here.
				Add(new EventQueue(
					eTYPE.SET_EVENT,
					new SetData(
						Character.eTYPE.IGNORE,
						0,
						Data.eEVENT.PUT_LAKE_AX
					)
				),
				id);
				// Value 0 for PUT_CAVE_AX.
				Add(new EventQueue(
					eTYPE.SET_EVENT,
					new SetData(
						Character.eTYPE.IGNORE,
						0,
						Data.eEVENT.PUT_CAVE_AX
					)
				),
				id);
				// Value 0 for DROP_AX, the event whose own case is checked on reading 0.
				Add(new EventQueue(
					eTYPE.SET_EVENT,
					new SetData(
						Character.eTYPE.IGNORE,
						0,
						Data.eEVENT.DROP_AX
					)
				),
				id);
				// Value 0 for RELEASE_AX, which DROP_AX, PUT_LAKE_AX and PUT_CAVE_AX each store as
				// 1.
				Add(new EventQueue(
					eTYPE.SET_EVENT,
					new SetData(
						Character.eTYPE.IGNORE,
						0,
						Data.eEVENT.RELEASE_AX
					)
				),
				id);
			}
			// Leaves with id set on every request.
			break;
		// Handing the axe to the woodcutter, no check.
		case Data.eEVENT.GET_AX_FROM_WOODCUTTER:
			// Opened with ALL and IGNORE.
			id = Add(new EventQueue(eTIME_CTRL.ALL, Character.eTYPE.IGNORE), events);
			{
				// Removes the AX by item alone.
				Add(new EventQueue(
					eTYPE.REMOVE_ITEM,
					new RemoveItemData(
						Data.eITEM.AX
					)
				),
				id);
				// Stores 1 with eEVENT.NONE.
				Add(new EventQueue(
					eTYPE.SET_EVENT,
					new SetData(
						Character.eTYPE.IGNORE,
						1,
						Data.eEVENT.NONE
					)
				),
				id); // シチュエーションを処理
				// DIARY 10.
				Add(new EventQueue(
					eTYPE.SET_KEY,
					new KeyData(
						Data.eKEY.DIARY,
						10
					)
				),
				id);
			}
			// Leaves with id set on every request.
			break;

		// Wood cutting. Which steps are queued depends on this event's value.
		case Data.eEVENT.WOOD_CUTTING:
			// The header is always queued; the contents depend on the check below.
			id = Add(new EventQueue(
				eTIME_CTRL.NONE,
				Character.eTYPE.IGNORE
			),
			events);
			{
				// Read now. At 0, the AX is removed and 1 is stored. Otherwise the AX is placed
				// with sub-item NONE, and a SET_EVENT naming this event with 0 is queued.
				if (o.d.Event(events) == 0)
				{
					// Removes the AX by item alone.
					Add(new EventQueue(
						eTYPE.REMOVE_ITEM,
						new RemoveItemData(
							Data.eITEM.AX
						)
					),
					id);

					// Stores 1 with eEVENT.NONE.
					Add(new EventQueue(
						eTYPE.SET_EVENT,
						new SetData(
							Character.eTYPE.IGNORE,
							1,
							Data.eEVENT.NONE
						)
					),
					id); // シチュエーションを処理
				}
				else
				{
					// Places the AX item itself, not a sub-item.
					Add(new EventQueue(
						eTYPE.APPEAR_ITEM,
						new AppearItemData(
							Data.eITEM.AX,
							Data.eITEM_SUB.NONE
						)
					),
					id);
					// SetData names this event directly, with value 0, instead of eEVENT.NONE.
					Add(new EventQueue(
						eTYPE.SET_EVENT,
						new SetData(
							Character.eTYPE.IGNORE,
							0,
							events
						)
					),
					id);
				}
			}
			// Leaves with id set on every request.
			break;

		// Axe permission: a single step, no time-control header.
		case Data.eEVENT.GET_AX_PERMISSION:
			// The SET_EVENT step itself is the first Add and receives the event, so its return
			// becomes id. Any EventQueue can open a sequence.
			id = Add(new EventQueue(
				eTYPE.SET_EVENT,
				new SetData(Character.eTYPE.IGNORE, 1, Data.eEVENT.NONE)
			),
			events);
			// シチュエーションを処理
			break;

		// Boy running: same two-way shape as WOOD_CUTTING, with no item steps.
		case Data.eEVENT.BOY_RUNNING:
			// The header is always queued.
			id = Add(new EventQueue(
				eTIME_CTRL.NONE,
				Character.eTYPE.IGNORE
			),
			events);
			{
				// Read now. At 0, 1 is stored with eEVENT.NONE; otherwise a store of 0 naming this
				// event is queued.
				if (o.d.Event(events) == 0)
				{
					// Stores 1 with eEVENT.NONE.
					Add(new EventQueue(
						eTYPE.SET_EVENT,
						new SetData(
							Character.eTYPE.IGNORE,
							1,
							Data.eEVENT.NONE
						)
					),
					id); // シチュエーションを処理
				}
				else
				{
					// Names this event with 0.
					Add(new EventQueue(
						eTYPE.SET_EVENT,
						new SetData(
							Character.eTYPE.IGNORE,
							0,
							events
						)
					),
					id);
				}
			}
			// Leaves with id set on every request.
			break;
		// The witch's tree. Steps depend on this event's value and on whether a caller was passed.
		case Data.eEVENT.WITCH_TREE:
			//　プレイヤーの方向
			o.GetHero()._ad.double_tap = false;

			// EXCLUSIVE_ANIMATION with IGNORE instead of a character.
			id = Add(
				new EventQueue(
					eTIME_CTRL.EXCLUSIVE_ANIMATION,
					Character.eTYPE.IGNORE
				),
				events
			);
			{
				// Read now. At 0, the tree is removed, with or without an animation depending on
				// _invoker, and 1 is stored. Otherwise the tree is placed, and a store of 0 naming
				// this event is queued.
				if (o.d.Event(events) == 0)
				{
					// With a caller, only the removal is queued; the tail of the method adds the
					// INVOKE step for that caller.
					if (_invoker != null)
					{
						// Removes the WITCH_TREE sub-item without any animation.
						Add(new EventQueue(
							eTYPE.REMOVE_ITEM,
							new RemoveItemData(
								Data.eITEM.NONE,
								Data.eITEM_SUB.WITCH_TREE
							)
						),
						id);
					}
					else
					{
						// Without a caller, a full scene: wait, UI hide, band stop, size 12f,
						// animations 2 then 1, removal, size off, band and UI return.
						Add(new EventQueue(
							eTYPE.DELAY,
							1f
						),
						id);
						// UI hidden after the wait.
						Add(new EventQueue(
							eTYPE.FUNC,
							new FuncData(ShowUI, 0)
						),
						id);
						// Band stops.
						Add(new EventQueue(
							eTYPE.FUNC,
							new FuncData(SetUIBand, 0)
						),
						id);
						// Size 12f.
						Add(new EventQueue(
							eTYPE.CAMERA_SIZE_FIX_ON,
							new CameraEffectData(12f)
						),
						id);
						// WITCH_TREE animation with 2, then with 1, both passing this.
						Add(new EventQueue(
							eTYPE.ITEM_ANIMATION,
							new ItemAnimationData(
								Data.eITEM.NONE,
								Data.eITEM_SUB.WITCH_TREE,
								2
							),
							this
						),
						id);
						// Second animation, with 1.
						Add(new EventQueue(
							eTYPE.ITEM_ANIMATION,
							new ItemAnimationData(
								Data.eITEM.NONE,
								Data.eITEM_SUB.WITCH_TREE,
								1
							),
							this
						),
						id);
						// Removal after both animations.
						Add(new EventQueue(
							eTYPE.REMOVE_ITEM,
							new RemoveItemData(
								Data.eITEM.NONE,
								Data.eITEM_SUB.WITCH_TREE
							)
						),
						id);
						// Size released.
						Add(new EventQueue(
							eTYPE.CAMERA_SIZE_FIX_OFF,
							new CameraEffectData(0f)
						),
						id);
						// Band back on.
						Add(new EventQueue(
							eTYPE.FUNC,
							new FuncData(SetUIBand, 1)
						),
						id);
						// UI back on.
						Add(new EventQueue(
							eTYPE.FUNC,
							new FuncData(ShowUI, 1)
						),
						id);
					}

					// Queued after either removal path.
					Add(new EventQueue(
						eTYPE.SET_EVENT,
						new SetData(
							Character.eTYPE.IGNORE,
							1,
							Data.eEVENT.NONE
						)
					),
					id); // シチュエーションを処理
				}
				else
				{
					// With a caller, the tree is placed with true; without one, with false. Both
					// use 0 as the last value.
					if (_invoker != null)
					{
						// Placement with true.
						Add(new EventQueue(
							eTYPE.APPEAR_ITEM,
							new AppearItemData(
								Data.eITEM.NONE,
								Data.eITEM_SUB.WITCH_TREE,
								true, 0
							)
						),
						id);
					}
					else
					{
						// Placement with false.
						Add(new EventQueue(
							eTYPE.APPEAR_ITEM,
							new AppearItemData(
								Data.eITEM.NONE, 
								Data.eITEM_SUB.WITCH_TREE, 
								false, 0
							)
						),
						id);
					}
					// Names this event with 0.
					Add(new EventQueue(
						eTYPE.SET_EVENT,
						new SetData(
							Character.eTYPE.IGNORE,
							0,
							events
						)
					),
					id);
				}
			}
			// Leaves with id set on every request.
			break;

		// Lighting the storage with fish oil, no check.
		case Data.eEVENT.LIGHT_STORAGE:
			//　プレイヤーの方向
			o.GetHero()._ad.double_tap = false;

			// Only HERO is given EXCLUSIVE_ANIMATION.
			id = Add(
				new EventQueue(
					eTIME_CTRL.EXCLUSIVE_ANIMATION,
					Character.eTYPE.HERO
				),
				events
			);
			{
				// 一時的にUI消去
				Add(new EventQueue(
						eTYPE.FUNC,
						new FuncData(ShowUI, 0)
				),
				id);
				// Band stops after the UI is hidden.
				Add(new EventQueue(
					eTYPE.FUNC,
					new FuncData(SetUIBand, 0)
				),
				id);
				// Removes FISH_OIL with sub-item NONE and 0. FIRST_LIGHT_BASEMENT and
				// FIRST_LIGHT_CAVE queue the same removal.
				Add(new EventQueue(
					eTYPE.REMOVE_ITEM,
					new RemoveItemData(
						Data.eITEM.FISH_OIL,
						Data.eITEM_SUB.NONE,
						0
					)
				),
				id);
				// Size 12f.
				Add(new EventQueue(
					eTYPE.CAMERA_SIZE_FIX_ON,
					new CameraEffectData(12f)
				),
				id);
				// One-second wait before the hero's TRIGGER_27.
				Add(new EventQueue(
					eTYPE.DELAY,
					1f
				),
				id);
				// 光を満たして
				Add(new EventQueue(
					eTYPE.TRIGGER,
					new TriggerData(
						Character.eTYPE.HERO,
						Character.eTRIGGER_ID.TRIGGER_27,
						true
					)
				),
				id);
				// Band back on after the trigger.
				Add(new EventQueue(
					eTYPE.FUNC,
					new FuncData(SetUIBand, 1)
				),
				id);
				// Size released with 0f and 0.1f.
				Add(new EventQueue(
					eTYPE.CAMERA_SIZE_FIX_OFF,
					new CameraEffectData(0f, 0.1f)
				),
				id);
				// Narration 44, also used by FIRST_LIGHT_BASEMENT and FIRST_LIGHT_CAVE.
				Add(new EventQueue(
					eTYPE.NARRATION,
					new NarrationData(44)
				),
				id);
				// The dark STORAGE_DARK sub-item is removed before LIGHT_STORAGE is placed and
				// animated with 1.
				Add(new EventQueue(
					eTYPE.REMOVE_ITEM,
					new RemoveItemData(
						Data.eITEM.NONE,
						Data.eITEM_SUB.STORAGE_DARK
					)
				),
				id);
				// Places LIGHT_STORAGE with false and 0.
				Add(new EventQueue(
					eTYPE.APPEAR_ITEM,
					new AppearItemData(
						Data.eITEM.NONE,
						Data.eITEM_SUB.LIGHT_STORAGE, false, 0)
					),
					id);
				// This ITEM_ANIMATION passes no this argument.
				Add(new EventQueue(
					eTYPE.ITEM_ANIMATION,
					new ItemAnimationData(
						Data.eITEM.NONE,
						Data.eITEM_SUB.LIGHT_STORAGE,
						1
					)
				),
				id);
				// Places the RING item after the light animation.
				Add(new EventQueue(
					eTYPE.APPEAR_ITEM,
					new AppearItemData(
						Data.eITEM.RING,
						Data.eITEM_SUB.NONE
					)
				),
				id);
				// UI back on before the store.
				Add(new EventQueue(
					eTYPE.FUNC,
					new FuncData(ShowUI, 1)
				),
				id);

				// Stores 1 with eEVENT.NONE.
				Add(new EventQueue(
					eTYPE.SET_EVENT,
					new SetData(Character.eTYPE.IGNORE, 1, Data.eEVENT.NONE)
				),
				id);// シチュエーションを処理
			}
			// Leaves with id set on every request.
			break;

		// The fisherman lights or darkens the storage.
		case Data.eEVENT.LIGHT_STORAGE_BY_FISHERMAN:
			//　プレイヤーの方向
			o.GetHero()._ad.double_tap = false;

			// The header is always queued.
			id = Add(new EventQueue(eTIME_CTRL.NONE, Character.eTYPE.IGNORE), events);
			{
				// Read now. At 0, dark is swapped for light and 1 is stored. Otherwise light is
				// swapped back for dark and 0 is stored with eEVENT.NONE.
				if (o.d.Event(events) == 0)
				{
					// Removes STORAGE_DARK.
					Add(new EventQueue(
						eTYPE.REMOVE_ITEM,
						new RemoveItemData(
							Data.eITEM.NONE,
							Data.eITEM_SUB.STORAGE_DARK
						)
					),
					id);
					// Places LIGHT_STORAGE with false and 0.
					Add(new EventQueue(
						eTYPE.APPEAR_ITEM,
						new AppearItemData(
							Data.eITEM.NONE,
							Data.eITEM_SUB.LIGHT_STORAGE,
							false,
							0)
						),
						id);
					// Animates LIGHT_STORAGE with 1.
					Add(new EventQueue(
						eTYPE.ITEM_ANIMATION,
						new ItemAnimationData(
							Data.eITEM.NONE,
							Data.eITEM_SUB.LIGHT_STORAGE,
							1
						)
					),
					id);
					// Stores 1 with eEVENT.NONE.
					Add(new EventQueue(
						eTYPE.SET_EVENT,
						new SetData(Character.eTYPE.IGNORE, 1, Data.eEVENT.NONE)
					),
					id);// シチュエーションを処理
				}
				else
				{
					// Removes LIGHT_STORAGE.
					Add(new EventQueue(
						eTYPE.REMOVE_ITEM,
						new RemoveItemData(
							Data.eITEM.NONE,
							Data.eITEM_SUB.LIGHT_STORAGE
						)
					),
					id);
					// Places STORAGE_DARK with no further values.
					Add(new EventQueue(
						eTYPE.APPEAR_ITEM,
						new AppearItemData(
							Data.eITEM.NONE,
							Data.eITEM_SUB.STORAGE_DARK
						)
					),
					id);
					// Stores 0 with eEVENT.NONE.
					Add(new EventQueue(
						eTYPE.SET_EVENT,
						new SetData(
							Character.eTYPE.IGNORE,
							0,
							Data.eEVENT.NONE
						)
					),
					id);
				}
			}
			// Leaves with id set on every request.
			break;

		// Angry fisherman, no check.
		case Data.eEVENT.ANGRY_FISHERMAN:
			//　プレイヤーの方向
			o.GetHero()._ad.double_tap = false;

			// ALL time control naming FISHERMAN and HERO in an array.
			id = Add(new EventQueue(
				eTIME_CTRL.ALL,
				new Character.eTYPE[] {
					Character.eTYPE.FISHERMAN, Character.eTYPE.HERO
				}
			),
			events);
			{
				// The only step is the FISHERMAN's TRIGGER_5, with true.
				Add(new EventQueue(
					eTYPE.TRIGGER,
					new TriggerData(
						Character.eTYPE.FISHERMAN,
						Character.eTRIGGER_ID.TRIGGER_5,
						true
					)
				),
				id);
			}
			// Leaves with id set on every request.
			break;
		// Lit basement room: a single step chosen by this event's value.
		case Data.eEVENT.LIGHT_BASEMENT_ROOM:
			// Read now. At 0 the single step stores 1; otherwise it stores 0, both with
			// eEVENT.NONE.
			if (o.d.Event(events) == 0)
			{
				// A SET_EVENT opens the sequence and becomes id.
				id = Add(new EventQueue(
					eTYPE.SET_EVENT,
					new SetData(Character.eTYPE.IGNORE, 1, Data.eEVENT.NONE)
				),
				events);// シチュエーションを処理
			}
			else
			{
				// Same shape with 0.
				id = Add(new EventQueue(
					eTYPE.SET_EVENT,
					new SetData(Character.eTYPE.IGNORE, 0, Data.eEVENT.NONE)
				),
				events);// シチュエーションを処理
			}
			// Both branches set id.
			break;
		// Asking the goldsmith to polish the ring, no check.
		case Data.eEVENT.REQUEST_TO_GOLDSMITH:
			//　プレイヤーの方向
			o.GetHero()._ad.double_tap = false;

			// EXCLUSIVE_ANIMATION with IGNORE.
			id = Add(new EventQueue(
				eTIME_CTRL.EXCLUSIVE_ANIMATION,
				Character.eTYPE.IGNORE
			),
			events);
			{
				// 一時的にUI消去
				Add(new EventQueue(
						eTYPE.FUNC,
						new FuncData(ShowUI, 0)
				),
				id);
				// Removes the RING with sub-item NONE and 0, before narration 12.
				Add(new EventQueue(
					eTYPE.REMOVE_ITEM,
					new RemoveItemData(Data.eITEM.RING, Data.eITEM_SUB.NONE, 0)
				),
				id);
				// Narration 12.
				Add(new EventQueue(
					eTYPE.NARRATION,
					new NarrationData(12)
				),
				id);
				// The GOLDSMITH's TRIGGER_3, with false.
				Add(new EventQueue(
					eTYPE.TRIGGER,
					new TriggerData(
						Character.eTYPE.GOLDSMITH,
						Character.eTRIGGER_ID.TRIGGER_3,
						false
					)
				),
				id);
				// UI back on before the store.
				Add(new EventQueue(
					eTYPE.FUNC,
					new FuncData(ShowUI, 1)
				),
				id);

				// Stores 1 with eEVENT.NONE.
				Add(new EventQueue(
					eTYPE.SET_EVENT,
					new SetData(
						Character.eTYPE.IGNORE,
						1,
						Data.eEVENT.NONE
					)
				),
				id); // シチュエーションを処理
			}
			// Leaves with id set on every request.
			break;
		// Polishing the ring.
		case Data.eEVENT.POLISH_RING:
			// Requires this event to read 0 and REQUEST_TO_GOLDSMITH to read 1, both read now.
			// Otherwise the method returns false.
			if (o.d.Event(events) == 0 &&
				o.d.Event(Data.eEVENT.REQUEST_TO_GOLDSMITH) == 1)
			{ // 指輪の依頼をしている
				// A single SET_EVENT opens the sequence and becomes id.
				id = Add(new EventQueue(
					eTYPE.SET_EVENT,
					new SetData(Character.eTYPE.IGNORE, 1, Data.eEVENT.NONE)
				),
					events);// シチュエーションを処理
			}
			// When either check fails, id stays -1.
			break;
		// Failed catch.
		case Data.eEVENT.FISHING_FAILED:
			// EXCLUSIVE_ANIMATION with IGNORE, with no check.
			id = Add(new EventQueue(
				eTIME_CTRL.EXCLUSIVE_ANIMATION,
				Character.eTYPE.IGNORE
			),
			events);
			{
				// Stores 1 for FISHING_START. Every fishing outcome case queues this.
				Add(new EventQueue(
					eTYPE.SET_EVENT,
					new SetData(
						Character.eTYPE.IGNORE,
						1,
						Data.eEVENT.FISHING_START
					)
				),
				id);
				// Notice with FISHING_FAILED.
				Add(new EventQueue(
					eTYPE.NOTICE,
					new NoticeData(Notice.eTYPE.FISHING_FAILED)
				),
				id);
			}
			// Leaves with id set on every request.
			break;
		// Catching a fat fish.
		case Data.eEVENT.FISHING_FISH_FAT:
			// EXCLUSIVE_ANIMATION with IGNORE, with no check.
			id = Add(new EventQueue(
				eTIME_CTRL.EXCLUSIVE_ANIMATION,
				Character.eTYPE.IGNORE
			),
			events);
			{
				// Stores 1 with eEVENT.NONE before the FISHING_START store.
				Add(new EventQueue(
					eTYPE.SET_EVENT,
					new SetData(Character.eTYPE.IGNORE, 1, Data.eEVENT.NONE)
				),
				id);// シチュエーションを処理
				// Stores 1 for FISHING_START.
				Add(new EventQueue(
					eTYPE.SET_EVENT,
					new SetData(
						Character.eTYPE.IGNORE,
						1,
						Data.eEVENT.FISHING_START
					)
				),
				id);
				// Gives one FISH_FAT with true as the third value.
				Add(new EventQueue(
					eTYPE.ITEM,
					new ItemData(
						Data.eITEM.FISH_FAT,
						Data.eITEM_ROPE.NONE,
						true,
						1,
						true
					)
				),
				id);
				// The count is read now, before the queued ITEM step has run. For example, a first
				// catch with 0 held queues no notice, while a catch with 1 already held does.
				if (o.d.Item(Data.eITEM.FISH_FAT) > 0)
				{
					// Notice with FISHING_FISH_FAT.
					Add(new EventQueue(
						eTYPE.NOTICE,
						new NoticeData(Notice.eTYPE.FISHING_FISH_FAT)
					),
					id);
				}
			}
			// Leaves with id set on every request.
			break;
		// Catching a small fish: same shape as the fat fish, without the NONE store.
		case Data.eEVENT.FISHING_FISH_MINI:
			// EXCLUSIVE_ANIMATION with IGNORE, with no check.
			id = Add(new EventQueue(
				eTIME_CTRL.EXCLUSIVE_ANIMATION,
				Character.eTYPE.IGNORE
			),
			events);
			{
				// Stores 1 for FISHING_START.
				Add(new EventQueue(
					eTYPE.SET_EVENT,
					new SetData(
						Character.eTYPE.IGNORE,
						1,
						Data.eEVENT.FISHING_START
					)
				),
				id);
				// Gives one FISH_MINI with true as the third value.
				Add(new EventQueue(
					eTYPE.ITEM,
					new ItemData(
						Data.eITEM.FISH_MINI,
						Data.eITEM_ROPE.NONE,
						true,
						1,
						true
					)
				),
				id);
				// The count is read now, before the ITEM step runs, so with 0 held no notice is
				// queued.
				if (o.d.Item(Data.eITEM.FISH_MINI) > 0)
				{
					// Notice with FISHING_FISH_MINI.
					Add(new EventQueue(
						eTYPE.NOTICE,
						new NoticeData(Notice.eTYPE.FISHING_FISH_MINI)
					),
					id);
				}
			}
			// Leaves with id set on every request.
			break;
		// Unlocking the basement, queued once.
		case Data.eEVENT.OPEN_BASEMENT:
			// Only while this event reads 0.
			if (o.d.Event(events) == 0)
			{
				//　プレイヤーの方向
				o.GetHero()._ad.double_tap = false;

				// Opened with ALL and IGNORE.
				id = Add(new EventQueue(eTIME_CTRL.ALL, Character.eTYPE.IGNORE), events);
				{
					// Places the DOOR_UNLOCK_SOUND sub-item with false and 0.
					Add(new EventQueue(
						eTYPE.APPEAR_ITEM,
						new AppearItemData(
							Data.eITEM.NONE,
							Data.eITEM_SUB.DOOR_UNLOCK_SOUND,
							false,
							0
						)
					),
					id);
					// Notice with OPEN_BASEMENT.
					Add(new EventQueue(
						eTYPE.NOTICE,
						new NoticeData(Notice.eTYPE.OPEN_BASEMENT)
					),
					id);
					// Stores 1 with eEVENT.NONE.
					Add(new EventQueue(
						eTYPE.SET_EVENT,
						new SetData(
							Character.eTYPE.IGNORE, 
							1, 
							Data.eEVENT.NONE
						)
					),
					id);
				}
			}
			// When this event already reads 1, id stays -1.
			break;
		// First basement lighting, queued once.
		case Data.eEVENT.FIRST_LIGHT_BASEMENT:
			// Only while this event reads 0. LIGHT_BASEMENT_1, LIGHT_BASEMENT_2 and
			// LIGHT_OFF_BASEMENT each require this event to read 1.
			if (o.d.Event(events) == 0)
			{
				//　プレイヤーの方向
				o.GetHero()._ad.double_tap = false;

				// Only HERO is given EXCLUSIVE_ANIMATION.
				id = Add(new EventQueue(
					eTIME_CTRL.EXCLUSIVE_ANIMATION,
					Character.eTYPE.HERO
				),
				events);
				{
					// 一時的にUI消去
					Add(new EventQueue(
						eTYPE.FUNC,
						new FuncData(ShowUI, 0)
					),
					id);
					// Band stops after the UI is hidden.
					Add(new EventQueue(
						eTYPE.FUNC,
						new FuncData(SetUIBand, 0)
					),
					id);
					// Removes FISH_OIL with 0, the same removal as LIGHT_STORAGE.
					Add(new EventQueue(
						eTYPE.REMOVE_ITEM,
						new RemoveItemData(
							Data.eITEM.FISH_OIL,
							Data.eITEM_SUB.NONE,
							0
						)
					),
					id);
					// Size 12.
					Add(new EventQueue(
						eTYPE.CAMERA_SIZE_FIX_ON,
						new CameraEffectData(12)
					),
					id);
					// One-second wait before the hero's TRIGGER_27.
					Add(new EventQueue(
						eTYPE.DELAY,
						1f
					),
					id);
					// Hero's TRIGGER_27, with true.
					Add(new EventQueue(
						eTYPE.TRIGGER,
						new TriggerData(
							Character.eTYPE.HERO,
							Character.eTRIGGER_ID.TRIGGER_27,
							true
						)
					),
					id);// 光を満たして
					// Band back on after the trigger.
					Add(new EventQueue(
						eTYPE.FUNC,
						new FuncData(SetUIBand, 1)
					),
					id);
					// Size released with 0f and 0.1f.
					Add(new EventQueue(
						eTYPE.CAMERA_SIZE_FIX_OFF,
						new CameraEffectData(0f, 0.1f)
					),
					id);
					// Narration 44.
					Add(new EventQueue(
						eTYPE.NARRATION,
						new NarrationData(44)
					),
					id);
					// DARK_BASEMENT_1 is removed before LIGHT_BASEMENT_1 is placed and animated.
					Add(new EventQueue(
						eTYPE.REMOVE_ITEM,
						new RemoveItemData(
							Data.eITEM.NONE,
							Data.eITEM_SUB.DARK_BASEMENT_1,
							0
						)
					),
					id);
					// Places LIGHT_BASEMENT_1 with false and 0.
					Add(new EventQueue(
						eTYPE.APPEAR_ITEM,
						new AppearItemData(
							Data.eITEM.NONE,
							Data.eITEM_SUB.LIGHT_BASEMENT_1, false, 0)
					),
					id);
					// Animates LIGHT_BASEMENT_1 with 1.
					Add(new EventQueue(
						eTYPE.ITEM_ANIMATION,
						new ItemAnimationData(
							Data.eITEM.NONE,
							Data.eITEM_SUB.LIGHT_BASEMENT_1,
							1
						)
					),
					id);
					// Notice with LIHGT_UP.
					Add(new EventQueue(
						eTYPE.NOTICE,
						new NoticeData(Notice.eTYPE.LIHGT_UP)
					),
					id);
					// UI back on.
					Add(new EventQueue(
						eTYPE.FUNC,
						new FuncData(ShowUI, 1)
					),
					id);
					// DIARY 10.
					Add(new EventQueue(
						eTYPE.SET_KEY,
						new KeyData(
							Data.eKEY.DIARY,
							10
						)
					),
					id);

					// Stores 1 with eEVENT.NONE.
					Add(new EventQueue(
						eTYPE.SET_EVENT,
						new SetData(Character.eTYPE.IGNORE, 1, Data.eEVENT.NONE)
					),
					id);// シチュエーションを処理
					// Stores 1 for LIGHT_BASEMENT_1, the event whose own case is checked on
					// reading 0.
					Add(new EventQueue(
						eTYPE.SET_EVENT,
						new SetData(
							Character.eTYPE.IGNORE,
							1,
							Data.eEVENT.LIGHT_BASEMENT_1
						)
					),
					id);
				}
			}
			// When this event already reads 1, id stays -1.
			break;

		// Dark basement, chosen by this event's value.
		case Data.eEVENT.DARK_BASEMENT:
			// Read now. At 0, both dark sub-items are placed with true and 1 is stored. Otherwise
			// both are removed and 0 is stored, each with eEVENT.NONE.
			if (o.d.Event(events) == 0)
			{
				// An APPEAR_ITEM step opens the sequence and becomes id.
				id = Add(new EventQueue(
					eTYPE.APPEAR_ITEM,
					new AppearItemData(
						Data.eITEM.NONE, 
						Data.eITEM_SUB.DARK_BASEMENT_1, 
						true, 0)
				),
				events);
				// Places DARK_BASEMENT_2 with true and 0.
				Add(new EventQueue(
					eTYPE.APPEAR_ITEM,
					new AppearItemData(
						Data.eITEM.NONE, 
						Data.eITEM_SUB.DARK_BASEMENT_2, 
						true, 0)
				),
				id);

				// Stores 1 with eEVENT.NONE.
				Add(new EventQueue(
					eTYPE.SET_EVENT,
					new SetData(Character.eTYPE.IGNORE, 1, Data.eEVENT.NONE)
				),
				id);
			}
			else
			{
				// A REMOVE_ITEM step opens the sequence and becomes id.
				id = Add(new EventQueue(
					eTYPE.REMOVE_ITEM,
					new RemoveItemData(
						Data.eITEM.NONE,
						Data.eITEM_SUB.DARK_BASEMENT_1,
						0
					)
				),
				events);
				// Removes DARK_BASEMENT_2.
				Add(new EventQueue(
					eTYPE.REMOVE_ITEM,
					new RemoveItemData(
						Data.eITEM.NONE,
						Data.eITEM_SUB.DARK_BASEMENT_2,
						0
					)
				),
				id);

				// Stores 0 with eEVENT.NONE.
				Add(new EventQueue(
					eTYPE.SET_EVENT,
					new SetData(Character.eTYPE.IGNORE, 0, Data.eEVENT.NONE)
				),
				id);
			}
			// Both branches set id.
			break;

		// Entering the well: a one-step sequence with no check.
		case Data.eEVENT.ENTER_THE_WELL:
			id = Add(new EventQueue(
				eTIME_CTRL.NONE,
				Character.eTYPE.IGNORE
			),
			events);
			{
				// The only step.
				Add(new EventQueue(
					eTYPE.SET_EVENT,
					new SetData(Character.eTYPE.IGNORE, 1, Data.eEVENT.NONE)
				),
				id);// シチュエーションを処理
			}
			// Leaves with id set on every request.
			break;

		// Lighting the first basement spot.
		case Data.eEVENT.LIGHT_BASEMENT_1:
			// Requires FIRST_LIGHT_BASEMENT to read 1 and this event to read 0.
			if (o.d.Event(Data.eEVENT.FIRST_LIGHT_BASEMENT) == 1 &&
				o.d.Event(events) == 0)
			{
				// REMOVE_ITEM of DARK_BASEMENT_1 opens the sequence.
				id = Add(new EventQueue(
					eTYPE.REMOVE_ITEM,
					new RemoveItemData(
						Data.eITEM.NONE,
						Data.eITEM_SUB.DARK_BASEMENT_1,
						0
					)
				),
				events);
				// Places LIGHT_BASEMENT_1.
				Add(new EventQueue(
					eTYPE.APPEAR_ITEM,
					new AppearItemData(
						Data.eITEM.NONE, 
						Data.eITEM_SUB.LIGHT_BASEMENT_1, 
						false, 0)
				),
				id);
				// Animates it with 1.
				Add(new EventQueue(
					eTYPE.ITEM_ANIMATION,
					new ItemAnimationData(
						Data.eITEM.NONE,
						Data.eITEM_SUB.LIGHT_BASEMENT_1,
						1
					)
				),
				id);

				// Stores 1 with eEVENT.NONE.
				Add(new EventQueue(
					eTYPE.SET_EVENT,
					new SetData(Character.eTYPE.IGNORE, 1, Data.eEVENT.NONE)
				),
				id);// シチュエーションを処理
			}
			// When either check fails, id stays -1.
			break;

		// Lighting the second basement spot; same shape with the _2 sub-items.
		case Data.eEVENT.LIGHT_BASEMENT_2:
			// Requires FIRST_LIGHT_BASEMENT to read 1 and this event to read 0.
			if (o.d.Event(Data.eEVENT.FIRST_LIGHT_BASEMENT) == 1 &&
				o.d.Event(events) == 0)
			{
				// REMOVE_ITEM of DARK_BASEMENT_2 opens the sequence.
				id = Add(new EventQueue(
					eTYPE.REMOVE_ITEM,
					new RemoveItemData(
						Data.eITEM.NONE,
						Data.eITEM_SUB.DARK_BASEMENT_2,
						0
					)
				),
				events);
				// Places LIGHT_BASEMENT_2.
				Add(new EventQueue(
					eTYPE.APPEAR_ITEM,
					new AppearItemData(
						Data.eITEM.NONE,
						Data.eITEM_SUB.LIGHT_BASEMENT_2, 
						false, 0)
				),
				id);
				// Animates it with 1.
				Add(new EventQueue(
					eTYPE.ITEM_ANIMATION,
					new ItemAnimationData(
						Data.eITEM.NONE,
						Data.eITEM_SUB.LIGHT_BASEMENT_2,
						1
					)
				),
				id);

				// Stores 1 with eEVENT.NONE.
				Add(new EventQueue(
					eTYPE.SET_EVENT,
					new SetData(Character.eTYPE.IGNORE, 1, Data.eEVENT.NONE)
				),
				id);// シチュエーションを処理
			}
			// When either check fails, id stays -1.
			break;
		// Turning off the basement lights.
		case Data.eEVENT.LIGHT_OFF_BASEMENT:
			// Requires only FIRST_LIGHT_BASEMENT to read 1.
			if (o.d.Event(Data.eEVENT.FIRST_LIGHT_BASEMENT) == 1)
			{
				// Removes LIGHT_BASEMENT_1 first, opening the sequence.
				id = Add(new EventQueue(
					eTYPE.REMOVE_ITEM,
					new RemoveItemData(
						Data.eITEM.NONE,
						Data.eITEM_SUB.LIGHT_BASEMENT_1,
						0
					)
				),
				events);
				// Removes LIGHT_BASEMENT_2.
				Add(new EventQueue(
					eTYPE.REMOVE_ITEM,
					new RemoveItemData(
						Data.eITEM.NONE,
						Data.eITEM_SUB.LIGHT_BASEMENT_2,
						0
					)
				),
				id);
				// Stores 0 for LIGHT_BASEMENT_1, the value that case checks for.
				Add(new EventQueue(
					eTYPE.SET_EVENT,
					new SetData(
						Character.eTYPE.IGNORE,
						0,
						Data.eEVENT.LIGHT_BASEMENT_1
					)
				),
				id);
				// Stores 0 for LIGHT_BASEMENT_2.
				Add(new EventQueue(
					eTYPE.SET_EVENT,
					new SetData(
						Character.eTYPE.IGNORE,
						0,
						Data.eEVENT.LIGHT_BASEMENT_2
					)
				),
				id);
			}
			// When FIRST_LIGHT_BASEMENT does not read 1, id stays -1.
			break;

		// First cave lighting, queued once.
		case Data.eEVENT.FIRST_LIGHT_CAVE:
			// Only while this event reads 0. LIGHT_CAVE_1 to LIGHT_CAVE_3 require this event to
			// read 1.
			if (o.d.Event(events) == 0)
			{
				//　プレイヤーの方向
				o.GetHero()._ad.double_tap = false;

				// Only HERO is given EXCLUSIVE_ANIMATION.
				id = Add(new EventQueue(
					eTIME_CTRL.EXCLUSIVE_ANIMATION,
					Character.eTYPE.HERO
				),
				events);
				{
					// Here the band stops before the UI is hidden, the reverse of the basement
					// version.
					Add(new EventQueue(
						eTYPE.FUNC,
						new FuncData(SetUIBand, 0)
					),
					id);
					// UI hidden.
					Add(new EventQueue(
						eTYPE.FUNC,
						new FuncData(ShowUI, 0)
					),
					id);
					// Removes FISH_OIL with 0.
					Add(new EventQueue(
						eTYPE.REMOVE_ITEM,
						new RemoveItemData(
							Data.eITEM.FISH_OIL,
							Data.eITEM_SUB.NONE,
							0
						)
					),
					id);
					// Size 12.
					Add(new EventQueue(
						eTYPE.CAMERA_SIZE_FIX_ON,
						new CameraEffectData(12)
					),
					id);
					// One-second wait.
					Add(new EventQueue(
						eTYPE.DELAY,
						1f
					),
					id);
					// Hero's TRIGGER_27.
					Add(new EventQueue(
						eTYPE.TRIGGER,
						new TriggerData(
							Character.eTYPE.HERO,
							Character.eTRIGGER_ID.TRIGGER_27,
							true
						)
					),
					id);// 光を満たして
					// Band back on.
					Add(new EventQueue(
						eTYPE.FUNC,
						new FuncData(SetUIBand, 1)
					),
					id);
					// Size released.
					Add(new EventQueue(
						eTYPE.CAMERA_SIZE_FIX_OFF,
						new CameraEffectData(0f, 0.1f)
					),
					id);
					// Narration 44.
					Add(new EventQueue(
						eTYPE.NARRATION,
						new NarrationData(44)
					),
					id);
					// LIGHT_CAVE_1 is placed before DARK_CAVE_1 is removed, the reverse of the
					// basement order.
					Add(new EventQueue(
						eTYPE.APPEAR_ITEM,
						new AppearItemData(
							Data.eITEM.NONE,
							Data.eITEM_SUB.LIGHT_CAVE_1, false, 0)
						),
					id);
					// Removes DARK_CAVE_1 with 0.
					Add(new EventQueue(
						eTYPE.REMOVE_ITEM,
						new RemoveItemData(
							Data.eITEM.NONE,
							Data.eITEM_SUB.DARK_CAVE_1,
							0
						)
					),
					id);
					// Animates LIGHT_CAVE_1 with 1.
					Add(new EventQueue(
						eTYPE.ITEM_ANIMATION,
						new ItemAnimationData(
							Data.eITEM.NONE,
							Data.eITEM_SUB.LIGHT_CAVE_1,
							1
						)
					),
					id);
					// Notice with LIHGT_UP.
					Add(new EventQueue(
						eTYPE.NOTICE,
						new NoticeData(Notice.eTYPE.LIHGT_UP)
					),
					id);
					// UI back on.
					Add(new EventQueue(
						eTYPE.FUNC,
						new FuncData(ShowUI, 1)
					),
					id);

					// Stores 1 with eEVENT.NONE.
					Add(new EventQueue(
						eTYPE.SET_EVENT,
						new SetData(Character.eTYPE.IGNORE, 1, Data.eEVENT.NONE)
					),
					id);// シチュエーションを処理
					// Stores 1 for LIGHT_CAVE_1.
					Add(new EventQueue(
						eTYPE.SET_EVENT,
						new SetData(
							Character.eTYPE.IGNORE,
							1,
							Data.eEVENT.LIGHT_CAVE_1
						)
					),
					id);
				}
			}
			// When this event already reads 1, id stays -1.
			break;

		// Dark cave, chosen by this event's value.
		case Data.eEVENT.DARK_CAVE:
			// Read now. At 0, the three dark sub-items are placed, the three light ones removed,
			// LIGHT_CAVE_1 to LIGHT_CAVE_3 set to 0, and 1 stored. Otherwise the three dark
			// sub-items are removed and 0 is stored.
			if (o.d.Event(events) == 0)
			{
				// An APPEAR_ITEM step opens the sequence and becomes id.
				id = Add(new EventQueue(
					eTYPE.APPEAR_ITEM,
					new AppearItemData(
						Data.eITEM.NONE, 
						Data.eITEM_SUB.DARK_CAVE_1, 
						true, 0)
				),
				events);
				// Places DARK_CAVE_2.
				Add(new EventQueue(
					eTYPE.APPEAR_ITEM,
					new AppearItemData(
						Data.eITEM.NONE, 
						Data.eITEM_SUB.DARK_CAVE_2, 
						true, 0)
				),
				id);
				// Places DARK_CAVE_3.
				Add(new EventQueue(
					eTYPE.APPEAR_ITEM,
					new AppearItemData(
						Data.eITEM.NONE, 
						Data.eITEM_SUB.DARK_CAVE_3, 
						true, 0)
				),
				id);

				// Removes LIGHT_CAVE_1.
				Add(new EventQueue(
					eTYPE.REMOVE_ITEM,
					new RemoveItemData(
						Data.eITEM.NONE,
						Data.eITEM_SUB.LIGHT_CAVE_1,
						0
					)
				),
				id);
				// Removes LIGHT_CAVE_2.
				Add(new EventQueue(
					eTYPE.REMOVE_ITEM,
					new RemoveItemData(
						Data.eITEM.NONE,
						Data.eITEM_SUB.LIGHT_CAVE_2,
						0
					)
				),
				id);
				// Removes LIGHT_CAVE_3.
				Add(new EventQueue(
					eTYPE.REMOVE_ITEM,
					new RemoveItemData(
						Data.eITEM.NONE,
						Data.eITEM_SUB.LIGHT_CAVE_3,
						0
					)
				),
				id);

				// Stores 0 for LIGHT_CAVE_1, the value that case checks for.
				Add(new EventQueue(
					eTYPE.SET_EVENT,
					new SetData(
						Character.eTYPE.IGNORE,
						0,
						Data.eEVENT.LIGHT_CAVE_1
					)
				),
				id);
				// Stores 0 for LIGHT_CAVE_2.
				Add(new EventQueue(
					eTYPE.SET_EVENT,
					new SetData(
						Character.eTYPE.IGNORE,
						0,
						Data.eEVENT.LIGHT_CAVE_2
					)
				),
				id);
				// Stores 0 for LIGHT_CAVE_3.
				Add(new EventQueue(
					eTYPE.SET_EVENT,
					new SetData(
						Character.eTYPE.IGNORE,
						0,
						Data.eEVENT.LIGHT_CAVE_3
					)
				),
				id);

				// Stores 1 with eEVENT.NONE.
				Add(new EventQueue(
					eTYPE.SET_EVENT,
					new SetData(Character.eTYPE.IGNORE, 1, Data.eEVENT.NONE)
				),
				id);
			}
			else
			{
				// A REMOVE_ITEM step opens the sequence.
				id = Add(new EventQueue(
					eTYPE.REMOVE_ITEM,
					new RemoveItemData(
						Data.eITEM.NONE,
						Data.eITEM_SUB.DARK_CAVE_1,
						0
					)
				),
				events);
				// Removes DARK_CAVE_2.
				Add(new EventQueue(
					eTYPE.REMOVE_ITEM,
					new RemoveItemData(
						Data.eITEM.NONE,
						Data.eITEM_SUB.DARK_CAVE_2,
						0
					)
				),
				id);
				// Removes DARK_CAVE_3.
				Add(new EventQueue(
					eTYPE.REMOVE_ITEM,
					new RemoveItemData(
						Data.eITEM.NONE,
						Data.eITEM_SUB.DARK_CAVE_3,
						0
					)
				),
				id);

				// Stores 0 with eEVENT.NONE.
				Add(new EventQueue(
					eTYPE.SET_EVENT,
					new SetData(Character.eTYPE.IGNORE, 0, Data.eEVENT.NONE)
				),
				id);
			}
			// Both branches set id.
			break;

		// Entering the cave: one step, with no check.
		case Data.eEVENT.ENTER_THE_CAVE:
			id = Add(new EventQueue(
				eTIME_CTRL.NONE,
				Character.eTYPE.IGNORE
			),
			events);
			{
				// The only step.
				Add(new EventQueue(
					eTYPE.SET_EVENT,
					new SetData(Character.eTYPE.IGNORE, 1, Data.eEVENT.NONE)
				),
				id);// シチュエーションを処理
			}
			// Leaves with id set on every request.
			break;

		// Lighting the first cave spot.
		case Data.eEVENT.LIGHT_CAVE_1:
			// Requires FIRST_LIGHT_CAVE to read 1 and this event to read 0.
			if (o.d.Event(Data.eEVENT.FIRST_LIGHT_CAVE) == 1 &&
				o.d.Event(events) == 0)
			{
				// REMOVE_ITEM of DARK_CAVE_1 opens the sequence.
				id = Add(new EventQueue(
					eTYPE.REMOVE_ITEM,
					new RemoveItemData(
						Data.eITEM.NONE,
						Data.eITEM_SUB.DARK_CAVE_1,
						0
					)
				),
				events);
				// Places LIGHT_CAVE_1.
				Add(new EventQueue(
					eTYPE.APPEAR_ITEM,
					new AppearItemData(
						Data.eITEM.NONE, 
						Data.eITEM_SUB.LIGHT_CAVE_1, 
						false, 0)
				),
				id);
				// Animates it with 1.
				Add(new EventQueue(
					eTYPE.ITEM_ANIMATION,
					new ItemAnimationData(
						Data.eITEM.NONE,
						Data.eITEM_SUB.LIGHT_CAVE_1,
						1
					)
				),
				id);

				// Stores 1 with eEVENT.NONE.
				Add(new EventQueue(
					eTYPE.SET_EVENT,
					new SetData(Character.eTYPE.IGNORE, 1, Data.eEVENT.NONE)
				),
				id);// シチュエーションを処理
			}
			// When either check fails, id stays -1.
			break;

		// Second cave spot; same shape with the _2 sub-items.
		case Data.eEVENT.LIGHT_CAVE_2:
			// Same two checks.
			if (o.d.Event(Data.eEVENT.FIRST_LIGHT_CAVE) == 1 &&
				o.d.Event(events) == 0)
			{
				// REMOVE_ITEM of DARK_CAVE_2 opens the sequence.
				id = Add(new EventQueue(
					eTYPE.REMOVE_ITEM,
					new RemoveItemData(
						Data.eITEM.NONE,
						Data.eITEM_SUB.DARK_CAVE_2,
						0
					)
				),
				events);
				// Places LIGHT_CAVE_2.
				Add(new EventQueue(
					eTYPE.APPEAR_ITEM,
					new AppearItemData(
						Data.eITEM.NONE,
						Data.eITEM_SUB.LIGHT_CAVE_2, 
						false,
						0)
				),
				id);
				// Animates it with 1.
				Add(new EventQueue(
					eTYPE.ITEM_ANIMATION,
					new ItemAnimationData(
						Data.eITEM.NONE,
						Data.eITEM_SUB.LIGHT_CAVE_2,
						1
					)
				),
				id);

				// Stores 1 with eEVENT.NONE.
				Add(new EventQueue(
					eTYPE.SET_EVENT,
					new SetData(Character.eTYPE.IGNORE, 1, Data.eEVENT.NONE)
				),
				id);// シチュエーションを処理
			}
			// When either check fails, id stays -1.
			break;

		// Third cave spot; same shape with the _3 sub-items.
		case Data.eEVENT.LIGHT_CAVE_3:
			// Same two checks.
			if (o.d.Event(Data.eEVENT.FIRST_LIGHT_CAVE) == 1 &&
				o.d.Event(events) == 0)
			{
				// REMOVE_ITEM of DARK_CAVE_3 opens the sequence.
				id = Add(new EventQueue(
					eTYPE.REMOVE_ITEM,
					new RemoveItemData(
						Data.eITEM.NONE,
						Data.eITEM_SUB.DARK_CAVE_3,
						0
					)
				),
				events);
				// Places LIGHT_CAVE_3.
				Add(new EventQueue(
					eTYPE.APPEAR_ITEM,
					new AppearItemData(
						Data.eITEM.NONE,
						Data.eITEM_SUB.LIGHT_CAVE_3,
						false,
						0)
				),
				id);
				// Animates it with 1.
				Add(new EventQueue(
					eTYPE.ITEM_ANIMATION,
					new ItemAnimationData(
						Data.eITEM.NONE,
						Data.eITEM_SUB.LIGHT_CAVE_3,
						1
					)
				),
				id);

				// Stores 1 with eEVENT.NONE.
				Add(new EventQueue(
					eTYPE.SET_EVENT,
					new SetData(Character.eTYPE.IGNORE, 1, Data.eEVENT.NONE)
				),
				id);// シチュエーションを処理
			}
			// When either check fails, id stays -1.
			break;

		// Putting the axe by the lake, no check.
		case Data.eEVENT.PUT_LAKE_AX:
			//　プレイヤーの方向
			o.GetHero()._ad.double_tap = false;

			// NONE time control with IGNORE.
			id = Add(new EventQueue(
				eTIME_CTRL.NONE,
				Character.eTYPE.IGNORE
			),
			events);
			{
				// Removes the AX with sub-item NONE and 0.
				Add(new EventQueue(
					eTYPE.REMOVE_ITEM,
					new RemoveItemData(
						Data.eITEM.AX,
						Data.eITEM_SUB.NONE, 
						0 // 捨てない 
					)
				),
				id);
				// Places LAKE_AX with true. GET_AX later removes this sub-item.
				Add(new EventQueue(
					eTYPE.APPEAR_ITEM,
					new AppearItemData(
						Data.eITEM.NONE,
						Data.eITEM_SUB.LAKE_AX, 
						true 
					)
				),
				id);
				// Notice with PUT_AX.
				Add(new EventQueue(
					eTYPE.NOTICE,
					new NoticeData(Notice.eTYPE.PUT_AX)
				),
				id);
				// Stores 1 for RELEASE_AX.
				Add(new EventQueue(
					eTYPE.SET_EVENT,
					new SetData(
						Character.eTYPE.IGNORE,
						1,
						Data.eEVENT.RELEASE_AX
					)
				),
				id);
				// Stores 1 with eEVENT.NONE.
				Add(new EventQueue(
					eTYPE.SET_EVENT,
					new SetData(Character.eTYPE.IGNORE, 1, Data.eEVENT.NONE)
				),
				id);// シチュエーションを処理
			}
			// Leaves with id set on every request.
			break;

		// Putting the axe in the cave; same shape with CAVE_AX.
		case Data.eEVENT.PUT_CAVE_AX:
			//　プレイヤーの方向
			o.GetHero()._ad.double_tap = false;

			// NONE time control with IGNORE.
			id = Add(new EventQueue(
				eTIME_CTRL.NONE,
				Character.eTYPE.IGNORE
			),
			events);
			{
				// Removes the AX with 0.
				Add(new EventQueue(
					eTYPE.REMOVE_ITEM,
					new RemoveItemData(
						Data.eITEM.AX,
						Data.eITEM_SUB.NONE, 
						0 // 捨てない 
					)
				),
				id);
				// Places CAVE_AX with true.
				Add(new EventQueue(
					eTYPE.APPEAR_ITEM,
					new AppearItemData(
						Data.eITEM.NONE,
						Data.eITEM_SUB.CAVE_AX, 
						true 
					)
				),
				id);
				// Notice with PUT_AX.
				Add(new EventQueue(
					eTYPE.NOTICE,
					new NoticeData(Notice.eTYPE.PUT_AX)
				),
				id);
				// Stores 1 for RELEASE_AX.
				Add(new EventQueue(
					eTYPE.SET_EVENT,
					new SetData(
						Character.eTYPE.IGNORE,
						1,
						Data.eEVENT.RELEASE_AX
					)
				),
				id);
				// Stores 1 with eEVENT.NONE.
				Add(new EventQueue(
					eTYPE.SET_EVENT,
					new SetData(Character.eTYPE.IGNORE, 1, Data.eEVENT.NONE)
				),
				id);// シチュエーションを処理
			}
			// Leaves with id set on every request.
			break;

		// Dropping the flint.
		case Data.eEVENT.DROP_FLINT:
			// Requires a flint count of exactly 1; a count of 0 or 2 builds nothing.
			if (o.d.Item(Data.eITEM.FLINT) == 1)
			{
				// Only HERO is given EXCLUSIVE_ANIMATION.
				id = Add(new EventQueue(
					eTIME_CTRL.EXCLUSIVE_ANIMATION,
					Character.eTYPE.HERO
				),
				events);
				{
					// UI hidden.
					Add(new EventQueue(
						eTYPE.FUNC,
						new FuncData(ShowUI, 0)
					),
					id);
					// Removes FLINT with 0.
					Add(new EventQueue(
						eTYPE.REMOVE_ITEM,
						new RemoveItemData(
							Data.eITEM.FLINT,
							Data.eITEM_SUB.NONE,
							0
						)
					),
					id);
					// Narration 31.
					Add(new EventQueue(
						eTYPE.NARRATION,
						new NarrationData(31)
					),
					id);
					// Read now. The achievement step is queued only while DROP_FLINT reads 0.
					if (o.d.Achievement(Data.eACHIEVEMENT.DROP_FLINT) == 0)
					{
						// AchievementData with BOTH.
						Add(new EventQueue(
							eTYPE.ACHIEVEMENT,
							new AchievementData(
								Data.eACHIEVEMENT.DROP_FLINT,
								AchievementData.eTYPE.BOTH
							)
						),
						id);
					}
					// UI back on. No SET_EVENT is queued in this case.
					Add(new EventQueue(
						eTYPE.FUNC,
						new FuncData(ShowUI, 1)
					),
					id);
				}
			}
			// When the count is not 1, id stays -1.
			break;

		// A short hero line, queued once.
		case Data.eEVENT.ANXIETY:
			// Only while this event reads 0.
			if (o.d.Event(events) == 0)
			{
				//　プレイヤーの方向
				o.GetHero()._ad.double_tap = false;
				
				// Only HERO is given EXCLUSIVE_ANIMATION.
				id = Add(new EventQueue(
					eTIME_CTRL.EXCLUSIVE_ANIMATION,
					Character.eTYPE.HERO
				),
				events);
				{
					// UI hidden.
					Add(new EventQueue(
						eTYPE.FUNC,
						new FuncData(ShowUI, 0)
					),
					id);
					// Band stops.
					Add(new EventQueue(
						eTYPE.FUNC,
						new FuncData(SetUIBand, 0)
					),
					id);
					// One-second wait before the hero's TRIGGER_43.
					Add(new EventQueue(
						eTYPE.DELAY,
						1f
					),
					id);
					// Hero's TRIGGER_43.
					Add(new EventQueue(
						eTYPE.TRIGGER,
						new TriggerData(
							Character.eTYPE.HERO,
							Character.eTRIGGER_ID.TRIGGER_43,
							true
						)
					),
					id);
					// Half-second wait after it.
					Add(new EventQueue(
						eTYPE.DELAY,
						0.5f
					),
					id);
					// UI back on before the band, the reverse of the hide order.
					Add(new EventQueue(
						eTYPE.FUNC,
						new FuncData(ShowUI, 1)
					),
					id);
					// Band back on.
					Add(new EventQueue(
						eTYPE.FUNC,
						new FuncData(SetUIBand, 1)
					),
					id);

					// Stores 1 with eEVENT.NONE.
					Add(new EventQueue(
						eTYPE.SET_EVENT,
						new SetData(Character.eTYPE.IGNORE, 1, Data.eEVENT.NONE)
					),
					id);// シチュエーションを処理
				}
			}
			// When this event already reads 1, id stays -1.
			break;
		// A short hero line after the vases, queued once.
		case Data.eEVENT.AFTER_GET_VASES:
			// Only while this event reads 0.
			if (o.d.Event(events) == 0)
			{
				//　プレイヤーの方向
				o.GetHero()._ad.double_tap = false;
				
				// Only HERO is given EXCLUSIVE_ANIMATION.
				id = Add(new EventQueue(
					eTIME_CTRL.EXCLUSIVE_ANIMATION,
					Character.eTYPE.HERO
				),
				events);
				{
					// UI hidden.
					Add(new EventQueue(
						eTYPE.FUNC,
						new FuncData(ShowUI, 0)
					),
					id);
					// Band stops.
					Add(new EventQueue(
						eTYPE.FUNC,
						new FuncData(SetUIBand, 0)
					),
					id);
					// 0.2-second wait before the hero's TRIGGER_45.
					Add(new EventQueue(
						eTYPE.DELAY,
						0.2f
					),
					id);
					// Hero's TRIGGER_45.
					Add(new EventQueue(
						eTYPE.TRIGGER,
						new TriggerData(
							Character.eTYPE.HERO,
							Character.eTRIGGER_ID.TRIGGER_45,
							true
						)
					),
					id);
					// 0.3-second wait after it.
					Add(new EventQueue(
						eTYPE.DELAY,
						0.3f
					),
					id);
					// UI back on.
					Add(new EventQueue(
						eTYPE.FUNC,
						new FuncData(ShowUI, 1)
					),
					id);
					// Band back on.
					Add(new EventQueue(
						eTYPE.FUNC,
						new FuncData(SetUIBand, 1)
					),
					id);

					// Stores 1 with eEVENT.NONE.
					Add(new EventQueue(
						eTYPE.SET_EVENT,
						new SetData(Character.eTYPE.IGNORE, 1, Data.eEVENT.NONE)
					),
					id);// シチュエーションを処理
				}
			}
			// When this event already reads 1, id stays -1.
			break;
		// The witch's barrier, no check and no store.
		case Data.eEVENT.WITCH_BARRIER:
			//　プレイヤーの方向
			o.GetHero()._ad.double_tap = false;
			
			// Only HERO is given EXCLUSIVE_ANIMATION.
			id = Add(new EventQueue(
				eTIME_CTRL.EXCLUSIVE_ANIMATION,
				Character.eTYPE.HERO
			),
			events);
			{
				// 一時的にUI消去
				Add(new EventQueue(
						eTYPE.FUNC,
						new FuncData(ShowUI, 0)
				),
				id);
				// Band stops.
				Add(new EventQueue(
					eTYPE.FUNC,
					new FuncData(SetUIBand, 0)
				),
				id);
				// Size 12.
				Add(new EventQueue(
					eTYPE.CAMERA_SIZE_FIX_ON,
					new CameraEffectData(12)
				),
				id);
				// Hero's TRIGGER_5.
				Add(new EventQueue(
					eTYPE.TRIGGER,
					new TriggerData(
						Character.eTYPE.HERO,
						Character.eTRIGGER_ID.TRIGGER_5,
						true
					)
				),
				id);
				// Band back on before narration 25.
				Add(new EventQueue(
					eTYPE.FUNC,
					new FuncData(SetUIBand, 1)
				),
				id);
				// Narration 25.
				Add(new EventQueue(
					eTYPE.NARRATION,
					new NarrationData(25)
				),
				id);
				// Size released with -1f.
				Add(new EventQueue(
					eTYPE.CAMERA_SIZE_FIX_OFF,
					new CameraEffectData(-1f)
				),
				id);
				// UI back on. No SET_EVENT is queued, so every request repeats the scene.
				Add(new EventQueue(
					eTYPE.FUNC,
					new FuncData(ShowUI, 1)
				),
				id);
			}
			// Leaves with id set on every request.
			break;

		// Bad ending.
		case Data.eEVENT.BAD_END:
			//　プレイヤーの方向
			o.GetHero()._ad.double_tap = false;

			// Set immediately, not queued, just as in the ENDING case.
			o.map._ending = true;
			
			// Only HERO is given EXCLUSIVE_ANIMATION.
			id = Add(new EventQueue(
				eTIME_CTRL.EXCLUSIVE_ANIMATION,
				Character.eTYPE.HERO
			),
			events);
			{
				// UI hidden.
				Add(new EventQueue(
						eTYPE.FUNC,
						new FuncData(ShowUI, 0)
				),
				id);
				// Band stops.
				Add(new EventQueue(
					eTYPE.FUNC,
					new FuncData(SetUIBand, 0)
				),
				id);
				// Music stops.
				Add(new EventQueue(
					eTYPE.FUNC,
					new FuncData(StopBGM, -1)
				),
				id);
				// Size 8f with 0.1f.
				Add(new EventQueue(
					eTYPE.CAMERA_SIZE_FIX_ON,
					new CameraEffectData(8f, 0.1f)
				),
				id);
				// SetYOffsetLower 0, paired with SetYOffsetLower 1 near the end.
				Add(new EventQueue(
					eTYPE.FUNC,
					new FuncData(SetYOffsetLower, 0)
				),
				id);
				// The DELAY steps up to the End call add 2, 3, 2, 1, 1, 5, 0.3, 1, 4, 8, 1 and 5
				// seconds, 33.3 seconds in all; after Retry, 6 and 2 more follow.
				Add(new EventQueue(
					eTYPE.DELAY,
					2f
				),
				id);
				// Subtitle set 8.
				Add(new EventQueue(
					eTYPE.FUNC,
					new FuncData(CreateSubtitles, 8)
				),
				id);
				// Three-second hold.
				Add(new EventQueue(
					eTYPE.DELAY,
					3f
				),
				id);
				// Clear with 1.
				Add(new EventQueue(
					eTYPE.FUNC,
					new FuncData(ClearSubtitles, 1)
				),
				id);
				// Destroy with 1, queued directly after the clear with no wait.
				Add(new EventQueue(
					eTYPE.FUNC,
					new FuncData(DestroySubtitles, 1)
				),
				id);
				// The Hero.BadEnd functions are queued in the order Pre, Start, FogChg1, Run,
				// FogChg2, UndoOIL, Finish, Post, with delays between most of them.
				Add(new EventQueue(
					eTYPE.FUNC,
					new FuncData(
						Hero.BadEndPre,
						-1
					)
				),
				id);

				// Two seconds after BadEndPre.
				Add(new EventQueue(
					eTYPE.DELAY,
					2f
				),
				id);
				// Quick BGM 3.
				Add(new EventQueue(
					eTYPE.FUNC,
					new FuncData(StartQuickBGM, 3)
				),
				id);
				// White display on with Utils.SetBitmap(1, 1), closed after BadEndFogChg2.
				Add(new EventQueue(
					eTYPE.FUNC,
					new FuncData(
						SetWhiteDisplay,
						Utils.SetBitmap(1, 1)
					)
				),
				id);
				// BadEndStart.
				Add(new EventQueue(
					eTYPE.FUNC,
					new FuncData(Hero.BadEndStart, -1)
				),
				id);
				// One second.
				Add(new EventQueue(
					eTYPE.DELAY,
					1f
				),
				id);
				// BadEndFogChg1.
				Add(new EventQueue(
					eTYPE.FUNC,
					new FuncData(Hero.BadEndFogChg1, -1)
				),
				id);
				// One second.
				Add(new EventQueue(
					eTYPE.DELAY,
					1f
				),
				id);
				// BadEndRun.
				Add(new EventQueue(
					eTYPE.FUNC,
					new FuncData(Hero.BadEndRun, -1)
				),
				id);
				// Five seconds.
				Add(new EventQueue(
					eTYPE.DELAY,
					5f
				),
				id);
				// BadEndFogChg2.
				Add(new EventQueue(
					eTYPE.FUNC,
					new FuncData(Hero.BadEndFogChg2, -1)
				),
				id);
				// 0.3 seconds.
				Add(new EventQueue(
					eTYPE.DELAY,
					0.3f
				),
				id);
				// Closes the white display pair.
				Add(new EventQueue(
					eTYPE.FUNC,
					new FuncData(
						SetWhiteDisplay,
						Utils.SetBitmap(1, 0)
					)
				),
				id);
				// BadEndUndoOIL.
				Add(new EventQueue(
					eTYPE.FUNC,
					new FuncData(Hero.BadEndUndoOIL, -1)
				),
				id);
				// One second.
				Add(new EventQueue(
					eTYPE.DELAY,
					1f
				),
				id);
				// BadEndFinish.
				Add(new EventQueue(
					eTYPE.FUNC,
					new FuncData(Hero.BadEndFinish, -1)
				),
				id);
				// BadEndPost.
				Add(new EventQueue(
					eTYPE.FUNC,
					new FuncData(Hero.BadEndPost, -1)
				),
				id);
				// Four seconds.
				Add(new EventQueue(
					eTYPE.DELAY,
					4f
				),
				id);
				// Subtitle set 9.
				Add(new EventQueue(
					eTYPE.FUNC,
					new FuncData(CreateSubtitles, 9)
				),
				id);
				// Eight-second hold.
				Add(new EventQueue(
					eTYPE.DELAY,
					8f
				),
				id);
				// Clear with 1.
				Add(new EventQueue(
					eTYPE.FUNC,
					new FuncData(ClearSubtitles, 1)
				),
				id);
				// Destroy with 1.
				Add(new EventQueue(
					eTYPE.FUNC,
					new FuncData(DestroySubtitles, 1)
				),
				id);
				// One second.
				Add(new EventQueue(
					eTYPE.DELAY,
					1f
				),
				id);
				// Black cover fade-in.
				Add(new EventQueue(
					eTYPE.FUNC,
					new FuncData(SetDispCoverBlackFadein, -1)
				),
				id);
				// Five seconds.
				Add(new EventQueue(
					eTYPE.DELAY,
					5f
				),
				id);
				// Endroll with 0.
				Add(new EventQueue(
					eTYPE.FUNC,
					new FuncData(
						Endroll, 0
					)
				),
				id);
				// EndrollClear.
				Add(new EventQueue(
					eTYPE.FUNC,
					new FuncData(EndrollClear, -1)
				),
				id);
				// End with 1.
				Add(new EventQueue(
					eTYPE.FUNC,
					new FuncData(
						End, 1
					)
				),
				id);

				// エンディング記録を残す
				bool get_die_achieve		= false;
				// These flags record, at queue time, which achievements get a DATA step now, so
				// the matching INFO steps at the end of the sequence are queued for the same ones.
				bool get_die_swim_achieve	= false;

				// This SetData names BAD_END explicitly, where most stores use eEVENT.NONE.
				Add(new EventQueue(
					eTYPE.SET_EVENT,
					new SetData(Character.eTYPE.IGNORE, 1, Data.eEVENT.BAD_END)
				),
				id);// シチュエーションを処理
				// Read now. When BAD_END reads 0, a DATA achievement step is queued and the flag
				// is set for a later INFO step.
				if (o.d.Achievement(Data.eACHIEVEMENT.BAD_END) == 0)
				{ // 実績「けどもう戻れない」の取得
					// Marks that the BAD_END INFO step is needed at the end.
					get_die_achieve = true;

					// AchievementData with DATA.
					Add(new EventQueue(
						eTYPE.ACHIEVEMENT,
						new AchievementData(
							Data.eACHIEVEMENT.BAD_END,
							AchievementData.eTYPE.DATA
						)
					),
					id);
				}

				// Pose is read at call time. Only a swimming pose with SWIM_DIE still 0 queues the
				// swim achievement.
				if (o.d.Pose() == Data.ePOSE.SWIMMING &&
					o.d.Achievement(Data.eACHIEVEMENT.SWIM_DIE) == 0)
				{
					// Marks that the SWIM_DIE INFO step is needed at the end.
					get_die_swim_achieve = true;

					// AchievementData with DATA.
					Add(new EventQueue(
						eTYPE.ACHIEVEMENT,
						new AchievementData(
							Data.eACHIEVEMENT.SWIM_DIE,
							AchievementData.eTYPE.DATA
						)
					),
					id);
				}

				// SaveEndingEvent gets BAD_END's enum value cast to int.
				Add(new EventQueue(
					eTYPE.FUNC,
					new FuncData(SaveEndingEvent, (int)Data.eEVENT.BAD_END)
				),
				id);
				// Retry is queued after the save; camera, offset, band and UI are restored after
				// it.
				Add(new EventQueue(
					eTYPE.FUNC,
					new FuncData(Retry, -1)
				),
				id);

				// Six seconds after Retry.
				Add(new EventQueue(
					eTYPE.DELAY,
					6f
				),
				id);
				// Size released with -1f.
				Add(new EventQueue(
					eTYPE.CAMERA_SIZE_FIX_OFF,
					new CameraEffectData(-1f)
				),
				id);
				// Closes the SetYOffsetLower pair.
				Add(new EventQueue(
					eTYPE.FUNC,
					new FuncData(SetYOffsetLower, 1)
				),
				id);
				// Two seconds.
				Add(new EventQueue(
					eTYPE.DELAY,
					2f
				),
				id);
				// Band back on.
				Add(new EventQueue(
					eTYPE.FUNC,
					new FuncData(SetUIBand, 1)
				),
				id);
				// UI back on.
				Add(new EventQueue(
					eTYPE.FUNC,
					new FuncData(ShowUI, 1)
				),
				id);
				// INFO steps are queued after ShowUI 1, and only for achievements whose DATA step
				// was queued earlier in this same call.
				if (get_die_achieve)
				{ // エンディング記録を残す
					// BAD_END with INFO.
					Add(new EventQueue(
						eTYPE.ACHIEVEMENT,
						new AchievementData(
							Data.eACHIEVEMENT.BAD_END,
							AchievementData.eTYPE.INFO
						)
					),
					id);
				}
				// Same pattern for SWIM_DIE.
				if (get_die_swim_achieve)
				{   // エンディング記録を残す
					// SWIM_DIE with INFO.
					Add(new EventQueue(
						eTYPE.ACHIEVEMENT,
						new AchievementData(
							Data.eACHIEVEMENT.SWIM_DIE,
							AchievementData.eTYPE.INFO
						)
					),
					id);
				}
			}
			// Leaves with id set on every request.
			break;

		// Turning off the storage light: one removal, with no check or store.
		case Data.eEVENT.LIGHT_OFF_STORAGE:
			// NONE time control with IGNORE.
			id = Add(new EventQueue(
				eTIME_CTRL.NONE,
				Character.eTYPE.IGNORE
			),
			events);
			{
				// Removes LIGHT_STORAGE. LIGHT_STORAGE_BY_FISHERMAN also removes it on its
				// non-zero path.
				Add(new EventQueue(
					eTYPE.REMOVE_ITEM,
					new RemoveItemData(
						Data.eITEM.NONE,
						Data.eITEM_SUB.LIGHT_STORAGE
					)
				),
				id);
			}
			// Leaves with id set on every request.
			break;
		// Touching a light to the storage.
		case Data.eEVENT.TOUCH_LIGHT_TO_STORAGE:
			// Built when the map target, read now, is FISHERMAN, or when item_sub is
			// LIGHT_TO_STORAGE. Either one is enough.
			if (o.map.Target()._type == Character.eTYPE.FISHERMAN ||
				item_sub == Data.eITEM_SUB.LIGHT_TO_STORAGE)
			{
				// NONE time control with IGNORE.
				id = Add(new EventQueue(
					eTIME_CTRL.NONE,
					Character.eTYPE.IGNORE
				),
				events);
				{
					// The only step.
					Add(new EventQueue(
						eTYPE.SET_EVENT,
						new SetData(
							Character.eTYPE.IGNORE,
							1,
							Data.eEVENT.NONE
						)
					),
					id);// シチュエーションを処理
				}
			}
			// When neither holds, id stays -1.
			break;
		// The witch's gate.
		case Data.eEVENT.WITCH_GATE:
			//　プレイヤーの方向
			o.GetHero()._ad.double_tap = false;
			
			// NONE time control with IGNORE, with no check around the header.
			id = Add(new EventQueue(
				eTIME_CTRL.NONE,
				Character.eTYPE.IGNORE
			),
			events);
			{
				// 一時的にUI消去
				Add(new EventQueue(
						eTYPE.FUNC,
						new FuncData(ShowUI, 0)
				),
				id);

				// Read now. At 0, 1 is stored and WITCH_GATE animates with 1. Otherwise 0 is
				// stored and it animates with 2.
				if (o.d.Event(events) == 0)
				{
					// 何処にも通じていない扉
					Add(new EventQueue(
						eTYPE.SET_EVENT,
						new SetData(
							Character.eTYPE.IGNORE,
							1,
							Data.eEVENT.NONE
						)
					),
					id);

					// Animation 1, passing this.
					Add(new EventQueue(
						eTYPE.ITEM_ANIMATION,
						new ItemAnimationData(
							Data.eITEM.NONE,
							Data.eITEM_SUB.WITCH_GATE,
							1
						),
						this
					),
					id);
				}
				else
				{
					// 魔女の不死の隠し部屋に通じる奥が通行可能になる。
					Add(new EventQueue(
						eTYPE.SET_EVENT,
						new SetData(
							Character.eTYPE.IGNORE,
							0,
							Data.eEVENT.NONE
						)
					),
					id);
					// Animation 2, passing this.
					Add(new EventQueue(
						eTYPE.ITEM_ANIMATION,
						new ItemAnimationData(
							Data.eITEM.NONE,
							Data.eITEM_SUB.WITCH_GATE,
							2
						),
						this
					),
					id);
				}

				// UI back on after either branch.
				Add(new EventQueue(
						eTYPE.FUNC,
						new FuncData(ShowUI, 1)
				),
				id);
			}
			// Leaves with id set on every request.
			break;

		// Second thief escaping, only on the first request.
		case Data.eEVENT.THIEF_2_ESCAPE:
			// Only while this event reads 0.
			if (o.d.Event(events) == 0) // 1回目
			{
				//　プレイヤーの方向
				o.GetHero()._ad.double_tap = false;

				// EXCLUSIVE_ANIMATION names THIEF_2.
				id = Add(
					new EventQueue(
						eTIME_CTRL.EXCLUSIVE_ANIMATION,
						Character.eTYPE.THIEF_2
					),
					events
				);
				{
					// UI hidden.
					Add(new EventQueue(
							eTYPE.FUNC,
							new FuncData(ShowUI, 0)
					),
					id);

					// THIEF_2's TRIGGER_1, with true.
					Add(new EventQueue(
						eTYPE.TRIGGER,
						new TriggerData(
							Character.eTYPE.THIEF_2,
							Character.eTRIGGER_ID.TRIGGER_1,
							true
						)
					),
					id);

					// UI back on.
					Add(new EventQueue(
						eTYPE.FUNC,
						new FuncData(ShowUI, 1)
					),
					id);

					// Stores 1 with eEVENT.NONE.
					Add(new EventQueue(
						eTYPE.SET_EVENT,
						new SetData(Character.eTYPE.IGNORE, 1, Data.eEVENT.NONE)
					),
					id); // シチュエーションを処理
				}
			}
			// When this event already reads 1, id stays -1.
			break;

		// Dropping the ring, no check.
		case Data.eEVENT.DROP_RING:
			// NONE time control with IGNORE.
			id = Add(new EventQueue(
				eTIME_CTRL.NONE,
				Character.eTYPE.IGNORE
			),
			events);
			{
				// The RING is placed with false and 1 before it is removed with 0.
				Add(new EventQueue(
					eTYPE.APPEAR_ITEM,
					new AppearItemData(
						Data.eITEM.RING, 
						Data.eITEM_SUB.NONE, 
						false, 1
					)
				),
				id);
				// Removes the RING with sub-item NONE and 0.
				Add(new EventQueue(
					eTYPE.REMOVE_ITEM,
					new RemoveItemData(
						Data.eITEM.RING,
						Data.eITEM_SUB.NONE,
						0
					)
				),
				id);

				// Stores 1 with eEVENT.NONE.
				Add(new EventQueue(
					eTYPE.SET_EVENT,
					new SetData(Character.eTYPE.IGNORE, 1, Data.eEVENT.NONE)
				),
				id);// シチュエーションを処理
			}
			// Leaves with id set on every request.
			break;

		// A plain two-second wait under ALL time control, with no check.
		case Data.eEVENT.WAIT:
			id = Add(new EventQueue(
				eTIME_CTRL.ALL,
				Character.eTYPE.IGNORE
			),
			events);
			{
				// The only step.
				Add(new EventQueue(
					eTYPE.DELAY,
					2f
				),
				id);
			}
			// Leaves with id set on every request.
			break;

		// Ending trigger for the kind grandmother, queued once.
		case Data.eEVENT.ENDING_TRIGGER_KIND_GRANDMOTHER:
			// Only while this event reads 0.
			if (o.d.Event(events) == 0)
			{
				// NONE time control with IGNORE.
				id = Add(new EventQueue(
					eTIME_CTRL.NONE,
					Character.eTYPE.IGNORE
				),
				events);
				{
					// The trigger belongs to WELL_OLD_MAN, TRIGGER_2, with false.
					Add(new EventQueue(
						eTYPE.TRIGGER,
						new TriggerData(
							Character.eTYPE.WELL_OLD_MAN,
							Character.eTRIGGER_ID.TRIGGER_2,
							false
						)
					),
					id);
					// Stores 1 with eEVENT.NONE.
					Add(new EventQueue(
						eTYPE.SET_EVENT,
						new SetData(Character.eTYPE.IGNORE, 1, Data.eEVENT.NONE)
					),
					id);// シチュエーションを処理
				}
			}
			// When this event already reads 1, id stays -1.
			break;

		// Kind grandmother ending scene.
		case Data.eEVENT.ENDING_KIND_GRANDMOTHER:
			// Only while this event reads 0.
			if (o.d.Event(events) == 0)
			{
				// NONE time control with IGNORE.
				id = Add(new EventQueue(
					eTIME_CTRL.NONE,
					Character.eTYPE.IGNORE
				),
				events);
				{
					// Two-second wait before KIND_GRANDMOTHER's TRIGGER_10.
					Add(new EventQueue(
						eTYPE.DELAY,
						2f
					),
					id);
					// No SET_EVENT is queued in this case, unlike the bar master pair below.
					Add(new EventQueue(
						eTYPE.TRIGGER,
						new TriggerData(
							Character.eTYPE.KIND_GRANDMOTHER,
							Character.eTRIGGER_ID.TRIGGER_10,
							true
						)
					),
					id);
				}
			}
			// When this event already reads 1, id stays -1.
			break;

		// First half of the bar master pair.
		case Data.eEVENT.ENDING_BAR_MASTER_1:
			// Always queued, with no check.
			id = Add(new EventQueue(
				eTIME_CTRL.NONE,
				Character.eTYPE.IGNORE
			),
			events);
			{
				// Stores 1 with eEVENT.NONE before the other half is checked.
				Add(new EventQueue(
					eTYPE.SET_EVENT,
					new SetData(Character.eTYPE.IGNORE, 1, Data.eEVENT.NONE)
				),
				id);//　シチュエーションを処理
				// ENDING_BAR_MASTER_2 is read now. The BAR_MASTER trigger is queued only when it
				// already reads 1, so it comes from whichever half is requested while the other
				// reads 1.
				if (o.d.Event(Data.eEVENT.ENDING_BAR_MASTER_2) == 1)
				{
					// Two-second wait.
					Add(new EventQueue(
						eTYPE.DELAY,
						2f
					),
					id);
					// BAR_MASTER's TRIGGER_10.
					Add(new EventQueue(
						eTYPE.TRIGGER,
						new TriggerData(
							Character.eTYPE.BAR_MASTER,
							Character.eTRIGGER_ID.TRIGGER_10,
							true
						)
					),
					id);
				}
			}
			// Leaves with id set on every request.
			break;

		// Second half, the mirror of the first.
		case Data.eEVENT.ENDING_BAR_MASTER_2:
			// Always queued, with no check.
			id = Add(new EventQueue(
				eTIME_CTRL.NONE,
				Character.eTYPE.IGNORE
			),
			events);
			{
				// Stores 1 with eEVENT.NONE.
				Add(new EventQueue(
					eTYPE.SET_EVENT,
					new SetData(Character.eTYPE.IGNORE, 1, Data.eEVENT.NONE)
				),
				id);//　シチュエーションを処理
				// Reads ENDING_BAR_MASTER_1 now, mirroring the check above.
				if (o.d.Event(Data.eEVENT.ENDING_BAR_MASTER_1) == 1)
				{
					// Two-second wait.
					Add(new EventQueue(
						eTYPE.DELAY,
						2f
					),
					id);
					// BAR_MASTER's TRIGGER_10, the same trigger the first half queues.
					Add(new EventQueue(
						eTYPE.TRIGGER,
						new TriggerData(
							Character.eTYPE.BAR_MASTER,
							Character.eTRIGGER_ID.TRIGGER_10,
							true
						)
					),
					id);
				}
			}
			// Leaves with id set on every request.
			break;

		// Chooses the ending from the stored keys.
		case Data.eEVENT.ENDING:
			//　プレイヤーの方向
			o.GetHero()._ad.double_tap = false;

			// Set immediately, as in BAD_END.
			o.map._ending = true;
			
			// Keys are checked in the order DOC, HOPE, RING, DIARY against >= 100, and the first
			// match wins. For example, DOC 50, HOPE 100 and RING 100 picks SadEnd4; all four below
			// 100 picks SadEnd1.
			if (o.d.Key(Data.eKEY.DOC)	>= 100)
			{
				// NormalEnd returns the id of the sequence it builds.
				id = NormalEnd(events);
			}
			else if (o.d.Key(Data.eKEY.HOPE) >= 100)
			{
				// HOPE reached 100 without DOC.
				id = SadEnd4(events);
			}
			else if (o.d.Key(Data.eKEY.RING) >= 100)
			{
				// RING reached 100.
				id = SadEnd3(events);
			}
			else if (o.d.Key(Data.eKEY.DIARY) >= 100)
			{
				// DIARY reached 100.
				id = SadEnd2(events);
			}
			else
			{
				// Fallback when no checked key reaches 100.
				id = SadEnd1(events);
			}
			// Each branch assigns id from its helper. The tail then adds INVOKE and calls Execute
			// unless the helper returned -1.
			break;

		// Events without a case build nothing, so the method returns false.
		default:
			// id stays -1 here.
			break;
		}

		// -1 means no sequence was built in the switch.
		if (id != -1)
		{
			// The caller is added as the last step of the sequence, after every step the case
			// queued.
			if (_invoker != null)
			{
				// INVOKE carries _invoker. WITCH_TREE also reads _invoker to choose its steps.
				Add(new EventQueue(
					eTYPE.INVOKE,
					_invoker
				),
				id); // こいつに呼び返される
			}
			// The result of Execute for this id is returned as the method's result.
			return Execute(id);
		}
		// Reached only when no case built a sequence; no INVOKE step is queued for the caller.
		return false;
	}
}
