using UnityEngine;

/// <summary>
/// The registration box of a character (prefabs/box_register): its name and description. The
/// character is drawn above everything while it is open; a tap or the back key closes it.
/// </summary>
public class BoxRegister : MonoBehaviour {
	public static BoxRegister box_register;

	private const int SORTING_ORDER = 1000;

	// Set by UI right after SetCharacter; put back on the character when the box closes.
	public int m_SortingOrderBackup;

	private Character ch;
	private Module invoker;
	private int queue_index;

	public static void SetCharacter(Character _ch, Module _invoker, int _queue_index) {
		GameObject prefab = (GameObject)Resources.Load("prefabs/box_register");
		GameObject go = (GameObject)Instantiate(prefab, o.camera_ui.transform, false);

		box_register = go.GetComponent<BoxRegister>();
		box_register.ch = _ch;
		box_register.invoker = _invoker;
		box_register.queue_index = _queue_index;

		CustomText name = go.transform.FindChild("name").GetComponent<CustomText>();
		name.Init();
		name.ReadAll(o.ts.CharacterName(_ch._type), 0.3f, o.ts.CharacterNameSize(_ch._type));
		CustomText desc = go.transform.FindChild("desc").GetComponent<CustomText>();
		desc.Init();
		desc.ReadAll(o.ts.CharacterDesc(_ch._type), 0.3f, o.ts.CharacterDescSize(_ch._type));
	}

	// Raised only here, after UI has taken the backup of the order.
	void Start() {
		if (box_register == this) {
			ch._sprite.sortingOrder = SORTING_ORDER;
		}
	}

	public static bool Touched(GameObject obj) {
		return BackKey();
	}

	public static bool BackKey() {
		if (box_register == null) {
			return false;
		}
		BoxRegister box = box_register;
		box_register = null;
		box.ch._sprite.sortingOrder = box.m_SortingOrderBackup;
		Destroy(box.gameObject);
		box.invoker.FinishedEffectCharacterReg(box.ch, box.queue_index);
		return true;
	}
}
