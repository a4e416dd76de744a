using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The start of the game and the registry that every script reads as statics. Its Awake builds the
/// scene and runs the Init calls; nothing else lives here.
/// </summary>
public class o : MonoBehaviour {
	public static Data d;
	public static UI ui;
	public static TextSet ts;
	public static SoundListener sound;
	public static Map map;
	public static Narration narration;
	public static Sky sky;
	public static DispManager dm;
	public static Manager manager;
	public static Purchaser purchaser;
	public static Pointer pointer;
	public static Event events;
	public static AnimationManager am;
	public static Cursor cursor;
	public static Fire fire;
	public static Item[] item_area;
	public static Item[] item_sub_area;
	public static Item[] item_rope_area;
	public static Camera camera_ui;
	public static Camera camera_bg;
	public static Layer[] layer;
	public static Character[] character;
	public static SpriteRenderer[] fog;
	public static Light[,] light;
	public static bool complete_load_video;

	public static Hero GetHero(){
		return character[(int)Character.eTYPE.HERO] as Hero;
	}

	public static Area IndoorArea(Character ch){
		return Area.Indoor(ch);
	}

	/// <summary>
	/// o keeps no game state of its own; a reset drops the held touch.
	/// </summary>
	public static void Clear(){
		manager.Init();
	}

	void Awake(){
		// The masks first: the cameras and every hit test use them.
		UI.InitMask();

		Camera main = New<Camera>("Main Camera");
		main.tag = "MainCamera";
		main.cullingMask = ~(UI.MASK_UI | (1 << UI.LAYER_IGNORE));
		// camera_bg draws the sky (Default layer).
		camera_bg = New<Camera>("camera_bg");
		camera_bg.cullingMask = 1;
		// camera_ui holds the HUD (ui_time, ui_box_icon, ui_first_forward, ui_info).
		camera_ui = Make("scene/camera_ui", null).GetComponent<Camera>();
		camera_ui.clearFlags = CameraClearFlags.Depth;
		camera_ui.cullingMask = UI.MASK_UI;

		ui = New<UI>("UI");
		manager = New<Manager>("manager");
		events = New<Event>("Event");
		sound = Make("scene/sound", null).GetComponent<SoundListener>();
		sky = Make("scene/sky", camera_bg.transform).GetComponent<Sky>();
		dm = New<DispManager>("DispManager");
		map = New<Map>("Map");
		narration = Make("scene/narration", camera_ui.transform).GetComponent<Narration>();
		pointer = Make("scene/pointer", null).GetComponent<Pointer>();
		purchaser = New<Purchaser>("Purchaser");
		New<TimeMng>("TimeMng");
		am = New<AnimationManager>("AnimationManager");
		fire = New<Fire>("Fire");

		GameObject world = Make("world", null);
		layer = new Layer[8];
		foreach (Layer l in world.GetComponentsInChildren<Layer>(true)) layer[l.layer] = l;
		character = new Character[36];
		foreach (Character c in world.GetComponentsInChildren<Character>(true)) character[(int)c._type] = c;
		cursor = character[(int)Character.eTYPE.CURSOR] as Cursor;
		item_area = new Item[Enum.GetValues(typeof(Data.eITEM)).Length];
		item_sub_area = new Item[Enum.GetValues(typeof(Data.eITEM_SUB)).Length];
		item_rope_area = new Item[Enum.GetValues(typeof(Data.eITEM_ROPE)).Length];
		foreach (Item it in world.GetComponentsInChildren<Item>(true)) {
			if (it.item_sub != Data.eITEM_SUB.NONE) item_sub_area[(int)it.item_sub] = it;
			else if (it.item_rope != Data.eITEM_ROPE.NONE) item_rope_area[(int)it.item_rope] = it;
			else item_area[(int)it.item] = it;
		}
		Transform[] all = world.GetComponentsInChildren<Transform>(true);
		List<SpriteRenderer> fogs = new List<SpriteRenderer>();
		for (Transform t; (t = Array.Find(all, x => x.name == "fog_" + fogs.Count)) != null; ) fogs.Add(t.GetComponent<SpriteRenderer>());
		fog = fogs.ToArray();
		light = new Light[Map.LIGHT_I, Map.LIGHT_J];
		foreach (Light l in world.GetComponentsInChildren<Light>(true)) {
			string[] ij = l.name.Split('_');
			light[int.Parse(ij[1]), int.Parse(ij[2])] = l;
		}

		d = new Data();
		d.LoadData(0);
		ts = new TextSet();

		// The same order as UI.ClearObj, with the Init calls in place of the Clear calls.
		am.Clear();
		events.Clear();
		fire.Clear();
		Clear();
		sky.Init();
		foreach (Item[] items in new Item[][] { item_area, item_sub_area, item_rope_area }) {
			foreach (Item it in items) if (it != null) it.Clear();
		}
		Area.InitAreaBuilding();
		// The target last; the sorting colliders get their layer (Character.Clear does it from then on).
		Character target = character[(int)d.Target()];
		foreach (Character c in character) if (c != null && c != target) c.Clear();
		target.Clear();
		foreach (SortingCollider s in world.GetComponentsInChildren<SortingCollider>(true)) s.Init();
		map.Clear();
		narration.Init();
		sound.Init();
		for (int i = 0; i < layer.Length; i++) layer[i].Init(i);
		// The ratio before the map sizes the camera; both need the map's target.
		dm.Init();
		map.SetMapConstitution(d.Target(), Character.eTYPE.CURSOR, true);
		// Last: the HUD, Info and the title (UI.Clear) read all of the above.
		ui.Init();
	}

	static T New<T>(string name) where T : Component {
		return new GameObject(name).AddComponent<T>();
	}

	static GameObject Make(string path, Transform parent) {
		return Instantiate((GameObject)Resources.Load("prefabs/" + path), parent, false);
	}
}
