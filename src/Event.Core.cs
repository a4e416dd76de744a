using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The queue core of Event: the step types, the queues built by OccurEvent and the runner that
/// plays them one step at a time, and the FuncData steps the queues name.
/// </summary>
public partial class Event : Module
{
	public enum eTYPE
	{
		FUNC,
		DELAY,
		SET_EVENT,
		SET_KEY,
		ITEM,
		REMOVE_ITEM,
		APPEAR_ITEM,
		ITEM_ANIMATION,
		TRIGGER,
		CHARACTER,
		NARRATION,
		NOTICE,
		ACHIEVEMENT,
		CAMERA_SIZE_FIX_ON,
		CAMERA_SIZE_FIX_OFF,
		CAMERA_EFFECT_START,
		CAMERA_EFFECT_END,
		POST,
		INVOKE,
	}

	public enum eTIME_CTRL
	{
		NONE,
		ALL,
		EXCLUSIVE_ANIMATION,
	}

	public delegate void Func(int a);

	public class QueueData { }

	public class SetData : QueueData
	{
		public Character.eTYPE type;
		public int value;
		public Data.eEVENT events;
		public SetData(Character.eTYPE _type, int _value, Data.eEVENT _events) { type = _type; value = _value; events = _events; }
	}

	public class TriggerData : QueueData
	{
		public Character.eTYPE type;
		public Character.eTRIGGER_ID id;
		public bool repeat;
		public TriggerData(Character.eTYPE _type, Character.eTRIGGER_ID _id, bool repeat = true) { type = _type; id = _id; this.repeat = repeat; }
	}

	public class FuncData : QueueData
	{
		public Func func;
		public int arg;
		public FuncData(Func _func, int _arg = 0) { func = _func; arg = _arg; }
	}

	public class RemoveItemData : QueueData
	{
		public Data.eITEM item;
		public Data.eITEM_SUB item_sub = Data.eITEM_SUB.NONE;
		public Data.eITEM_ROPE item_rope = Data.eITEM_ROPE.NONE;
		public bool has_count;
		public int count = -1;
		public RemoveItemData(Data.eITEM _item) { item = _item; }
		public RemoveItemData(Data.eITEM_ROPE _rope) { item = Data.eITEM.NONE; item_rope = _rope; }
		public RemoveItemData(Data.eITEM _item, Data.eITEM_SUB _sub) { item = _item; item_sub = _sub; }
		public RemoveItemData(Data.eITEM _item, Data.eITEM_SUB _sub, int _count) { item = _item; item_sub = _sub; count = _count; has_count = true; }
	}

	public class AppearItemData : QueueData
	{
		public Data.eITEM item;
		public Data.eITEM_SUB item_sub;
		public bool effect;
		public int state;
		public AppearItemData(Data.eITEM _item, Data.eITEM_SUB _sub, bool _effect = false, int _state = -1) { item = _item; item_sub = _sub; effect = _effect; state = _state; }
	}

	public class CameraEffectData : QueueData
	{
		public Vector2 pos;
		public float size = -1f;
		public float speed = -1f;
		public int focus = -1;
		public CameraEffectData(float _size = -1f, float _speed = -1f) { size = _size; speed = _speed; }
		public CameraEffectData(Vector2 _pos, float _speed, int _focus) { pos = _pos; speed = _speed; focus = _focus; }
	}

	public class NarrationData : QueueData
	{
		public int id;
		public NarrationData(int _id) { id = _id; }
	}

	public class ItemData : QueueData
	{
		public Data.eITEM item;
		public Data.eITEM_ROPE item_rope;
		public bool add;
		public int count;
		public bool effect;
		public ItemData(Data.eITEM _item, Data.eITEM_ROPE _rope, bool _add, int _count, bool _effect) { item = _item; item_rope = _rope; add = _add; count = _count; effect = _effect; }
	}

	public class KeyData : QueueData
	{
		public Data.eKEY key;
		public int value;
		public KeyData(Data.eKEY _key, int _value) { key = _key; value = _value; }
	}

	public class AchievementData : QueueData
	{
		public enum eTYPE
		{
			DATA,
			INFO,
			BOTH,
		}
		public Data.eACHIEVEMENT achievement;
		public eTYPE type;
		public AchievementData(Data.eACHIEVEMENT _achievement, eTYPE _type) { achievement = _achievement; type = _type; }
	}

	public class ItemAnimationData : QueueData
	{
		public enum eTYPE
		{
			WAIT_END,
		}
		public Data.eITEM item;
		public Data.eITEM_SUB item_sub;
		public int index;
		public bool wait;
		public ItemAnimationData(Data.eITEM _item, Data.eITEM_SUB _sub, int _index) { item = _item; item_sub = _sub; index = _index; }
		// WAIT_END: the default clip, waited for.
		public ItemAnimationData(Data.eITEM _item, Data.eITEM_SUB _sub, eTYPE _type) { item = _item; item_sub = _sub; index = -1; wait = true; }
	}

	public class NoticeData : QueueData
	{
		public Notice.eTYPE type;
		public NoticeData(Notice.eTYPE _type) { type = _type; }
	}

	/// <summary>
	/// One entry of a queue: a time control (pause with the characters still allowed to act) or a
	/// step with its data, DELAY seconds and receiver (the invoker for INVOKE).
	/// </summary>
	public class EventQueue
	{
		public bool time_ctrl;
		public eTIME_CTRL ctrl;
		public List<Character.eTYPE> arrow;
		public eTYPE type;
		public QueueData data;
		public float delay;
		public Module receiver;

		public EventQueue(eTIME_CTRL _ctrl, params Character.eTYPE[] _arrow) { time_ctrl = true; ctrl = _ctrl; arrow = new List<Character.eTYPE>(_arrow); }
		public EventQueue(eTYPE _type) { type = _type; }
		public EventQueue(eTYPE _type, float _delay) { type = _type; delay = _delay; }
		public EventQueue(eTYPE _type, Module _receiver) { type = _type; receiver = _receiver; }
		public EventQueue(eTYPE _type, QueueData _data, Module _receiver = null) { type = _type; data = _data; receiver = _receiver; }
	}

	// A queue built by one OccurEvent: the root entry first, then its steps in Add order.
	class Queue
	{
		public int id;
		public Data.eEVENT events;
		public List<EventQueue> list = new List<EventQueue>();
		public int index = -1;
		public bool running;
		public float timer = -1f;
		public int wait = -1;
		public eTIME_CTRL ctrl = eTIME_CTRL.NONE;
	}

	List<Queue> queues = new List<Queue>();
	// The queue whose step is being run; Clear spares it.
	Queue current;
	int last_id;
	int last_wait;

	public int Add(EventQueue q, Data.eEVENT events)
	{
		Queue queue = new Queue();
		queue.id = ++last_id;
		queue.events = events;
		queue.list.Add(q);
		queues.Add(queue);
		return queue.id;
	}

	public void Add(EventQueue q, int parent)
	{
		Queue queue = Find(parent);
		if (queue != null)
		{
			queue.list.Add(q);
		}
	}

	/// <summary>
	/// Starts the queue. A queue with waiting steps is refused (and dropped) while another one runs,
	/// since narration and notice each hold one caller.
	/// </summary>
	public bool Execute(int id)
	{
		Queue queue = Find(id);
		if (queue == null)
		{
			return false;
		}
		if (Waits(queue))
		{
			foreach (Queue q in queues)
			{
				if (q.running && Waits(q))
				{
					queues.Remove(queue);
					return false;
				}
			}
		}
		queue.running = true;
		return true;
	}

	/// <summary>
	/// Drops every queue but the one whose step is running (an ending calling Retry goes on), and
	/// the effects the steps left up.
	/// </summary>
	public void Clear()
	{
		queues.RemoveAll(r => r != current);
		End(0);
	}

	Queue Find(int id)
	{
		return queues.Find(r => r.id == id);
	}

	static bool Waits(Queue queue)
	{
		foreach (EventQueue q in queue.list)
		{
			if (!q.time_ctrl && IsWaiting(q))
			{
				return true;
			}
		}
		return false;
	}

	static bool IsWaiting(EventQueue q)
	{
		switch (q.type)
		{
		case eTYPE.DELAY:
		case eTYPE.NARRATION:
		case eTYPE.NOTICE:
		case eTYPE.CHARACTER:
			return true;
		case eTYPE.TRIGGER:
			return ((TriggerData)q.data).repeat;
		case eTYPE.ITEM:
			return ((ItemData)q.data).effect;
		case eTYPE.CAMERA_EFFECT_START:
		case eTYPE.CAMERA_EFFECT_END:
			return q.receiver != null;
		case eTYPE.ITEM_ANIMATION:
			return q.receiver != null || ((ItemAnimationData)q.data).wait;
		}
		return false;
	}

	void Update()
	{
		foreach (Queue queue in queues.ToArray())
		{
			if (queue.running && queues.Contains(queue))
			{
				Run(queue);
			}
		}
		// Dawn (28:00, where the sky's night ends) closes the run: the ending the keys choose.
		if (o.d.Mode() == Data.eMODE.GAME && o.d.pause == 0 && !o.map._ending && queues.Count == 0 && o.d.Time().hour >= 28)
		{
			OccurEvent(Data.eEVENT.ENDING);
		}
		UpdateShow();
	}

	void Run(Queue queue)
	{
		if (queue.timer >= 0f)
		{
			queue.timer -= Time.deltaTime * o.d.time_speed;
			if (queue.timer > 0f)
			{
				return;
			}
			queue.timer = -1f;
		}
		while (queue.wait < 0 && queue.timer < 0f)
		{
			queue.index++;
			if (queue.index >= queue.list.Count)
			{
				Release(queue);
				queues.Remove(queue);
				return;
			}
			current = queue;
			Step(queue, queue.list[queue.index]);
			current = null;
		}
	}

	void Release(Queue queue)
	{
		if (queue.ctrl == eTIME_CTRL.ALL)
		{
			UI.ResumeAll();
		}
		else if (queue.ctrl == eTIME_CTRL.EXCLUSIVE_ANIMATION)
		{
			UI.ResumeExclusiveAnimation();
		}
		queue.ctrl = eTIME_CTRL.NONE;
	}

	// The world object of a sub item, else of the item (null where the world has none).
	static Item ItemOf(Data.eITEM item, Data.eITEM_SUB sub)
	{
		return sub != Data.eITEM_SUB.NONE ? o.item_sub_area[(int)sub] : o.item_area[(int)item];
	}

	int Wait(Queue queue)
	{
		queue.wait = ++last_wait;
		return queue.wait;
	}

	// A step that may wait: called back here under a new wait when it waits, else no callback.
	Module To(EventQueue q)
	{
		return IsWaiting(q) ? this : null;
	}

	int WaitIf(Queue queue, EventQueue q)
	{
		return IsWaiting(q) ? Wait(queue) : -1;
	}

	void Step(Queue queue, EventQueue q)
	{
		if (q.time_ctrl)
		{
			// A time control in the middle of a queue replaces the one in force.
			Release(queue);
			if (q.ctrl == eTIME_CTRL.ALL)
			{
				UI.PauseAll(q.arrow);
			}
			else if (q.ctrl == eTIME_CTRL.EXCLUSIVE_ANIMATION)
			{
				UI.PauseExclusiveAnimation(q.arrow);
			}
			queue.ctrl = q.ctrl;
			return;
		}

		switch (q.type)
		{
		case eTYPE.FUNC:
			{
				FuncData d = (FuncData)q.data;
				d.func(d.arg);
			}
			break;
		case eTYPE.DELAY:
			queue.timer = q.delay;
			break;
		case eTYPE.POST:
			// Lets one frame pass.
			queue.timer = 0f;
			break;
		case eTYPE.SET_EVENT:
			{
				SetData d = (SetData)q.data;
				o.d.SetEvent(d.value, d.events == Data.eEVENT.NONE ? queue.events : d.events, true);
				if (d.type != Character.eTYPE.IGNORE)
				{
					// The character takes up what Data now holds for it.
					o.character[(int)d.type].Clear();
				}
			}
			break;
		case eTYPE.SET_KEY:
			{
				KeyData d = (KeyData)q.data;
				o.d.SetKey(o.d.Key(d.key) + d.value, d.key);
				o.ui.SetInfo(d.key);
			}
			break;
		case eTYPE.ACHIEVEMENT:
			{
				AchievementData d = (AchievementData)q.data;
				if (d.type != AchievementData.eTYPE.INFO)
				{
					o.d.SetAchievement(1, d.achievement);
				}
				if (d.type != AchievementData.eTYPE.DATA)
				{
					Note(o.ts.AchievementName(d.achievement), o.ts.AchievementNameSize(d.achievement));
				}
			}
			break;
		case eTYPE.ITEM:
			{
				ItemData d = (ItemData)q.data;
				if (d.item_rope != Data.eITEM_ROPE.NONE)
				{
					o.d.SetRope(1, d.item_rope);
				}
				o.d.SetItem(d.add ? o.d.Item(d.item) + d.count : d.count, d.item);
				if (d.effect)
				{
					// The item's name is shown; the step goes on when it goes.
					Note(o.ts.ItemName(d.item), o.ts.ItemNameSize(d.item), Wait(queue));
				}
			}
			break;
		case eTYPE.REMOVE_ITEM:
			{
				RemoveItemData d = (RemoveItemData)q.data;
				Item item = d.item_rope != Data.eITEM_ROPE.NONE ? o.item_rope_area[(int)d.item_rope] : ItemOf(d.item, d.item_sub);
				if (d.item_sub == Data.eITEM_SUB.NONE && d.has_count)
				{
					// A count for an inventory item is the count held from now on.
					o.d.SetItem(Mathf.Max(d.count, 0), d.item);
				}
				else if (item != null)
				{
					item.Remove();
				}
			}
			break;
		case eTYPE.APPEAR_ITEM:
			{
				AppearItemData d = (AppearItemData)q.data;
				Item item = ItemOf(d.item, d.item_sub);
				if (item != null)
				{
					item.Appear(d.effect, d.state);
				}
			}
			break;
		case eTYPE.ITEM_ANIMATION:
			{
				ItemAnimationData d = (ItemAnimationData)q.data;
				Item item = ItemOf(d.item, d.item_sub);
				if (item != null)
				{
					item.PlayAnimation(d.index, To(q), WaitIf(queue, q));
				}
			}
			break;
		case eTYPE.TRIGGER:
			{
				TriggerData d = (TriggerData)q.data;
				o.character[(int)d.type].StartTrigger(d.id, To(q), WaitIf(queue, q), d.repeat);
			}
			break;
		case eTYPE.CHARACTER:
			{
				SetData d = (SetData)q.data;
				o.ui.SetCharacter(o.character[(int)d.type], Wait(queue));
			}
			break;
		case eTYPE.NARRATION:
			o.narration.SetNarration(((NarrationData)q.data).id, 0f, this, queue.events, Wait(queue));
			break;
		case eTYPE.NOTICE:
			Notice.SetNotice(((NoticeData)q.data).type, this, Wait(queue));
			break;
		case eTYPE.CAMERA_SIZE_FIX_ON:
			{
				CameraEffectData d = (CameraEffectData)q.data;
				o.map.CameraSizeFix(d.size, d.speed);
			}
			break;
		case eTYPE.CAMERA_SIZE_FIX_OFF:
			{
				CameraEffectData d = (CameraEffectData)q.data;
				o.map.CameraSizeFix(-1f, d.speed);
			}
			break;
		case eTYPE.CAMERA_EFFECT_START:
			{
				CameraEffectData d = (CameraEffectData)q.data;
				o.map.StartCameraEffect(d.pos, d.speed, d.focus, To(q), WaitIf(queue, q));
			}
			break;
		case eTYPE.CAMERA_EFFECT_END:
			{
				CameraEffectData d = (CameraEffectData)q.data;
				o.map.EndCameraEffect(d.speed, To(q), WaitIf(queue, q));
			}
			break;
		case eTYPE.INVOKE:
			q.receiver.FinishedEvent(queue.events, queue.id);
			break;
		}
	}

	// The step waiting for this callback goes on (-1, no wait, changes nothing).
	void Finished(int queue_index)
	{
		foreach (Queue queue in queues)
		{
			if (queue.wait == queue_index)
			{
				queue.wait = -1;
			}
		}
	}

	public override void FinishedNarration(Data.eEVENT events, int queue_index) { Finished(queue_index); }
	public override void FinishedNotice(Notice.eTYPE type, int queue_index) { Finished(queue_index); }
	public override void FinishedTriggerRoute(int queue_index) { Finished(queue_index); }
	public override void FinishedCameraEffect(int queue_index) { Finished(queue_index); }
	public override void FinishedAnimation(int queue_index) { Finished(queue_index); }
	public override void FinishedEffectCharacterReg(Character ch, int queue_index) { Finished(queue_index); }

	//---------------------------
	//	Shows: covers, texts, effects
	//---------------------------

	// Alpha each cover moves to, and its change per second (0: at once). [0] back, [1] front.
	static float[] cover_to = new float[2];
	static float[] cover_speed = new float[2];
	// Effect objects by name (noise, island light, white displays, ...), dropped at End.
	Dictionary<string, GameObject> effects = new Dictionary<string, GameObject>();
	// Notes shown one after another: achievements, and the items gained with effect.
	class NoteData
	{
		public string text;
		public float size;
		public int queue_index;
	}
	List<NoteData> notes = new List<NoteData>();
	NoteData note_data;
	CustomText note;
	float note_time;
	Dictionary<Character, Color> colors = new Dictionary<Character, Color>();

	static GameObject Create(string name, Transform parent = null)
	{
		GameObject prefab = (GameObject)Resources.Load("prefabs/event/" + name);
		return (GameObject)Instantiate(prefab, parent != null ? parent : o.camera_ui.transform, false);
	}

	void SetCover(int i, Color c, float from, float to, float seconds)
	{
		SpriteRenderer sr = i == 0 ? cover_back : cover_front;
		if (sr == null)
		{
			if (to <= 0f)
			{
				return;
			}
			sr = Create("cover").GetComponent<SpriteRenderer>();
			sr.sortingOrder += i;
			if (i == 0) cover_back = sr; else cover_front = sr;
			from = Mathf.Max(from, 0f);
		}
		else if (from < 0f)
		{
			// -1: from the alpha it has now.
			from = sr.color.a;
		}
		sr.color = Utils.Alpha(c, seconds > 0f ? from : to);
		cover_to[i] = to;
		cover_speed[i] = seconds > 0f ? 1f / seconds : 0f;
	}

	void UpdateShow()
	{
		for (int i = 0 ; i < 2 ; i++)
		{
			SpriteRenderer sr = i == 0 ? cover_back : cover_front;
			if (sr == null)
			{
				continue;
			}
			float a = sr.color.a;
			float step = cover_speed[i] * Time.deltaTime;
			a = a < cover_to[i] ? Mathf.Min(a + step, cover_to[i]) : Mathf.Max(a - step, cover_to[i]);
			sr.color = Utils.Alpha(sr.color, a);
			if (a <= 0f && cover_to[i] <= 0f)
			{
				Destroy(sr.gameObject);
				if (i == 0) cover_back = null; else cover_front = null;
			}
		}

		if (note != null)
		{
			note_time -= Time.deltaTime;
			if (note_time <= 0f)
			{
				Destroy(note.gameObject);
				note = null;
				Finished(note_data.queue_index);
			}
		}
		else if (notes.Count > 0)
		{
			note_data = notes[0];
			notes.RemoveAt(0);
			note = Create("note").GetComponent<CustomText>();
			note.Init();
			note.ReadAll(note_data.text, 0.3f, note_data.size);
			note_time = 2f;
			o.sound.SystemOneShot(SoundListener.eSYSTEM_SE.INFO);
		}
	}

	void Note(string text, float size, int queue_index = -1)
	{
		notes.Add(new NoteData { text = text, size = size, queue_index = queue_index });
	}

	GameObject Effect(string name, bool on, Transform parent = null)
	{
		GameObject go;
		effects.TryGetValue(name, out go);
		if (on && go == null)
		{
			go = Create("effect", parent);
			go.name = name;
			go.layer = parent != null ? parent.gameObject.layer : UI.LAYER_UI;
			effects[name] = go;
		}
		else if (!on && go != null)
		{
			Destroy(go);
			effects.Remove(name);
		}
		return go;
	}

	static Transform Ch(int type)
	{
		return o.character[type].transform;
	}

	static Animation Anim(Animation anim, string name)
	{
		if (anim == null)
		{
			anim = Create(name, o.character[(int)Character.eTYPE.WITCH].transform.parent).GetComponent<Animation>();
		}
		return anim;
	}

	static void SetVisible(Character ch, bool show)
	{
		if (ch != null && ch._sprite != null && ch._type != Character.eTYPE.CURSOR)
		{
			ch._sprite.enabled = show;
		}
	}

	//---------------------------
	//	FuncData steps
	//---------------------------

	void ShowUI(int a)
	{
		if (a == 1) o.ui.AppearUI(); else o.ui.DisappearUI();
	}

	// 0: the event bands come in, 1: they go.
	void SetUIBand(int a)
	{
		if (a == 0) o.ui.AppearBand(); else o.ui.DisappearBand();
	}

	void StartBGM(int a)
	{
		o.sound.ChangeBGM((SoundListener.eBGM)a, 0f, true);
	}

	void StartQuickBGM(int a)
	{
		o.sound.ChangeQuickBGM((SoundListener.eBGM)a);
	}

	void StopBGM(int a)
	{
		o.sound.StopBGM();
	}

	void FadeoutBGM(int a)
	{
		o.sound.StopFadeoutBGM();
	}

	void RingBell(int a)
	{
		o.sound.EffectOneShot(SoundListener.eEFFECT.BELL);
	}

	void StartHeartBeat(int a)
	{
		o.sound.PlaySystem(SoundListener.eSYSTEM_SE.HEART_BEAT);
	}

	void SwordSound(int a)
	{
		o.sound.EffectOneShot(SoundListener.eEFFECT.DESTROY);
	}

	// The sounds around (the heartbeat and other system sounds) stop.
	void StopAudio(int a)
	{
		o.sound.StopSystem();
	}

	void StopFireAll(int a)
	{
		o.fire.StopAll();
	}

	void ResumeFireAll(int a)
	{
		o.fire.ResumeAll();
	}

	void StopFireAudio(int a)
	{
		o.fire.StopAudio(a);
	}

	void ResumeFireAudio(int a)
	{
		o.fire.ResumeAudio(a);
	}

	void StartFireAudio(int a)
	{
		o.fire.ResumeAudio(a);
	}

	void ResumeSteam(int a)
	{
		for (int i = 0 ; i < o.layer.Length ; i++)
		{
			for (int j = 0 ; j < o.layer[i].house.Length ; j++)
			{
				if (o.layer[i].house[j] != null)
				{
					o.layer[i].house[j].PlaySteam();
				}
			}
		}
	}

	void AddTimeArrow(int a)
	{
		TimeMng.AddArrowList((Character.eTYPE)a);
	}

	void RemoveTimeArrow(int a)
	{
		TimeMng.RemoveArrowList((Character.eTYPE)a);
	}

	// The target tutorial runs once: with its help seen, the box would wait for tips that never come.
	void StartTargetDesc(int a)
	{
		if (o.d.Help(Data.eHELP.TARGET) == 0) o.ui.ShowBox(true);
	}

	// Registers the characters 1 (HERO) to a.
	void CharacterReg(int a)
	{
		for (int i = 1 ; i <= a ; i++)
		{
			o.d.SetCharacterReg(1, (Character.eTYPE)i);
		}
	}

	void RemoveDataItem(int a)
	{
		o.d.SetItem(0, (Data.eITEM)a);
	}

	void ShowCharacter(int a)
	{
		SetVisible(o.character[a], true);
	}

	void ShowCharacterWithSpeech(int a)
	{
		SetVisible(o.character[a], true);
		o.character[a].Speech().gameObject.SetActive(true);
	}

	// -1: every character not let act by the time control is hidden; else that character.
	void SetHideCharacter(int a)
	{
		foreach (Character ch in o.character)
		{
			if (ch != null && (a < 0 ? !TimeMng.IsArrow(ch._type) : (int)ch._type == a))
			{
				SetVisible(ch, false);
			}
		}
	}

	void SetHideAllCharacter(int a)
	{
		foreach (Character ch in o.character)
		{
			SetVisible(ch, false);
		}
	}

	// SetBitmap(type, dir): 1 faces left, 2 right.
	void SetCharacterDir(int a)
	{
		o.character[a / 1000]._sprite.flipX = a % 1000 == 1;
	}

	void SpeechClear(int a)
	{
		o.character[a].HideSpeech();
	}

	void HideAllSpeech(int a)
	{
		for (int i = 0 ; i < o.character.Length ; i++)
		{
			if (o.character[i] != null) SpeechClear(i);
		}
	}

	// SetBitmap(type, color): 0 white, else black.
	void SetSpeechColor(int a)
	{
		o.character[a / 1000].Speech().color = a % 1000 == 0 ? Color.white : Color.black;
	}

	// SetBitmap(type, value): a white display on that character, value 0 takes it off.
	void SetWhiteDisplay(int a)
	{
		Effect("white_display_" + a / 1000, a % 1000 != 0, Ch(a / 1000));
	}

	void SepiaOff(int a)
	{
		Effect("sepia", false);
	}

	void SetCameraNoise(int a)
	{
		Effect("noise", true);
	}

	void SetYOffsetLower(int a)
	{
		o.map.SetYOffsetLower(a == 0);
	}

	// The map is laid out again for the target where the event left it.
	void SetArea(int a)
	{
		o.map.SetMapConstitution(o.d.Target(), Character.eTYPE.CURSOR, false);
	}

	// The light goes round the island: the hero gives way to the island's light.
	void SetIslandAll(int a)
	{
		SetVisible(o.GetHero(), false);
		Effect("island", true);
	}

	void SpendLight(int a)
	{
		Effect("spend_light_" + a, true, Effect("island", true).transform);
	}

	void SetIslandHero(int a)
	{
		Effect("island", false);
		for (int i = 0 ; i < 4 ; i++)
		{
			effects.Remove("spend_light_" + i);
		}
	}

	void SetMaterialOverlay(int a)
	{
		foreach (Character ch in o.character)
		{
			if (ch != null && ch._sprite != null && !colors.ContainsKey(ch))
			{
				colors[ch] = ch._sprite.color;
				ch._sprite.color = new Color(1f, 0.2f, 0.2f, 1f);
			}
		}
	}

	void SetMaterialUndo(int a)
	{
		foreach (KeyValuePair<Character, Color> c in colors)
		{
			c.Key._sprite.color = c.Value;
		}
		colors.Clear();
	}

	void ColorWhiteObj(int a)
	{
		foreach (Character ch in o.character)
		{
			if (ch != null && ch._sprite != null)
			{
				ch._sprite.color = Color.white;
			}
		}
	}

	void CreateSubtitles(int a)
	{
		DestroySubtitles(0);
		subtitles = Create("subtitles").GetComponent<CustomText>();
		subtitles.Init();
		subtitles.ReadAll(o.ts.SubtitlesText(a), 1f, o.ts.SubtitlesTextSize(a));
	}

	void ClearSubtitles(int a)
	{
		if (subtitles != null) subtitles.Clear(a);
	}

	void DestroySubtitles(int a)
	{
		if (subtitles != null) Destroy(subtitles.gameObject);
		subtitles = null;
	}

	// Credits page a; the hundreds (103) only mark a variant, the page is a % 100.
	void Endroll(int a)
	{
		if (endroll_text == null)
		{
			endroll_text = Create("endroll").GetComponent<CustomText>();
		}
		endroll_text.Init();
		endroll_text.ReadAll(o.ts.EndrollText(a % 100), 1f, o.ts.EndrollTextSize(a % 100));
	}

	void EndrollClear(int a)
	{
		if (endroll_text != null) Destroy(endroll_text.gameObject);
		endroll_text = null;
	}

	void SetDispCoverBlack(int a)
	{
		SetCover(1, Color.black, 1f, 1f, 0f);
	}

	void SetDispCoverBlackFadein(int a)
	{
		SetCover(1, Color.black, -1f, 1f, 2f);
	}

	void SetDispCoverFrontFadeout(int a)
	{
		SetCover(1, Color.black, -1f, 0f, 2f);
	}

	void SetDispCoverWhite(int a)
	{
		SetCover(0, Color.white, 1f, 1f, 0f);
	}

	void SetDispCoverWhiteFadeout(int a)
	{
		SetCover(0, Color.white, -1f, 0f, 2f);
	}

	// Both covers go over a seconds.
	void SetDispCoverClear(int a)
	{
		SetCover(0, Color.white, -1f, 0f, a);
		SetCover(1, Color.black, -1f, 0f, a);
	}

	// 0 to 5: the stages of the spell circle.
	void SetMagicArea(int a)
	{
		magic_area = Anim(magic_area, "magic_area");
		magic_area.Play("magic_area_" + a);
	}

	void SetCastleDissappearFire(int a)
	{
		o.fire.StopAll();
	}

	void CastleSadEnd(int a)
	{
		castle_morning = Anim(castle_morning, "castle");
		castle_morning.Play("castle_sad_end");
	}

	void CastleMorning(int a)
	{
		castle_morning = Anim(castle_morning, "castle");
		castle_morning.Play("castle_morning");
	}

	void SetLastLight(int a)
	{
		last_light = Anim(last_light, "last_light");
		last_light.Play("last_light");
	}

	void DestroyLastLight(int a)
	{
		if (last_light != null) Destroy(last_light.gameObject);
		last_light = null;
	}

	void CreateLastAgreement(int a)
	{
		Effect("last_agreement", true, Ch((int)Character.eTYPE.HERO));
	}

	void DestroyLastAgreement(int a)
	{
		Effect("last_agreement", false);
	}

	void SlashEmeraldSword(int a)
	{
		Effect("slash", true, Ch((int)Character.eTYPE.HERO));
		o.sound.EffectOneShot(SoundListener.eEFFECT.DESTROY);
	}

	void SetAsmodeusBurn(int a)
	{
		Effect("asmodeus_burn", true, Ch((int)Character.eTYPE.DRUNKER));
	}

	void UnsetAsmodeusBurn(int a)
	{
		Effect("asmodeus_burn", true).SetActive(false);
	}

	void RemoveAsmodeusBurn(int a)
	{
		Effect("asmodeus_burn", false);
	}

	// The show of ending a (1 bad ... 7 true) is over: its texts and effects go, the cover stays.
	void End(int a)
	{
		EndrollClear(0);
		DestroySubtitles(0);
		foreach (GameObject go in effects.Values)
		{
			Destroy(go);
		}
		effects.Clear();
		Animation[] anims = { magic_area, castle_morning, last_light };
		foreach (Animation anim in anims)
		{
			if (anim != null) Destroy(anim.gameObject);
		}
		magic_area = castle_morning = last_light = null;
	}

	// The ending's event is kept in the data that survives the retry.
	void SaveEndingEvent(int a)
	{
		o.d.SetEvent(1, (Data.eEVENT)a, true);
		o.d.SaveInheritData();
	}

	// Back to the start; the cover of the ending lifts over the new start.
	void Retry(int a)
	{
		o.ui.Retry();
		SetDispCoverClear(3);
	}
}
