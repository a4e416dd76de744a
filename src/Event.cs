/*
 * Holds the positions used by events as public Vector2 fields, which Unity serializes for
 * Inspector editing, plus static text, sprite and animation references shared by every Event
 * instance.
 */
using Beltelio;
using UnityEngine;
using UnityEngine.UI;

public partial class Event : Module
{
	public Vector2 PROLOGUE_POS;

	public Vector2 THIEF_CONFRONT;

	public Vector2 THIEF_CURSE_POS;

	public Vector2 GODDESS_POS;

	public Vector2 BELL_POS;

	public Vector2 BELL_LADDER_POS;

	public Vector2 GOLDSMITH_POS;

	public Vector2 DROP_AX_POS;

	public Vector2 SPEND_LIGHT_1;

	public Vector2 SPEND_LIGHT_2;

	public Vector2 SPEND_LIGHT_3;

	public Vector2 SPEND_LIGHT_4;

	public Vector2 ENDING_START_POS;

	public Vector2 ENDING_0_POS;

	public Vector2 ENDING_1_POS;

	public Vector2 ENDING_2_POS;

	public Vector2 ENDING_3_POS;

	public Vector2 ENDING_MEMORY_LAST;

	/// <summary>
	/// Unity does not serialize static fields, so these references must be assigned from code.
	/// </summary>
	public static CustomText endroll_text;

	public static CustomText subtitles;

	/// <summary>
	/// Private, so only code in Event can assign these.
	/// </summary>
	private static SpriteRenderer cover_front;

	private static SpriteRenderer cover_back;

	private static Animation last_light;

	private static Animation magic_area;

	private static Animation castle_morning;
}
