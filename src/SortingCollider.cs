/*
 * Adjusts a character's sprite draw order while its trigger overlaps another character's trigger.
 * It places the sprite just above or just below the other one by vertical position, and otherwise
 * restores the sprite's own base order.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SortingCollider : Module {
	//====================
	// List
	//====================
	public Character character;

	void Start() {
		// Expects to sit on a child of a Character, and registers itself on that character.
		character = transform.parent.GetComponent<Character>();
		character.sorting_collider = this;
	}

	public void Init() {
		if ( gameObject.layer != UI.LAYER_COLLIDER ) {	// 明示的に
			gameObject.layer = UI.LAYER_COLLIDER;
		}
	}

	// onTriggerStayIn2D
	void OnTriggerStay2D(Collider2D other){
		if ( ! o.map._ending ) {
			var top_type = o.map.Target()._type;
			// Sorting is adjusted only when this character shares focus and area with the map's
			// current target.
			if ( o.d.Focus(top_type) == o.d.Focus(character._type) && o.d.Area(top_type) == o.d.Area(character._type) ) {
				SortingCollider col = other.GetComponent<SortingCollider>();  
				// Only the character with the higher type value in a pair changes its order, so
				// the two do not fight over it. The lower one keeps its base order.
				if ( (col != null) && ( (int)character._type > (int)col.character._type ) ) {
					// 貫通
					if ( o.d.Area(character._type) == o.d.Area(col.character._type) && o.d.Focus(character._type) == o.d.Focus(col.character._type) ) {
						// The character lower on screen is drawn one above the other character's
						// base order, and the higher one is drawn one below it.
						if ( character.transform.localPosition.y < col.character.transform.localPosition.y ) {
							character._sprite.sortingOrder = col.character.via_sortingOrder + 1;
						} else {
							character._sprite.sortingOrder = col.character.via_sortingOrder - 1;
						}
						return;
					}
				}
			}
		}
		//非貫通
		character._sprite.sortingOrder = character.via_sortingOrder;
	}

	void OnTriggerExit2D(Collider2D other) {
		character._sprite.sortingOrder = character.via_sortingOrder;
	}
}
