/*
 * Runs the in-game box menu, a component whose Update drives a SHOW, RUN, HIDE cycle around the
 * "box_show" animation and builds six category panels (characters, items, keys, achievements,
 * settings, save data) once the opening clip has stopped. While RUN, BoxManager.Update pumps the
 * tab selector and every category; each category has its own SHOW, RUN, HIDE states, and hiding
 * one calls FinishedHide, which clears and shows the tab now selected. Touches and the back key
 * enter through BoxManager.Touched and BackKey and reach the selector, the help pointer, the tips,
 * the current category and the purchase prompt, in that order. The grid panels share one pattern:
 * tapping a cell opens a Description popup, and a ContentsMoveInfo request slides cells aside one
 * MoveTowards step per frame. Store and video callbacks re-enter through DecideNoAds,
 * DecideDonation, FailurePurchase, LoadVideo and videoAdPlayed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;
public class BoxManager : Module {
	/// <summary>
	/// Order matters. Values index the category array and the selector's parts, lowercased names
	/// are the child object names under "category/" and under the selector, and MAX sizes both
	/// arrays. Code also uses fixed indexes 2 for KEY and 4 for SETTING, so inserting a value
	/// breaks those casts.
	/// </summary>
	public enum eCATEGORY
	{
		CHARACTER,
		ITEM,
		KEY,
		ACHIEVEMENT,
		SETTING,
		DATA,
		MAX
	}
	/// <summary>
	/// Box-level states: SHOW waits for the opening clip and then builds the categories, RUN pumps
	/// them, HIDE waits for the reversed clip and then calls o.ui.EndBox before falling back to
	/// NONE.
	/// </summary>
	public enum eSTATE
	{
		NONE,
		SHOW,
		RUN,
		HIDE
	}
	/// <summary>
	/// START is set by Show(true) and makes the character panel's next Running open the MOUSE
	/// description by itself and then move to TIPS. EndTips returns it to NONE. While it is not
	/// NONE, BoxManager.Touched ignores tab changes and touches meant for the current category.
	/// </summary>
	public enum eTARGET_DESC
	{
		NONE,
		START,
		TIPS
	}
	/// <summary>
	/// One slide request shared between a grid category's ShowDesc, HideDesc and MoveContens. line
	/// is the 1-based row whose description is open. SET slides rows aside for that row. UNSET and
	/// RESET both slide every cell back to default_y; when that ends, RESET turns into SET so the
	/// rows then open for the new row, while UNSET ends at NONE.
	/// </summary>
	public class ContentsMoveInfo
	{
		public int line;
		public ContentsMoveInfo.eSTATE state;
		public ContentsMoveInfo()
		{
			// -1 means no row; NONE means MoveContens does nothing.
			this.line = -1;
			this.state = ContentsMoveInfo.eSTATE.NONE;
		}
		public enum eSTATE
		{
			NONE,
			SET,
			UNSET,
			RESET
		}
	}
	/// <summary>
	/// One grid cell: the frame sprite "parts_N" under a container, with a "contents" child that
	/// holds the picture. Every slide is relative to default_y, the authored local height, so Clear
	/// can put the layout back exactly.
	/// </summary>
	public class Contents
	{
		public SpriteRenderer frame_sprite;
		public SpriteRenderer sprite;
		public GameObject obj;
		/// <summary>
		/// Collider on the frame object; touches are matched against the frame's GameObject, and
		/// SetMaterial switches this collider to make the cell tappable or not.
		/// </summary>
		public BoxCollider2D collier;
		public float default_y;
		/// <summary>
		/// 1-based row number, filled in by the owning category's Init from the authored heights.
		/// </summary>
		public int line;
		/// <summary>
		/// When set, this object is moved along with the cell in Move and Clear; the character
		/// panel attaches its target highlight here.
		/// </summary>
		public GameObject target_frame;
		/// <summary>
		/// index is 0-based and maps to the child "parts_" + (index + 1), so index 0 finds
		/// "parts_1". A missing child makes FindChild return null and the chained GetComponent call
		/// throws.
		/// </summary>
		public virtual void Init(GameObject container, int index)
		{
			frame_sprite = container.transform.FindChild("parts_" + (index + 1)).GetComponent<SpriteRenderer>();
			obj = frame_sprite.transform.FindChild("contents").gameObject;
			sprite = obj.GetComponent<SpriteRenderer>();
			collier = frame_sprite.transform.GetComponent<BoxCollider2D>();
			default_y = frame_sprite.transform.localPosition.y;
		}
		/// <summary>
		/// Only fetches and hides the frame; sprite, collider and default_y stay unset, so an
		/// ignored cell must not be given to SetMaterial.
		/// </summary>
		public void Ignore(GameObject container, int index)
		{
			this.frame_sprite = container.transform.FindChild("parts_" + (index + 1)).GetComponent<SpriteRenderer>();
			this.frame_sprite.gameObject.SetActive(false);
		}
		/// <summary>
		/// sharedMaterial is assigned only when it differs. The bool turns the collider on or off,
		/// which decides whether taps on this cell reach Touched.
		/// </summary>
		public void SetMaterial(Material material, bool enabeld)
		{
			if (this.frame_sprite.sharedMaterial != material)
			{
				this.frame_sprite.sharedMaterial = material;
			}
			this.collier.enabled = enabeld;
		}
		/// <summary>
		/// Only rows strictly below to_line move, toward default_y + offset; to_line -1 moves every
		/// row and is used with offset 0 to return all cells home. Rows that are skipped report
		/// true so they never hold back the caller's finished flag. Example: to_line 2 moves rows 3
		/// and up.
		/// </summary>
		public bool MoveDown(int to_line, float offset)
		{
			if (this.line > to_line || to_line == -1)
			{
				return this.Move(offset);
			}
			return true;
		}
		/// <summary>
		/// Rows at or above to_line move toward default_y - offset, the opposite sign from
		/// MoveDown, so the same offset value shifts them the other way. With to_line -1 every row
		/// moves; with offset 0 that means going home.
		/// </summary>
		public bool MoveUp(int to_line, float offset)
		{
			if (this.line <= to_line || to_line == -1)
			{
				return this.Move(-offset);
			}
			return true;
		}
		/// <summary>
		/// Moves at most 0.5 units per call toward the target and returns whether it has arrived,
		/// so callers repeat it every frame until every cell returns true. Example: 2.0 units away
		/// takes four calls.
		/// </summary>
		private bool Move(float offset)
		{
			// x stays as it is; only the height is derived from default_y, so repeated calls with
			// the same offset aim at the same point.
			Vector2 to_pos = new Vector2(this.frame_sprite.transform.localPosition.x, this.default_y + offset);
			this.frame_sprite.transform.localPosition = Vector2.MoveTowards(this.frame_sprite.transform.localPosition, to_pos, 0.5f);
			if (this.target_frame != null)
			{
				this.target_frame.transform.localPosition = Vector2.MoveTowards(this.target_frame.transform.localPosition, to_pos, 0.5f);
			}
			// Arrival is judged by Utils.Approximately on the frame position; the attached
			// target_frame is not checked.
			return Utils.Approximately(this.frame_sprite.transform.localPosition, to_pos);
		}
		/// <summary>
		/// Snaps straight back to default_y with no animation; an attached target_frame takes the
		/// same local position.
		/// </summary>
		public void Clear()
		{
			this.frame_sprite.transform.localPosition = new Vector2(this.frame_sprite.transform.localPosition.x, this.default_y);
			if (this.target_frame != null)
			{
				this.target_frame.transform.localPosition = this.frame_sprite.transform.localPosition;
			}
		}
	}
	/// <summary>
	/// Character cell with an Animator. It plays a stay clip at rest and, while selected, switches
	/// at random between stay and walk clips picked from animation_list for its type.
	/// </summary>
	public class ContentsCharacter : BoxManager.Contents
	{
		public Character.eSTATE state = Character.eSTATE.STAY;
		public Character.eTYPE type;
		public Animator animator;
		private float elapsed_time;
		public override void Init(GameObject container, int index)
		{
			base.Init(container, index);
			this.animator = this.obj.GetComponent<Animator>();
			// The base Init points sprite at the "contents" object; for characters it is replaced
			// by the child "sprite", so later tints by the category go to that child.
			this.sprite = this.obj.transform.FindChild("sprite").GetComponent<SpriteRenderer>();
		}
		/// <summary>
		/// BUTTERFLY and WITCH get fixed picture offsets; other types keep the authored position.
		/// The animator controller and first stay clip come from the type's AnimationList, so stay
		/// must hold at least one clip. Types with any walk clip start in WALK.
		/// </summary>
		public void SetType(Character.eTYPE _type)
		{
			this.type = _type;
			if (this.type == Character.eTYPE.BUTTERFLY)
			{
				this.obj.transform.localPosition = new Vector2(0f, 0f);
			}
			else if (this.type == Character.eTYPE.WITCH)
			{
				this.obj.transform.localPosition = new Vector2(0.037f, -0.339f);
			}
			// animation_list is indexed by the enum value and has 36 slots, so every type placed
			// in the grid needs a value below 36.
			BoxManager.AnimationList animationList = o.ui._box.animation_list[(int)this.type];
			this.animator.runtimeAnimatorController = animationList.controller;
			Utils.Play(this.animator, o.ui._box.animation_list[(int)this.type].stay[0].name, 1f);
			if (animationList.walk.Count > 0)
			{
				this.state = Character.eSTATE.WALK;
			}
		}
		/// <summary>
		/// Stops the current clip before asking GetAnimation, which may also flip state between
		/// STAY and WALK, for the next clip.
		/// </summary>
		public void StartAnimation()
		{
			Utils.Stop(this.animator);
			AnimationClip animation = this.GetAnimation();
			Utils.Play(this.animator, animation.name, 1f);
		}
		/// <summary>
		/// Puts the cell back on its first stay clip; categories call it when a character is
		/// deselected and when the panel is shown.
		/// </summary>
		public void StopAnimation()
		{
			Utils.Stop(this.animator);
			Utils.Play(this.animator, o.ui._box.animation_list[(int)this.type].stay[0].name, 1f);
		}
		/// <summary>
		/// Only the selected character receives this call (from CategoryCharacter.Running). In STAY
		/// a new clip starts only when the last one ends. In WALK a new clip also starts every 5
		/// seconds even if one is still playing, and elapsed_time restarts at 0 each time.
		/// </summary>
		public void Update()
		{
			if (this.state == Character.eSTATE.STAY)
			{
				if (!Utils.IsPlaying(this.animator))
				{
					this.StartAnimation();
				}
			}
			else
			{
				if (!Utils.IsPlaying(this.animator))
				{
					this.elapsed_time = 0f;
					this.StartAnimation();
				}
				else
				{
					this.elapsed_time += Time.deltaTime;
					if (this.elapsed_time > 5f)
					{
						this.StartAnimation();
						this.elapsed_time = 0f;
					}
				}
			}
		}
		/// <summary>
		/// From STAY, switches to WALK with chance 1 in 3 (integer Random.Range(0, 3) gives 0, 1 or
		/// 2) if walk clips exist; from WALK, returns to STAY with chance 1 in 5. Then picks a clip
		/// uniformly from the list for the resulting state.
		/// </summary>
		private AnimationClip GetAnimation()
		{
			BoxManager.AnimationList animationList = o.ui._box.animation_list[(int)this.type];
			if (this.state == Character.eSTATE.STAY)
			{
				if (animationList.walk.Count > 0 && UnityEngine.Random.Range(0, 3) == 1)
				{
					this.state = Character.eSTATE.WALK;
				}
			}
			else if (UnityEngine.Random.Range(0, 5) == 1)
			{
				this.state = Character.eSTATE.STAY;
			}
			if (this.state == Character.eSTATE.STAY)
			{
				return animationList.stay[UnityEngine.Random.Range(0, animationList.stay.Count)];
			}
			return animationList.walk[UnityEngine.Random.Range(0, animationList.walk.Count)];
		}
	}
	/// <summary>
	/// Item cell; FISH_FAT, FISH_MINI and ROPE also get a count label built from a prefab.
	/// </summary>
	public class ContentsItem : BoxManager.Contents
	{
		private CustomText item_count;
		public override void Init(GameObject container, int index)
		{
			base.Init(container, index);
			// The cell index is turned into an item through tBOX_ITEM_ORDER, so the authored
			// parts_N order must follow that table.
			Data.eITEM item = BoxManager.CategoryItem.tBOX_ITEM_ORDER[index];
			if (item == Data.eITEM.FISH_FAT || item == Data.eITEM.FISH_MINI || item == Data.eITEM.ROPE)
			{
				if (item == Data.eITEM.ROPE)
				{
					// A stored rope count above 5 is written back as 5, which keeps SetRopeSprite
					// inside the five entries of item_rope.
					int count = o.d.Item(item);
					if (count > 5)
					{
						count = 5;
						o.d.SetItem(5, Data.eITEM.ROPE);
					}
					this.SetRopeSprite(o.d.Item(item));
				}
				// The label is instantiated under the frame with worldPositionStays false, so it
				// keeps its prefab-local placement and moves with the cell when it slides.
				GameObject prefab = (GameObject)Resources.Load("prefabs/item_count");
				this.item_count = UnityEngine.Object.Instantiate<GameObject>(prefab, this.frame_sprite.transform, false).GetComponent<CustomText>();
				this.item_count.Init();
				this.SetItemCount(item);
			}
		}
		/// <summary>
		/// Reads the live count each time: 0 shows empty text, ROPE shows "n/5" (for example
		/// "3/5"), others show the bare number. Only cells that built item_count in Init may call
		/// this.
		/// </summary>
		public void SetItemCount(Data.eITEM item)
		{
			int count = o.d.Item(item);
			if (count == 0)
			{
				this.item_count.ReadAll(string.Empty, 0.5f, 0f);
			}
			else if (item == Data.eITEM.ROPE)
			{
				this.item_count.ReadAll(count + "/5", 0.5f, 0f);
			}
			else
			{
				this.item_count.ReadAll(string.Empty + count, 0.5f, 0f);
			}
		}
		/// <summary>
		/// Count 0 reuses the first rope sprite, and count n uses item_rope[n - 1]; for example 3
		/// shows index 2. Valid counts are 0 to 5.
		/// </summary>
		public void SetRopeSprite(int count)
		{
			if (count == 0)
			{
				this.sprite.sprite = o.ui._box.item_rope[0];
			}
			else
			{
				this.sprite.sprite = o.ui._box.item_rope[count - 1];
			}
		}
	}
	/// <summary>
	/// Base popup that shows the name and text of the tapped entry beside the grid, driven by one
	/// legacy Animation clip named by ANIMATION_NAME. Show plays the clip forward and Hide plays it
	/// backward. Update moves SHOW to RUN and HIDE to NONE once the clip stops. queued_play holds
	/// callbacks that run one per stopped clip, so a subclass can chain clips before the state
	/// changes.
	/// </summary>
	public class Description
	{
		public delegate void QueuedPlay();
		public enum eSTATE
		{
			NONE,
			SHOW,
			RUN,
			HIDE
		}
		protected Animation contents;
		protected SpriteRenderer cursor;
		protected CustomText name;
		protected CustomText desc;
		protected NineSlicedProvider nine_sliced_provider;
		public BoxManager.Description.eSTATE state;
		/// <summary>
		/// Empty until a subclass Init assigns it after base.Init; Show and Hide index the
		/// Animation by this name.
		/// </summary>
		protected string ANIMATION_NAME = string.Empty;
		/// <summary>
		/// Id of the entry on show, stored as the int of its enum, or -1 when hidden;
		/// DescriptionItem uses it to choose the zoom sprite.
		/// </summary>
		protected int current = -1;
		protected float default_y;
		protected float default_cursor_y;
		protected Vector2 current_pos = Vector2.zero;
		protected List<BoxManager.Description.QueuedPlay> queued_play = new List<BoxManager.Description.QueuedPlay>();
		/// <summary>
		/// Expects the children cursor, name, desc and frame/parts. It starts hidden and records
		/// the panel and cursor heights that Show and SetCursor build on.
		/// </summary>
		public virtual void Init(GameObject _contents)
		{
			this.contents = _contents.GetComponent<Animation>();
			this.cursor = this.contents.transform.FindChild("cursor").GetComponent<SpriteRenderer>();
			this.name = this.contents.transform.FindChild("name").GetComponent<CustomText>();
			this.desc = this.contents.transform.FindChild("desc").GetComponent<CustomText>();
			this.nine_sliced_provider = this.contents.transform.FindChild("frame/parts").GetComponent<NineSlicedProvider>();
			this.name.Init();
			this.desc.Init();
			this.name.Clear(0f);
			this.desc.Clear(0f);
			this.name.SetDefaultAlpha(1f);
			this.desc.SetDefaultAlpha(1f);
			this.contents.gameObject.SetActive(false);
			this.current = -1;
			this.default_y = this.contents.transform.localPosition.y;
			this.default_cursor_y = this.cursor.transform.localPosition.y;
			this.state = BoxManager.Description.eSTATE.NONE;
		}
		/// <summary>
		/// While SHOW, each time the clip stops either the state becomes RUN or the oldest queued
		/// callback runs and is dropped, so a queue of two callbacks needs two more stops before
		/// RUN.
		/// </summary>
		public void Update()
		{
			if (this.state == BoxManager.Description.eSTATE.SHOW)
			{
				if (!this.contents.isPlaying)
				{
					if (this.queued_play.Count == 0)
					{
						this.state = BoxManager.Description.eSTATE.RUN;
					}
					else
					{
						this.queued_play[0]();
						this.queued_play.RemoveAt(0);
					}
				}
				// Re-applies the cursor height every frame of SHOW, keeping its x, so the cursor
				// stays level with the panel while the show clip moves it.
				this.SetCursor(this.cursor.transform.position.x);
				return;
			}
			// The reverse clip must stop and the queue be empty before the panel is deactivated
			// and current reset; queued callbacks may start a further clip first.
			if (this.state == BoxManager.Description.eSTATE.HIDE)
			{
				if (!this.contents.isPlaying)
				{
					if (this.queued_play.Count == 0)
					{
						this.contents.gameObject.SetActive(false);
						this.current = -1;
						this.state = BoxManager.Description.eSTATE.NONE;
					}
					else
					{
						this.queued_play[0]();
						this.queued_play.RemoveAt(0);
					}
				}
			}
		}
		/// <summary>
		/// Rewinds the clip to time 0 at speed 1, and places the panel y units from its authored
		/// height so it sits beside the tapped row.
		/// </summary>
		public virtual void Show(int type, float y, bool target)
		{
			this.contents.gameObject.SetActive(true);
			this.contents[this.ANIMATION_NAME].time = 0f;
			this.contents[this.ANIMATION_NAME].speed = 1f;
			this.contents.transform.localPosition = new Vector2(this.contents.transform.localPosition.x, this.default_y + y);
			this.contents.Play(this.ANIMATION_NAME);
			this.current = type;
			this.state = BoxManager.Description.eSTATE.SHOW;
		}
		/// <summary>
		/// Text fades over 0.3, the clip plays backward from its end, and any help pointer the box
		/// shows is removed.
		/// </summary>
		public virtual void Hide()
		{
			this.name.Clear(0.3f);
			this.desc.Clear(0.3f);
			this.contents[this.ANIMATION_NAME].time = this.contents.clip.length;
			this.contents[this.ANIMATION_NAME].speed = -1f;
			this.contents.Play(this.ANIMATION_NAME);
			this.current = -1;
			this.state = BoxManager.Description.eSTATE.HIDE;
			o.ui._box.HideHelp();
		}
		/// <summary>
		/// Hides at once without animation; categories call it from their own Clear.
		/// </summary>
		public virtual void Clear()
		{
			this.contents.gameObject.SetActive(false);
			this.current = -1;
			this.state = BoxManager.Description.eSTATE.NONE;
		}
		/// <summary>
		/// x is a world position supplied by the caller (the selected cell's frame); y is the
		/// authored cursor height turned into world space through the panel, so the cursor follows
		/// both the cell and the panel.
		/// </summary>
		public virtual void SetCursor(float x)
		{
			Vector2 cursor_pos = this.contents.transform.TransformPoint(new Vector2(0f, this.default_cursor_y));
			this.cursor.transform.position = new Vector2(x, cursor_pos.y);
		}
	}
	/// <summary>
	/// Character popup with a target mark button. Tapping the mark asks to make the shown character
	/// the map target.
	/// </summary>
	public class DescriptionCharacter : BoxManager.Description
	{
		public Animation target_mark;
		private SpriteRenderer target_mark_sprite;
		public override void Init(GameObject _contents)
		{
			base.Init(_contents);
			this.ANIMATION_NAME = "box_desc_show";
			this.target_mark = this.contents.transform.Find("target_mark").GetComponent<Animation>();
			this.target_mark_sprite = this.target_mark.GetComponent<SpriteRenderer>();
		}
		/// <summary>
		/// The mark is drawn at alpha 0.1 when the shown character already is the target or
		/// IsValidTarget returns a reason; otherwise it is drawn fully and, if TARGET help is still
		/// unseen while target_desc is START, the help pointer is attached to it.
		/// </summary>
		public void Show(Character.eTYPE type, Character.eTYPE current_type, float y, bool target)
		{
			base.Show((int)type, y, target);
			this.name.ReadAll(o.ts.CharacterName(type), 0.3f, o.ts.CharacterNameSize(type));
			this.desc.ReadAll(o.ts.CharacterDesc(type), 0.3f, o.ts.CharacterDescSize(type));
			if (target)
			{
				this.target_mark_sprite.color = Utils.Alpha(this.target_mark_sprite.color, 0.1f);
				o.ui._box.HideHelp();
			}
			else
			{
				if (this.IsValidTarget(type, current_type) != BoxManager.Message.eTYPE.NONE)
				{
					this.target_mark_sprite.color = Utils.Alpha(this.target_mark_sprite.color, 0.1f);
					o.ui._box.HideHelp();
				}
				else
				{
					this.target_mark_sprite.color = Utils.Alpha(this.target_mark_sprite.color, 1f);
					if (o.d.Help(Data.eHELP.TARGET) == 0 && o.ui._box.target_desc == BoxManager.eTARGET_DESC.START)
					{
						o.ui._box.ShowHelp(Data.eHELP.TARGET, this.target_mark.transform, Vector2.zero, 0.1f);
					}
				}
			}
		}
		/// <summary>
		/// NONE means the target may change; any other value is the Message type to show instead.
		/// Checks run in order: OPENING mode with HERO or WITCH on either side gives OP; both
		/// characters with Focus 7 and area INDOOR gives MV; the hero's _touched_route flag gives
		/// MV.
		/// </summary>
		public BoxManager.Message.eTYPE IsValidTarget(Character.eTYPE type, Character.eTYPE current_type)
		{
			if (o.d.Mode() == Data.eMODE.OPENING && (type == Character.eTYPE.HERO || type == Character.eTYPE.WITCH || current_type == Character.eTYPE.HERO || current_type == Character.eTYPE.WITCH))
			{
				return BoxManager.Message.eTYPE.OP;
			}
			if (o.d.Focus(type) == 7 && o.d.Area(type) == Data.eAREA.INDOOR && o.d.Focus(current_type) == 7 && o.d.Area(current_type) == Data.eAREA.INDOOR)
			{
				return BoxManager.Message.eTYPE.MV;
			}
			if (o.GetHero()._touched_route)
			{
				return BoxManager.Message.eTYPE.MV;
			}
			return BoxManager.Message.eTYPE.NONE;
		}
		/// <summary>
		/// Plays the mark's default clip as feedback for a target change.
		/// </summary>
		public void PushTargetMark()
		{
			this.target_mark.Play();
		}
	}
	/// <summary>
	/// Item popup with a use button and a zoomed picture; zoom records whether the zoom clip is
	/// currently played forward.
	/// </summary>
	public class DescriptionItem : BoxManager.Description
	{
		public Animation anim;
		public SpriteRenderer b_use;
		public SpriteRenderer zoom_sprite;
		public bool zoom;
		public const string A_NAME = "box_item_desc_show";
		public const string A_ZOOM_NAME = "box_item_zoom_show";
		public override void Init(GameObject _contents)
		{
			base.Init(_contents);
			this.ANIMATION_NAME = DescriptionItem.A_NAME;
			this.anim = this.contents.transform.Find("use").GetComponent<Animation>();
			this.b_use = this.anim.GetComponent<SpriteRenderer>();
			this.zoom_sprite = this.contents.transform.Find("zoom").GetComponent<SpriteRenderer>();
		}
		/// <summary>
		/// The use button is dimmed to 0.1 alpha outside GAME mode; Touched checks the mode again,
		/// so a tap there does nothing.
		/// </summary>
		public void Show(Data.eITEM item, float y)
		{
			base.Show((int)item, y, false);
			this.name.ReadAll(o.ts.ItemName(item), 0.3f, o.ts.ItemNameSize(item));
			this.desc.ReadAll(o.ts.ItemDesc(item), 0.3f, o.ts.ItemDescSize(item));
			if (o.d.Mode() != Data.eMODE.GAME)
			{
				this.b_use.color = Utils.Alpha(this.b_use.color, 0.1f);
			}
		}
		/// <summary>
		/// When zoomed, the zoom clip is reversed first and base.Hide is queued, so the main clip
		/// reverses only after the zoom-out stops. current and state change at once so the category
		/// sees the panel as closing right away.
		/// </summary>
		public override void Hide()
		{
			if (this.zoom)
			{
				this.current = -1;
				this.state = BoxManager.Description.eSTATE.HIDE;
				this.ZoomOut();
				this.queued_play.Add(new BoxManager.Description.QueuedPlay(base.Hide));
				return;
			}
			base.Hide();
		}
		/// <summary>
		/// Picks the zoom sprite by current, the item's enum value, so item_zoom_sprite needs a
		/// slot for every item that can return ZOOM.
		/// </summary>
		public void ZoomIn()
		{
			this.contents[DescriptionItem.A_ZOOM_NAME].time = 0f;
			this.contents[DescriptionItem.A_ZOOM_NAME].speed = 1f;
			this.zoom_sprite.sprite = o.ui._box.item_zoom_sprite[this.current];
			this.contents.Play(DescriptionItem.A_ZOOM_NAME);
			this.zoom = true;
		}
		public void ZoomOut()
		{
			this.contents[DescriptionItem.A_ZOOM_NAME].time = this.contents[DescriptionItem.A_ZOOM_NAME].clip.length;
			this.contents[DescriptionItem.A_ZOOM_NAME].speed = -1f;
			this.contents.Play(DescriptionItem.A_ZOOM_NAME);
			this.zoom = false;
		}
		/// <summary>
		/// Clears the flag without playing anything; ShowDesc calls it so a newly shown item does
		/// not inherit zoom offsets in MoveContens.
		/// </summary>
		public void ZoomOff()
		{
			this.zoom = false;
		}
	}
	/// <summary>
	/// Achievement popup: only its clip name and texts differ from the base.
	/// </summary>
	public class DescriptionAchievement : BoxManager.Description
	{
		public override void Init(GameObject _contents)
		{
			base.Init(_contents);
			this.ANIMATION_NAME = "box_achievement_desc_show";
		}
		public void Show(Data.eACHIEVEMENT type, float y, bool target)
		{
			base.Show((int)type, y, target);
			this.name.ReadAll(o.ts.AchievementName(type), 0.3f, o.ts.AchievementNameSize(type));
			this.desc.ReadAll(o.ts.AchievementDesc(type), 0.3f, o.ts.AchievementDescSize(type));
		}
	}
	/// <summary>
	/// Small notice popup shown over a category. ShowMsg plays "box_target_notice" forward, HideMsg
	/// plays it backward, and Update sets NONE once the reverse clip stops. While its state is
	/// SHOW, the owning category treats the next touch as dismissing it.
	/// </summary>
	public class Message
	{
		public enum eSTATE
		{
			NONE,
			SHOW,
			HIDE
		}
		/// <summary>
		/// Also the result type of IsValidTarget, where NONE means no message is needed.
		/// </summary>
		public enum eTYPE
		{
			NONE,
			OP,
			MV,
			INVALID_SAVE
		}
		public BoxManager.Message.eSTATE state;
		private Animation anim;
		private CustomText desc;
		private const string ANIM_SHOW_NAME = "box_target_notice";
		public Message(GameObject msg)
		{
			msg.SetActive(true);
			this.anim = msg.GetComponent<Animation>();
			this.desc = msg.transform.FindChild("prompt/desc").GetComponent<CustomText>();
			this.desc.Init();
			this.desc.Clear(0f);
		}
		public void Update()
		{
			if (this.state == BoxManager.Message.eSTATE.HIDE && !this.anim.isPlaying)
			{
				this.state = BoxManager.Message.eSTATE.NONE;
			}
		}
		/// <summary>
		/// Picks a text entry by type; NONE still plays the clip and sets SHOW, but leaves the text
		/// unchanged.
		/// </summary>
		public void ShowMsg(BoxManager.Message.eTYPE type)
		{
			this.anim.gameObject.SetActive(true);
			this.anim["box_target_notice"].time = 0f;
			this.anim["box_target_notice"].speed = 1f;
			this.anim.Play("box_target_notice");
			if (type == BoxManager.Message.eTYPE.OP)
			{
				this.desc.ReadAll(o.ts.VasesText(16), 0.5f, o.ts.VasesTextSize(16));
			}
			else
			{
				if (type == BoxManager.Message.eTYPE.MV)
				{
					this.desc.ReadAll(o.ts.VasesText(17), 0.5f, o.ts.VasesTextSize(17));
				}
				else
				{
					if (type == BoxManager.Message.eTYPE.INVALID_SAVE)
					{
						this.desc.ReadAll(o.ts.VasesText(21), 0.5f, o.ts.VasesTextSize(21));
					}
				}
			}
			this.state = BoxManager.Message.eSTATE.SHOW;
		}
		public void HideMsg()
		{
			string name = "box_target_notice";
			this.anim[name].time = this.anim[name].clip.length;
			this.anim[name].speed = -1f;
			this.anim.Play(name);
			this.state = BoxManager.Message.eSTATE.HIDE;
		}
		/// <summary>
		/// Plays the clip at time 0 in reverse, which leaves it at its first frame, then
		/// deactivates the popup; used when the category is cleared.
		/// </summary>
		public void Clear()
		{
			this.anim["box_target_notice"].time = 0f;
			this.anim["box_target_notice"].speed = -1f;
			this.anim.Play("box_target_notice");
			this.state = BoxManager.Message.eSTATE.NONE;
			this.anim.gameObject.SetActive(false);
		}
	}
	/// <summary>
	/// Base for the six panels. BoxManager.Update calls Update on all six every frame while RUN,
	/// but each acts by its own state: SHOW runs Showing once, HIDE runs Hiding once, RUN runs
	/// Running every frame. Show and Hide only set the state, so their work happens on the next
	/// Update. Touched and BackKey return true when they consumed the input.
	/// </summary>
	public abstract class Category
	{
		public enum eSTATE
		{
			NONE,
			SHOW,
			RUN,
			HIDE
		}
		public BoxManager.eCATEGORY category;
		protected BoxManager.Category.eSTATE state;
		protected GameObject root;
		protected BoxManager invoker;
		public virtual void Init(BoxManager.eCATEGORY _category, GameObject _root, BoxManager _invoker)
		{
			this.state = BoxManager.Category.eSTATE.NONE;
			this.category = _category;
			this.root = _root;
			this.invoker = _invoker;
		}
		public void Update()
		{
			if (this.state == BoxManager.Category.eSTATE.SHOW)
			{
				this.Showing();
				return;
			}
			if (this.state == BoxManager.Category.eSTATE.HIDE)
			{
				this.Hiding();
				return;
			}
			if (this.state == BoxManager.Category.eSTATE.RUN)
			{
				this.Running();
			}
		}
		/// <summary>
		/// Resets the panel to its unselected layout; ShowCategory calls it right before Show.
		/// </summary>
		public abstract void Clear();
		/// <summary>
		/// Reports whether an interstitial may appear now; several panels return false while one of
		/// their prompts or reading views is open.
		/// </summary>
		public abstract bool IsPossibleShowInterstitial();
		public abstract void Show();
		public abstract void Hide();
		public abstract void Showing();
		public abstract void Running();
		public abstract void Hiding();
		public abstract bool Touched(GameObject obj);
		public abstract bool BackKey();
	}
	/// <summary>
	/// Character grid. Registered characters fill the leading cells in table order, unregistered
	/// ones follow in black. VALID_LINE rows are visible at once, up and down buttons scroll the
	/// container a row at a time, and cells outside the window get gradient materials with their
	/// colliders off. A frame marks the current target, and retry and message popups lie over the
	/// grid.
	/// </summary>
	public class CategoryCharacter : BoxManager.Category
	{
		/// <summary>
		/// Entry 0 (CURSOR) is skipped by both fill loops, which start at 1, leaving 35 characters
		/// for the 35 cells that the layout loops cover.
		/// </summary>
		private static readonly Character.eTYPE[] tBOX_CH_ORDER = new Character.eTYPE[]
		{
			Character.eTYPE.CURSOR,
			Character.eTYPE.HERO,
			Character.eTYPE.THIEF_1,
			Character.eTYPE.MATURE_MOTHER,
			Character.eTYPE.WOODCUTTER,
			Character.eTYPE.CAT_1,
			Character.eTYPE.BIRD_1,
			Character.eTYPE.INNKEEPER,
			Character.eTYPE.HARDWARE_MASTER,
			Character.eTYPE.FEMALE_STRONG,
			Character.eTYPE.FISHERMAN,
			Character.eTYPE.MOUSE,
			Character.eTYPE.DRUNKER,
			Character.eTYPE.LITTLE_GIRL,
			Character.eTYPE.THIEF_2,
			Character.eTYPE.SLEEPY_MAN,
			Character.eTYPE.GOLDSMITH,
			Character.eTYPE.PLUMP_FEMALE,
			Character.eTYPE.KIND_GRANDMOTHER,
			Character.eTYPE.FROLIC_DOG,
			Character.eTYPE.BAR_MASTER,
			Character.eTYPE.ISLAND_OLDMAN,
			Character.eTYPE.TALL_FEMALE,
			Character.eTYPE.LAUGH_MADAM,
			Character.eTYPE.WELL_OLD_MAN,
			Character.eTYPE.RUNNING_BOY,
			Character.eTYPE.CHASING_BOY,
			Character.eTYPE.TAILOR,
			Character.eTYPE.ADOLESCENT_MOON,
			Character.eTYPE.TALL_MAN,
			Character.eTYPE.BUTTERFLY,
			Character.eTYPE.CHEERFUL_FEMALE,
			Character.eTYPE.LIKE_ALCOHOL_MAN,
			Character.eTYPE.MASTER_INSECTS,
			Character.eTYPE.SACRIFICE_FEMALE,
			Character.eTYPE.WITCH
		};
		/// <summary>
		/// Retry confirmation popup. ShowRetry and HideRetry play "box_show_retry" forward or
		/// backward, and when o.map._ending is set they also remove or restore the retry help
		/// pointer on the retry button.
		/// </summary>
		public class Retry
		{
			public enum eSTATE
			{
				NONE,
				SHOW,
				HIDE
			}
			public BoxManager.CategoryCharacter.Retry.eSTATE state;
			private Animation anim;
			private CustomText desc;
			private SpriteRenderer b_retry;
			private SpriteRenderer b_cancel;
			public Retry(GameObject retry_area)
			{
				retry_area.SetActive(true);
				this.anim = retry_area.GetComponent<Animation>();
				this.desc = retry_area.transform.FindChild("prompt/desc").GetComponent<CustomText>();
				this.b_retry = retry_area.transform.FindChild("b_retry").GetComponent<SpriteRenderer>();
				this.b_cancel = retry_area.transform.FindChild("b_cancel").GetComponent<SpriteRenderer>();
				this.desc.Init();
				this.desc.Clear(0f);
			}
			public void Update()
			{
				if (this.state == BoxManager.CategoryCharacter.Retry.eSTATE.HIDE && !this.anim.isPlaying)
				{
					this.state = BoxManager.CategoryCharacter.Retry.eSTATE.NONE;
				}
			}
			public bool IsRetry(GameObject obj)
			{
				return this.b_retry.gameObject == obj;
			}
			public bool IsCancel(GameObject obj)
			{
				return this.b_cancel.gameObject == obj;
			}
			public void ShowRetry()
			{
				this.anim["box_show_retry"].time = 0f;
				this.anim["box_show_retry"].speed = 1f;
				this.anim.Play();
				this.desc.ReadAll(o.ts.RetryDesc(), 0.5f, o.ts.RetryDescSize());
				this.HideCircle();
				this.state = BoxManager.CategoryCharacter.Retry.eSTATE.SHOW;
			}
			public void HideRetry()
			{
				this.anim["box_show_retry"].time = this.anim.clip.length;
				this.anim["box_show_retry"].speed = -1f;
				this.anim.Play();
				this.ShowCircle();
				this.state = BoxManager.CategoryCharacter.Retry.eSTATE.HIDE;
			}
			public void Clear()
			{
				this.anim["box_show_retry"].time = 0f;
				this.anim["box_show_retry"].speed = -1f;
				this.anim.Play();
				this.state = BoxManager.CategoryCharacter.Retry.eSTATE.NONE;
			}
			/// <summary>
			/// Only acts when o.map._ending is set; it attaches the shared retry pointer to b_retry
			/// at scale 0.1.
			/// </summary>
			public void ShowCircle()
			{
				if (o.map._ending)
				{
					o.ui._box.ShowRetryHelp(this.b_retry.transform, Vector2.zero, 0.1f);
				}
			}
			public void HideCircle()
			{
				if (o.map._ending)
				{
					o.ui._box.HideRetryHelp();
				}
			}
		}
		/// <summary>
		/// Scroll target for the container. While it is non-null a scroll is running, and the up
		/// and down buttons ignore taps.
		/// </summary>
		public class ContainerTo
		{
			public Vector2 pos;
			public ContainerTo(Vector2 p)
			{
				this.pos = p;
			}
		}
		/// <summary>
		/// Rows visible at once.
		/// </summary>
		public const int VALID_LINE = 3;
		/// <summary>
		/// Columns and rows measured in Init from the authored heights; COL counts only the cells
		/// of the first row.
		/// </summary>
		public int COL;
		public int LINE;
		private Character.eTYPE select_character;
		private BoxManager.ContentsMoveInfo contents_move_info;
		/// <summary>
		/// Only the first Length - 1 slots (35) are filled; the last stays null, which is why
		/// Showing null-checks and the other loops stop one short.
		/// </summary>
		private BoxManager.ContentsCharacter[] contents = new BoxManager.ContentsCharacter[36];
		private GameObject container;
		private SpriteRenderer select_bg;
		private Animation target_frame;
		private BoxManager.DescriptionCharacter desc;
		private BoxManager.CategoryCharacter.Retry retry;
		private BoxManager.Message msg;
		private SpriteRenderer b_up;
		private SpriteRenderer b_down;
		private Animation anim_b_up;
		private Animation anim_b_down;
		/// <summary>
		/// 0-based index of the top visible row.
		/// </summary>
		private int current_line;
		/// <summary>
		/// Distance from row 1 to row 2 measured in the container's parent space; scrolling moves
		/// the container by one of these per row.
		/// </summary>
		private float line_interval;
		/// <summary>
		/// Same distance in cell-local space; used for cell slides and for placing the description
		/// popup.
		/// </summary>
		private float line_local_interval;
		private float default_y;
		private BoxManager.CategoryCharacter.ContainerTo to;
		/// <summary>
		/// Holds registered characters only, so looking up an unregistered type throws
		/// KeyNotFoundException; the map target and any selection must be registered.
		/// </summary>
		private Dictionary<Character.eTYPE, int> dictionary_character_type_to_index = new Dictionary<Character.eTYPE, int>();
		/// <summary>
		/// Frame object to type, registered cells only; taps on black cells find no entry and are
		/// ignored.
		/// </summary>
		private Dictionary<GameObject, Character.eTYPE> dictionary_obj_to_character_type = new Dictionary<GameObject, Character.eTYPE>();
		private Material normal_material;
		private Material gradient_top_material;
		private Material gradient_bottom_material;
		/// <summary>
		/// Layout pass over the authored cells: a cell whose default_y equals the previous row's
		/// height stays in that row, otherwise LINE goes up. last_y starts at 0, so row 1 must not
		/// sit at height 0. Example: heights 1.5, 1.5, 1.5, -1.0 give COL 3, and the fourth cell
		/// opens row 2.
		/// </summary>
		public override void Init(BoxManager.eCATEGORY _category, GameObject _root, BoxManager _invoker)
		{
			base.Init(_category, _root, _invoker);
			this.container = root.transform.FindChild("container").gameObject;
			float last_y = 0f;
			this.COL = 1;
			for (int i = 0; i < this.contents.Length - 1; i++)
			{
				this.contents[i] = new BoxManager.ContentsCharacter();
				this.contents[i].Init(this.container, i);
				if (Mathf.Approximately(this.contents[i].default_y, last_y))
				{
					if (this.LINE == 1)
					{
						this.COL++;
					}
				}
				else
				{
					this.LINE++;
					last_y = this.contents[i].default_y;
					// The first cell of row 2 fixes both row spacings, measured against cell 0;
					// later rows are assumed to keep the same spacing.
					if (this.LINE == 2)
					{
						Vector2 first_pos = this.container.transform.parent.transform.InverseTransformPoint(this.contents[0].frame_sprite.transform.position);
						Vector2 line_pos = this.container.transform.parent.transform.InverseTransformPoint(this.contents[i].frame_sprite.transform.position);
						this.line_interval = -(first_pos.y - line_pos.y);
						this.line_local_interval = this.contents[i].frame_sprite.transform.localPosition.y - this.contents[0].frame_sprite.transform.localPosition.y;
					}
				}
				this.contents[i].line = this.LINE;
			}
			// Two fill passes share one running cell index: registered characters first (white,
			// with both dictionaries filled), then unregistered ones (black, no dictionary
			// entries). SetType runs for both, so every filled cell has an animator set up.
			int index = 0;
			for (int i = 1; i < this.contents.Length; i++)
			{
				if (o.d.CharacterReg(BoxManager.CategoryCharacter.tBOX_CH_ORDER[i]) == 1)
				{
					this.contents[index].sprite.color = Color.white;
					this.contents[index].SetType(BoxManager.CategoryCharacter.tBOX_CH_ORDER[i]);
					this.dictionary_character_type_to_index.Add(BoxManager.CategoryCharacter.tBOX_CH_ORDER[i], index);
					this.dictionary_obj_to_character_type.Add(this.contents[index].frame_sprite.gameObject, BoxManager.CategoryCharacter.tBOX_CH_ORDER[i]);
					index++;
				}
			}
			for (int i = 1; i < this.contents.Length; i++)
			{
				if (o.d.CharacterReg(BoxManager.CategoryCharacter.tBOX_CH_ORDER[i]) == 0)
				{
					this.contents[index].sprite.color = Color.black;
					this.contents[index].SetType(BoxManager.CategoryCharacter.tBOX_CH_ORDER[i]);
					index++;
				}
			}
			this.b_up = this.root.transform.FindChild("b_up").GetComponent<SpriteRenderer>();
			this.b_down = this.root.transform.FindChild("b_down").GetComponent<SpriteRenderer>();
			this.b_up.gameObject.SetActive(true);
			this.b_down.gameObject.SetActive(true);
			this.anim_b_up = this.b_up.GetComponent<Animation>();
			this.anim_b_down = this.b_down.GetComponent<Animation>();
			this.target_frame = this.container.transform.FindChild("target_frame").GetComponent<Animation>();
			this.target_frame.gameObject.SetActive(true);
			this.select_bg = this.container.transform.FindChild("select_bg").GetComponent<SpriteRenderer>();
			// Materials used by SetAlignment: the normal one for visible rows, the gradient ones
			// for rows above and below the window.
			this.normal_material = (Resources.Load("Materials/stencil") as Material);
			this.gradient_top_material = (Resources.Load("Materials/gradient_top") as Material);
			this.gradient_bottom_material = (Resources.Load("Materials/gradient_bottom") as Material);
			// The panel starts from the map's current target; SetTargetFrame below places the
			// frame on that target's cell.
			o.ui._box.target = o.map._target;
			this.desc = new BoxManager.DescriptionCharacter();
			this.desc.Init(this.container.transform.FindChild("desc").gameObject);
			this.SetTargetFrame(o.ui._box.target._type);
			this.default_y = this.container.transform.localPosition.y;
			this.retry = new BoxManager.CategoryCharacter.Retry(this.root.transform.FindChild("retry_area").gameObject);
			this.msg = new BoxManager.Message(this.root.transform.FindChild("message").gameObject);
			this.Clear();
		}
		/// <summary>
		/// Scrolls back to the top window: the up button is dimmed because row 0 is already first.
		/// SetAlignment(0) also sets a scroll target at the home height, so the next Running clears
		/// it and restores the button colours.
		/// </summary>
		public override void Clear()
		{
			this.b_up.color = Utils.Alpha(this.b_up.color, 0.1f);
			this.b_down.color = Color.white;
			this.current_line = 0;
			this.select_character = Character.eTYPE.IGNORE;
			this.select_bg.gameObject.SetActive(false);
			this.contents_move_info = new BoxManager.ContentsMoveInfo();
			this.desc.Clear();
			this.retry.Clear();
			this.msg.Clear();
			for (int i = 0; i < this.contents.Length - 1; i++)
			{
				this.contents[i].Clear();
			}
			this.container.transform.localPosition = new Vector2(this.container.transform.localPosition.x, this.default_y);
			this.SetAlignment(0);
		}
		public override bool IsPossibleShowInterstitial()
		{
			return true;
		}
		public override void Show()
		{
			this.state = BoxManager.Category.eSTATE.SHOW;
		}
		public override void Hide()
		{
			this.state = BoxManager.Category.eSTATE.HIDE;
		}
		/// <summary>
		/// Runs once after Show: activates the panel, puts every character on its stay clip and
		/// shows the retry pointer when the ending flag is set. FinishedShow has an empty body.
		/// </summary>
		public override void Showing()
		{
			this.root.SetActive(true);
			for (int i = 0; i < this.contents.Length; i++)
			{
				if (this.contents[i] != null)
				{
					this.contents[i].StopAnimation();
				}
			}
			this.invoker.FinishedShow();
			this.retry.ShowCircle();
			this.state = BoxManager.Category.eSTATE.RUN;
		}
		/// <summary>
		/// FinishedHide makes the box show the tab now selected, so hiding this panel is what opens
		/// the next one.
		/// </summary>
		public override void Hiding()
		{
			this.root.SetActive(false);
			this.invoker.FinishedHide();
			this.state = BoxManager.Category.eSTATE.NONE;
			this.retry.HideCircle();
		}
		/// <summary>
		/// Per-frame order: popups, one container scroll step, the selected character's animation,
		/// the automatic MOUSE selection, one cell slide step, then the retry popup.
		/// </summary>
		public override void Running()
		{
			this.desc.Update();
			this.msg.Update();
			if (this.to != null)
			{
				this.container.transform.localPosition = Vector2.MoveTowards(this.container.transform.localPosition, this.to.pos, 0.5f);
				// A scroll ends only when both button clips have stopped and the container has
				// arrived; the button colours are then refreshed for the new window.
				if (!this.anim_b_up.isPlaying && !this.anim_b_down.isPlaying && Utils.Approximately(this.container.transform.localPosition, this.to.pos))
				{
					this.to = null;
					this.SetUpDownButtonVisibility(true);
				}
			}
			if (this.select_character != Character.eTYPE.IGNORE)
			{
				this.contents[this.dictionary_character_type_to_index[this.select_character]].Update();
			}
			// Runs only while target_desc is START: selects MOUSE as if tapped and moves to TIPS
			// so it happens once. MOUSE must be registered. Example: COL 5 and index 7 give row 7
			// / 5 + 1 = 2.
			if (o.ui._box.target_desc == BoxManager.eTARGET_DESC.START)
			{
				int index = this.dictionary_character_type_to_index[Character.eTYPE.MOUSE];
				int line = index / this.COL + 1;
				this.ShowDesc(Character.eTYPE.MOUSE, BoxManager.ContentsMoveInfo.eSTATE.SET, line);
				o.sound.BoxOneShot(SoundListener.eBOX_SE.TAP);
				this.contents[index].StartAnimation();
				this.select_character = Character.eTYPE.MOUSE;
				this.select_bg.gameObject.SetActive(false);
				o.ui._box.target_desc = BoxManager.eTARGET_DESC.TIPS;
			}
			this.MoveContens();
			this.retry.Update();
		}
		/// <summary>
		/// Priority: an open retry prompt takes only its own buttons; otherwise an open message is
		/// closed by any touch, then the retry button, target mark, down, up and character cells
		/// are tried. Every path returns false, so BoxManager.Touched goes on to its purchase-exit
		/// check.
		/// </summary>
		public override bool Touched(GameObject obj)
		{
			if (this.retry.state == BoxManager.CategoryCharacter.Retry.eSTATE.SHOW)
			{
				if (this.retry.IsRetry(obj))
				{
					// Confirmed retry: o.ui.Retry runs, then BoxManager.box.Retry hides the whole
					// box and sets the RETRY info.
					o.sound.BoxOneShot(SoundListener.eBOX_SE.DESIDE);
					o.ui.Retry();
					this.retry.HideRetry();
					this.SetUpDownButtonVisibility(true);
					BoxManager.box.Retry();
					o.ui.InitBoxIcon();
					return false;
				}
				if (this.retry.IsCancel(obj))
				{
					this.retry.HideRetry();
					this.SetUpDownButtonVisibility(true);
					o.sound.BoxOneShot(SoundListener.eBOX_SE.ERROR);
					return false;
				}
			}
			else
			{
				if (this.msg.state == BoxManager.Message.eSTATE.SHOW)
				{
					this.msg.HideMsg();
					o.sound.BoxOneShot(SoundListener.eBOX_SE.CURSOR);
					return false;
				}
				if (this.retry.IsRetry(obj))
				{
					this.retry.ShowRetry();
					this.SetUpDownButtonVisibility(false);
					if (this.select_character != Character.eTYPE.IGNORE)
					{
						this.contents[this.dictionary_character_type_to_index[this.select_character]].StopAnimation();
					}
					this.HideDesc(this.select_character);
					o.sound.BoxOneShot(SoundListener.eBOX_SE.DESIDE);
					return false;
				}
				// The mark does nothing when the selection already is the target. Otherwise a NONE
				// result moves the frame; any other result shows the reason message, stops the
				// character and closes the popup.
				if (this.desc.target_mark.gameObject == obj)
				{
					if (o.ui._box.target._type != this.select_character)
					{
						BoxManager.Message.eTYPE result = this.desc.IsValidTarget(this.select_character, o.ui._box.target._type);
						if (result == BoxManager.Message.eTYPE.NONE)
						{
							this.SetTargetFrame(this.select_character);
							this.desc.PushTargetMark();
							o.sound.BoxOneShot(SoundListener.eBOX_SE.TARGET);
							return false;
						}
						this.msg.ShowMsg(result);
						o.sound.BoxOneShot(SoundListener.eBOX_SE.ERROR);
						int index = this.dictionary_character_type_to_index[this.select_character];
						this.contents[index].StopAnimation();
						this.HideDesc(this.select_character);
						return false;
					}
				}
				else if (this.b_down.gameObject == obj)
				{
					if (this.to == null && this.current_line < this.LINE - BoxManager.CategoryCharacter.VALID_LINE)
					{
						this.anim_b_down.Play();
						this.SetAlignment(this.current_line + 1);
						if (this.select_character != Character.eTYPE.IGNORE)
						{
							this.contents[this.dictionary_character_type_to_index[this.select_character]].StopAnimation();
						}
						this.HideDesc(this.select_character);
						// The other button is dimmed while the scroll runs; Running restores both
						// once the scroll ends.
						this.b_up.color = Utils.Alpha(this.b_up.color, 0.1f);
						o.sound.BoxOneShot(SoundListener.eBOX_SE.CURSOR);
						return false;
					}
				}
				else
				{
					if (this.b_up.gameObject == obj)
					{
						// Up works only with no scroll running and when the window is not already
						// at row 0; taps at the limit are ignored.
						if (this.to == null && this.current_line > 0)
						{
							this.anim_b_up.Play();
							this.SetAlignment(this.current_line - 1);
							if (this.select_character != Character.eTYPE.IGNORE)
							{
								this.contents[this.dictionary_character_type_to_index[this.select_character]].StopAnimation();
							}
							this.HideDesc(this.select_character);
							this.b_down.color = Utils.Alpha(this.b_down.color, 0.1f);
							o.sound.BoxOneShot(SoundListener.eBOX_SE.CURSOR);
							return false;
						}
						return false;
					}
					// Tapping the selected cell closes it. Choosing a cell in another row than the
					// current selection uses RESET, so rows first return home and then open for
					// the new row; the same row or no selection uses SET directly.
					if (this.dictionary_obj_to_character_type.ContainsKey(obj))
					{
						Character.eTYPE type = this.dictionary_obj_to_character_type[obj];
						int index = this.dictionary_character_type_to_index[type];
						if (type == this.select_character)
						{
							this.HideDesc(type);
							this.contents[index].StopAnimation();
							o.sound.BoxOneShot(SoundListener.eBOX_SE.TAP);
							return false;
						}
						// Row from the index and COL; 1-based to match ContentsMoveInfo.line.
						int line = index / this.COL + 1;
						if (this.select_character != Character.eTYPE.IGNORE && this.contents[this.dictionary_character_type_to_index[this.select_character]].line != this.contents[index].line)
						{
							this.ShowDesc(type, BoxManager.ContentsMoveInfo.eSTATE.RESET, line);
						}
						else
						{
							this.ShowDesc(type, BoxManager.ContentsMoveInfo.eSTATE.SET, line);
						}
						o.sound.BoxOneShot(SoundListener.eBOX_SE.TAP);
						if (this.select_character != Character.eTYPE.IGNORE)
						{
							this.contents[this.dictionary_character_type_to_index[this.select_character]].StopAnimation();
						}
						this.contents[index].StartAnimation();
						this.select_character = type;
						this.select_bg.gameObject.SetActive(false);
					}
				}
			}
			return false;
		}
		/// <summary>
		/// Tap handler that reacts only to THIEF_1: opens its popup without sound or animation and
		/// returns true when handled. Its row uses a fixed divisor of 6 rather than COL.
		/// </summary>
		public bool TouchedThiefDesc(GameObject obj)
		{
			if (this.dictionary_obj_to_character_type.ContainsKey(obj))
			{
				Character.eTYPE type = this.dictionary_obj_to_character_type[obj];
				if (type == Character.eTYPE.THIEF_1)
				{
					int index = this.dictionary_character_type_to_index[type];
					int line = index / 6 + 1;
					this.ShowDesc(type, BoxManager.ContentsMoveInfo.eSTATE.SET, line);
					this.select_character = type;
					this.select_bg.gameObject.SetActive(false);
					return true;
				}
			}
			return false;
		}
		/// <summary>
		/// Makes THIEF_1 the target when its popup is open and the mark is tapped, without the
		/// IsValidTarget checks or sound used by Touched.
		/// </summary>
		public bool TouchedThiefTarget(GameObject obj)
		{
			if (this.select_character == Character.eTYPE.THIEF_1 && this.desc.target_mark.gameObject == obj)
			{
				this.SetTargetFrame(this.select_character);
				this.desc.PushTargetMark();
				return true;
			}
			return false;
		}
		/// <summary>
		/// Retry handler: the first tap on retry opens the prompt and returns false; a second tap
		/// on retry confirms and returns true. Cancel is not handled here.
		/// </summary>
		public bool TouchedRetry(GameObject obj)
		{
			if (this.retry.state == BoxManager.CategoryCharacter.Retry.eSTATE.SHOW)
			{
				if (this.retry.IsRetry(obj))
				{
					o.ui.Retry();
					this.retry.HideRetry();
					this.SetUpDownButtonVisibility(true);
					o.ui.SetInfo(Info.eINFO.RETRY);
					return true;
				}
			}
			else if (this.retry.IsRetry(obj))
			{
				this.retry.ShowRetry();
				this.SetUpDownButtonVisibility(false);
				return false;
			}
			return false;
		}
		/// <summary>
		/// Closes the retry prompt first, otherwise the open popup; returns false when neither is
		/// open, so the back key is left to the caller.
		/// </summary>
		public override bool BackKey()
		{
			if (this.retry.state == BoxManager.CategoryCharacter.Retry.eSTATE.SHOW)
			{
				this.retry.HideRetry();
				this.SetUpDownButtonVisibility(true);
				o.sound.BoxOneShot(SoundListener.eBOX_SE.ERROR);
				return true;
			}
			if (this.select_character != Character.eTYPE.IGNORE)
			{
				int index = this.dictionary_character_type_to_index[this.select_character];
				this.HideDesc(this.select_character);
				this.contents[index].StopAnimation();
				o.sound.BoxOneShot(SoundListener.eBOX_SE.TAP);
				return true;
			}
			return false;
		}
		/// <summary>
		/// When visible, both buttons are white and the one at a scroll limit is dimmed to 0.1,
		/// checking the bottom limit first; when hidden, both drop to alpha 0, as while the retry
		/// prompt is open.
		/// </summary>
		private void SetUpDownButtonVisibility(bool visible)
		{
			if (visible)
			{
				this.b_up.color = Color.white;
				this.b_down.color = Color.white;
				if (this.current_line == this.LINE - BoxManager.CategoryCharacter.VALID_LINE)
				{
					this.b_down.color = Utils.Alpha(this.b_down.color, 0.1f);
				}
				else
				{
					if (this.current_line == 0)
					{
						this.b_up.color = Utils.Alpha(this.b_up.color, 0.1f);
					}
				}
			}
			else
			{
				this.b_up.color = Utils.Alpha(this.b_up.color, 0f);
				this.b_down.color = Utils.Alpha(this.b_down.color, 0f);
			}
		}
		private void ShowDesc(Character.eTYPE type, BoxManager.ContentsMoveInfo.eSTATE state, int line)
		{
			this.contents_move_info.line = line;
			this.contents_move_info.state = state;
			if (this.IsValidLowerLine(this.contents_move_info.line))
			{
				float y = (line - 2) * this.line_local_interval;
				this.desc.Show(type, o.ui._box.target._type, y, type == o.ui._box.target._type);
			}
			else
			{
				float y = (line - 1) * this.line_local_interval;
				this.desc.Show(type, o.ui._box.target._type, y, type == o.ui._box.target._type);
			}
			o.sound.BoxOneShot(SoundListener.eBOX_SE.CONTENTS_DESC);
		}
		/// <summary>
		/// Ignores IGNORE, so it is safe to call with no selection. Setting UNSET makes MoveContens
		/// slide every cell home.
		/// </summary>
		private void HideDesc(Character.eTYPE type)
		{
			if (type != Character.eTYPE.IGNORE)
			{
				this.select_character = Character.eTYPE.IGNORE;
				this.select_bg.gameObject.SetActive(false);
				this.desc.Hide();
				this.contents_move_info.state = BoxManager.ContentsMoveInfo.eSTATE.UNSET;
			}
		}
		/// <summary>
		/// The info banner fires only on a real change. The frame is detached from the old target's
		/// cell, moved onto the new one and attached so it follows later slides, and the box target
		/// becomes o.character[(int)type].
		/// </summary>
		private void SetTargetFrame(Character.eTYPE type)
		{
			if (o.ui._box.target._type != type)
			{
				o.ui.SetInfo(Info.eINFO.TARGET);
			}
			int index = this.dictionary_character_type_to_index[o.ui._box.target._type];
			this.contents[index].target_frame = null;
			index = this.dictionary_character_type_to_index[type];
			this.target_frame.transform.position = this.contents[index].frame_sprite.transform.position;
			this.contents[index].target_frame = this.target_frame.gameObject;
			o.ui._box.target = o.character[(int)type];
			this.target_frame.Play();
		}
		/// <summary>
		/// Resets every cell to the normal material with colliders off and full tint;
		/// BoxManager.Hide calls it before the closing animation.
		/// </summary>
		public void SetNormalMaterial()
		{
			for (int i = 0; i < this.contents.Length - 1; i++)
			{
				this.contents[i].SetMaterial(this.normal_material, false);
				this.contents[i].sprite.color = BoxManager.CategoryCharacter.GetSpriteColor(this.contents[i].type, 1f);
			}
		}
		/// <summary>
		/// White for registered characters and black otherwise, both at the given alpha; IGNORE is
		/// treated as unregistered without a lookup.
		/// </summary>
		private static Color GetSpriteColor(Character.eTYPE type, float alpha)
		{
			if (type != Character.eTYPE.IGNORE && o.d.CharacterReg(type) == 1)
			{
				return Utils.Alpha(Color.white, alpha);
			}
			return Utils.Alpha(Color.black, alpha);
		}
		/// <summary>
		/// Splits the cells into three bands. Cells before COL * cur_line get the top gradient at
		/// alpha 0.3 and no collider, the next COL * 3 are normal and tappable, and the rest get
		/// the bottom gradient. Example: COL 5 and cur_line 1 give cells 0-4 top, 5-19 visible,
		/// 20-34 bottom. The container then aims at default_y - cur_line * line_interval.
		/// </summary>
		private void SetAlignment(int cur_line)
		{
			this.current_line = cur_line;
			int index = 0;
			while (index < this.COL * cur_line && index < this.contents.Length - 1)
			{
				this.contents[index].SetMaterial(this.gradient_top_material, false);
				this.contents[index].sprite.color = BoxManager.CategoryCharacter.GetSpriteColor(this.contents[index].type, 0.3f);
				index++;
			}
			for (int end = index + this.COL * BoxManager.CategoryCharacter.VALID_LINE; index < end && index < this.contents.Length - 1; index++)
			{
				this.contents[index].SetMaterial(this.normal_material, true);
				this.contents[index].sprite.color = BoxManager.CategoryCharacter.GetSpriteColor(this.contents[index].type, 1f);
			}
			while (index < this.contents.Length - 1)
			{
				this.contents[index].SetMaterial(this.gradient_bottom_material, false);
				this.contents[index].sprite.color = BoxManager.CategoryCharacter.GetSpriteColor(this.contents[index].type, 0.3f);
				index++;
			}
			this.to = new BoxManager.CategoryCharacter.ContainerTo(new Vector2(this.container.transform.localPosition.x, this.default_y - this.current_line * this.line_interval));
		}
		private bool IsValidLowerLine(int line)
		{
			return line - this.current_line >= BoxManager.CategoryCharacter.VALID_LINE;
		}
		/// <summary>
		/// SET slides with the stored row and line_local_interval; UNSET and RESET use line -1 and
		/// offset 0, sending every cell home. Lower rows push cells up, other rows push cells down.
		/// When all cells arrive, RESET becomes SET (the second phase) and UNSET becomes NONE, and
		/// the selection highlight is placed on the selected cell.
		/// </summary>
		private void MoveContens()
		{
			if (this.contents_move_info.state != BoxManager.ContentsMoveInfo.eSTATE.NONE)
			{
				int line = this.contents_move_info.line;
				float offset = this.line_local_interval;
				if (this.contents_move_info.state != BoxManager.ContentsMoveInfo.eSTATE.SET)
				{
					line = -1;
					offset = 0f;
				}
				bool finished = true;
				for (int i = 0; i < this.contents.Length - 1; i++)
				{
					if (this.IsValidLowerLine(this.contents_move_info.line))
					{
						if (!this.contents[i].MoveUp(line, offset))
						{
							finished = false;
						}
					}
					else
					{
						if (!this.contents[i].MoveDown(line, offset))
						{
							finished = false;
						}
					}
				}
				if (finished)
				{
					if (this.contents_move_info.state == BoxManager.ContentsMoveInfo.eSTATE.RESET)
					{
						this.contents_move_info.state = BoxManager.ContentsMoveInfo.eSTATE.SET;
					}
					else
					{
						this.contents_move_info.state = BoxManager.ContentsMoveInfo.eSTATE.NONE;
					}
					if (this.select_character != Character.eTYPE.IGNORE)
					{
						this.select_bg.gameObject.SetActive(true);
						int index = this.dictionary_character_type_to_index[this.select_character];
						this.select_bg.transform.position = this.contents[index].frame_sprite.transform.position;
					}
				}
				// While cells move, the popup cursor follows the selected cell's x every frame.
				if (this.select_character != Character.eTYPE.IGNORE)
				{
					int index = this.dictionary_character_type_to_index[this.select_character];
					this.desc.SetCursor(this.contents[index].frame_sprite.transform.position.x);
				}
			}
		}
	}
	/// <summary>
	/// Item grid, with no scrolling: cells are the authored parts under the category root. Held
	/// items can be tapped to open a popup with a use button; some uses zoom the popup, and
	/// readable items open a paged Word view. Failure texts appear in the same Word popup.
	/// </summary>
	public class CategoryItem : BoxManager.Category
	{
		/// <summary>
		/// Cell index to item; the save-slot view also uses it to match its "item_N" children to
		/// items.
		/// </summary>
		public static readonly Data.eITEM[] tBOX_ITEM_ORDER = new Data.eITEM[]
		{
			Data.eITEM.VASES,
			Data.eITEM.AX,
			Data.eITEM.ROD,
			Data.eITEM.RING,
			Data.eITEM.DAGGER,
			Data.eITEM.DIARY,
			Data.eITEM.FISH_OIL,
			Data.eITEM.FISH_FAT,
			Data.eITEM.FISH_MINI,
			Data.eITEM.DEMON_SUMMON_DOC,
			Data.eITEM.LETTER,
			Data.eITEM.FLINT,
			Data.eITEM.ROPE,
			Data.eITEM.BASEMENT_KEY,
			Data.eITEM.STICK,
			Data.eITEM.BABY_ORNAMENT,
			Data.eITEM.EMERALD_SWORD
		};
		public static int[] tITEM_TO_INDEX = new int[18];
		/// <summary>
		/// Popup for failure texts and for paged reading. ShowWord plays "box_show_word" with a
		/// single text; ShowZoomWord plays "box_show_zoom_word" and shows page zoom_text_index of
		/// the DIARY, DEMON_SUMMON_DOC or LETTER text. HideWord reverses whichever clip zoom_word
		/// says is showing.
		/// </summary>
		public class Word
		{
			public enum eSTATE
			{
				NONE,
				SHOW,
				HIDE
			}
			public BoxManager.CategoryItem.Word.eSTATE state;
			private Animation anim;
			private CustomText desc;
			private SpriteRenderer b_back;
			private Animation next;
			private Animation prev;
			public bool zoom_word;
			private int zoom_text_index;
			private const string ANIM_SHOW_NAME = "box_show_word";
			private const string ANIM_SHOW_ZOOM_NAME = "box_show_zoom_word";
			public Word(GameObject word)
			{
				word.SetActive(true);
				this.anim = word.GetComponent<Animation>();
				this.desc = word.transform.FindChild("prompt/desc").GetComponent<CustomText>();
				this.b_back = word.transform.FindChild("b_back").GetComponent<SpriteRenderer>();
				this.next = word.transform.FindChild("b_next").GetComponent<Animation>();
				this.prev = word.transform.FindChild("b_prev").GetComponent<Animation>();
				this.desc.Init();
				this.desc.Clear(0f);
			}
			public void Update()
			{
				if (this.state == BoxManager.CategoryItem.Word.eSTATE.HIDE && !this.anim.isPlaying)
				{
					this.state = BoxManager.CategoryItem.Word.eSTATE.NONE;
				}
			}
			public bool IsBack(GameObject obj)
			{
				return this.b_back.gameObject == obj;
			}
			public bool IsNext(GameObject obj)
			{
				return this.next.gameObject == obj;
			}
			public bool IsPrev(GameObject obj)
			{
				return this.prev.gameObject == obj;
			}
			public void ShowWord(Item.eUSE_ITEM_RESULT result)
			{
				this.anim.gameObject.SetActive(true);
				this.anim["box_show_word"].time = 0f;
				this.anim["box_show_word"].speed = 1f;
				this.anim.Play("box_show_word");
				this.desc.ReadAll(o.ts.ItemFailed(result), 0.5f, o.ts.ItemFailedSize(result));
				this.state = BoxManager.CategoryItem.Word.eSTATE.SHOW;
			}
			public void ShowZoomWord(Data.eITEM item)
			{
				this.anim.gameObject.SetActive(true);
				this.anim["box_show_zoom_word"].time = 0f;
				this.anim["box_show_zoom_word"].speed = 1f;
				this.anim.Play("box_show_zoom_word");
				this.zoom_text_index = 0;
				this.desc.ReadAll(this.ZoomText(item, this.zoom_text_index), 1f, this.ZoomTextSize(item, this.zoom_text_index));
				this.state = BoxManager.CategoryItem.Word.eSTATE.SHOW;
				this.zoom_word = true;
			}
			public void HideWord()
			{
				string clip = "box_show_word";
				if (this.zoom_word)
				{
					clip = "box_show_zoom_word";
					this.zoom_word = false;
				}
				this.anim[clip].time = this.anim[clip].clip.length;
				this.anim[clip].speed = -1f;
				this.anim.Play(clip);
				this.state = BoxManager.CategoryItem.Word.eSTATE.HIDE;
			}
			/// <summary>
			/// Turns the page only when another exists, and returns whether more pages remain after
			/// the current one; false tells the caller reading is done. Example with 3 pages: at 0
			/// it moves to 1 and returns true, at 1 it moves to 2 and returns false, at 2 it stays
			/// and returns false.
			/// </summary>
			public bool Next(Data.eITEM item)
			{
				if (this.zoom_text_index + 1 < this.ZoomTextLength(item))
				{
					this.zoom_text_index++;
					this.desc.Clear(0f);
					this.desc.ReadAll(this.ZoomText(item, this.zoom_text_index), 1f, this.ZoomTextSize(item, this.zoom_text_index));
					this.next.Play();
					this.SetNextPrev(item);
				}
				return this.zoom_text_index + 1 != this.ZoomTextLength(item);
			}
			/// <summary>
			/// Turns back when not on page 0, and returns whether the view is still past page 0.
			/// </summary>
			public bool Prev(Data.eITEM item)
			{
				if (this.zoom_text_index > 0)
				{
					this.zoom_text_index--;
					this.desc.Clear(0f);
					this.desc.ReadAll(this.ZoomText(item, this.zoom_text_index), 1f, this.ZoomTextSize(item, this.zoom_text_index));
					this.prev.Play();
					this.SetNextPrev(item);
				}
				return this.zoom_text_index != 0;
			}
			/// <summary>
			/// Prev is hidden on the first page and Next on the last.
			/// </summary>
			public void SetNextPrev(Data.eITEM item)
			{
				if (this.zoom_text_index == 0)
				{
					this.prev.gameObject.SetActive(false);
				}
				else
				{
					this.prev.gameObject.SetActive(true);
				}
				if (this.zoom_text_index + 1 < this.ZoomTextLength(item))
				{
					this.next.gameObject.SetActive(true);
				}
				else
				{
					this.next.gameObject.SetActive(false);
				}
			}
			public void Clear()
			{
				this.anim["box_show_word"].time = 0f;
				this.anim["box_show_word"].speed = -1f;
				this.anim.Play("box_show_word");
				this.state = BoxManager.CategoryItem.Word.eSTATE.NONE;
				this.anim.gameObject.SetActive(false);
			}
			/// <summary>
			/// Text source by readable item; other items give "ERROR", and the matching length and
			/// size helpers give 0.
			/// </summary>
			private string ZoomText(Data.eITEM item, int index)
			{
				if (item == Data.eITEM.DIARY)
				{
					return o.ts.DiaryText(index);
				}
				if (item == Data.eITEM.DEMON_SUMMON_DOC)
				{
					return o.ts.DocText(index);
				}
				if (item == Data.eITEM.LETTER)
				{
					return o.ts.LetterText(index);
				}
				return "ERROR";
			}
			private int ZoomTextLength(Data.eITEM item)
			{
				if (item == Data.eITEM.DIARY)
				{
					return o.ts.DiaryTextLength();
				}
				if (item == Data.eITEM.DEMON_SUMMON_DOC)
				{
					return o.ts.DocTextLength();
				}
				if (item == Data.eITEM.LETTER)
				{
					return o.ts.LetterTextLength();
				}
				return 0;
			}
			private float ZoomTextSize(Data.eITEM item, int index)
			{
				if (item == Data.eITEM.DIARY)
				{
					return o.ts.DiaryTextSize(index);
				}
				if (item == Data.eITEM.DEMON_SUMMON_DOC)
				{
					return o.ts.DocTextSize(index);
				}
				if (item == Data.eITEM.LETTER)
				{
					return o.ts.LetterTextSize(index);
				}
				return 0f;
			}
		}
		public const int VALID_LINE = 3;
		public int COL;
		public int LINE;
		/// <summary>
		/// NONE while no popup is open.
		/// </summary>
		private Data.eITEM select_item;
		/// <summary>
		/// The item being read in the Word view; kept apart from select_item because opening the
		/// reader closes the popup, which clears select_item.
		/// </summary>
		private Data.eITEM select_zoom_item;
		private BoxManager.ContentsItem[] contents;
		private BoxManager.ContentsMoveInfo contents_move_info;
		private SpriteRenderer select_bg;
		private BoxManager.CategoryItem.Word failed_word;
		private BoxManager.DescriptionItem desc;
		private float line_local_interval;
		/// <summary>
		/// Base slide distance for the grid while a popup is open; MoveContens adjusts it by row
		/// and zoom.
		/// </summary>
		private const float contents_desc_offset = -7.7f;
		/// <summary>
		/// Set after the last page of a readable item; the next touch or back key in this panel
		/// then calls FinishedRead.
		/// </summary>
		private bool finished_read;
		private Dictionary<Data.eITEM, int> dictionary_item_to_index = new Dictionary<Data.eITEM, int>();
		/// <summary>
		/// 18 slots after NORMAL_END, else 17; the loops cover Length - 1 cells, so EMERALD_SWORD
		/// (table index 16) only gets a live cell after NORMAL_END. Before that, its part is only
		/// fetched through a temporary Contents and hidden. The row pass works as in the character
		/// grid.
		/// </summary>
		public override void Init(BoxManager.eCATEGORY _category, GameObject _root, BoxManager _invoker)
		{
			base.Init(_category, _root, _invoker);
			if (o.d.Achievement(Data.eACHIEVEMENT.NORMAL_END) == 1)
			{
				this.contents = new BoxManager.ContentsItem[18];
			}
			else
			{
				this.contents = new BoxManager.ContentsItem[17];
			}
			float last_y = 0f;
			this.COL = 1;
			for (int i = 0; i < this.contents.Length - 1; i++)
			{
				this.contents[i] = new BoxManager.ContentsItem();
				this.contents[i].Init(this.root, i);
				if (Mathf.Approximately(this.contents[i].default_y, last_y))
				{
					if (this.LINE == 1)
					{
						this.COL++;
					}
				}
				else
				{
					this.LINE++;
					if (this.LINE == 2)
					{
						this.line_local_interval = this.contents[i].frame_sprite.transform.localPosition.y - this.contents[0].frame_sprite.transform.localPosition.y;
					}
					last_y = this.contents[i].default_y;
				}
				this.contents[i].line = this.LINE;
			}
			// All 17 table items go into the dictionary, including the sword when it has no cell.
			for (int i = 0; i < 17; i++)
			{
				this.dictionary_item_to_index.Add(BoxManager.CategoryItem.tBOX_ITEM_ORDER[i], i);
			}
			if (o.d.Achievement(Data.eACHIEVEMENT.NORMAL_END) == 0)
			{
				Contents sword = new Contents();
				sword.Init(this.root, this.dictionary_item_to_index[Data.eITEM.EMERALD_SWORD]);
				sword.frame_sprite.gameObject.SetActive(false);
			}
			// Items with count 0 are tinted black; SearchItemIndex also refuses taps on them.
			for (int i = 0; i < this.contents.Length - 1; i++)
			{
				if (o.d.Item(BoxManager.CategoryItem.tBOX_ITEM_ORDER[i]) == 0)
				{
					this.contents[i].sprite.color = Color.black;
				}
				else
				{
					this.contents[i].sprite.color = Color.white;
				}
			}
			this.select_bg = this.root.transform.FindChild("select_bg").GetComponent<SpriteRenderer>();
			this.desc = new BoxManager.DescriptionItem();
			this.desc.Init(this.root.transform.FindChild("desc").gameObject);
			this.failed_word = new BoxManager.CategoryItem.Word(this.root.transform.FindChild("word").gameObject);
			this.Clear();
		}
		public override void Clear()
		{
			this.select_item = Data.eITEM.NONE;
			this.select_bg.gameObject.SetActive(false);
			this.contents_move_info = new BoxManager.ContentsMoveInfo();
			this.desc.Clear();
			this.failed_word.Clear();
			for (int i = 0; i < this.contents.Length - 1; i++)
			{
				this.contents[i].Clear();
			}
		}
		/// <summary>
		/// False while the reading end is pending or a Word popup is still showing or closing.
		/// </summary>
		public override bool IsPossibleShowInterstitial()
		{
			return !this.finished_read && (this.failed_word == null || this.failed_word.state == BoxManager.CategoryItem.Word.eSTATE.NONE);
		}
		public override void Show()
		{
			this.state = BoxManager.Category.eSTATE.SHOW;
		}
		public override void Hide()
		{
			this.state = BoxManager.Category.eSTATE.HIDE;
		}
		public override void Showing()
		{
			this.root.SetActive(true);
			this.invoker.FinishedShow();
			this.state = BoxManager.Category.eSTATE.RUN;
		}
		public override void Hiding()
		{
			Utils.Log("Hiding: " + this.category);
			this.root.SetActive(false);
			this.invoker.FinishedHide();
			this.state = BoxManager.Category.eSTATE.NONE;
		}
		public override void Running()
		{
			this.desc.Update();
			this.failed_word.Update();
			this.MoveContens();
		}
		/// <summary>
		/// Returns the cell index for a tapped frame only when that item's count is above 0,
		/// otherwise -1.
		/// </summary>
		private int SearchItemIndex(GameObject obj)
		{
			int result = -1;
			for (int i = 0; i < this.contents.Length - 1; i++)
			{
				if (obj == this.contents[i].frame_sprite.gameObject)
				{
					Data.eITEM item = BoxManager.CategoryItem.tBOX_ITEM_ORDER[i];
					if (o.d.Item(item) > 0)
					{
						result = i;
					}
				}
			}
			return result;
		}
		/// <summary>
		/// Calls Item.FinishRead with the item just read, then closes the whole box.
		/// </summary>
		private void FinishedRead()
		{
			this.finished_read = false;
			Item.FinishRead(this.select_zoom_item);
			this.select_zoom_item = Data.eITEM.NONE;
			BoxManager.box.Hide();
			o.sound.BoxOneShot(SoundListener.eBOX_SE.DESIDE);
			o.ui.InitBoxIcon();
		}
		/// <summary>
		/// Priority: a pending end of reading takes any touch; an open Word popup takes back, next
		/// and prev; otherwise the use button, the zoom picture and then the item cells are tried.
		/// </summary>
		public override bool Touched(GameObject obj)
		{
			if (this.finished_read)
			{
				this.FinishedRead();
				return false;
			}
			if (this.failed_word.state != BoxManager.CategoryItem.Word.eSTATE.NONE)
			{
				if (this.failed_word.IsBack(obj))
				{
					this.failed_word.HideWord();
					o.sound.BoxOneShot(SoundListener.eBOX_SE.CURSOR);
					return false;
				}
				if (this.failed_word.IsNext(obj))
				{
					o.sound.BoxOneShot(SoundListener.eBOX_SE.BOOK);
					// Next returning false means the last page was reached; for the three readable
					// items, finished_read is then set so the next touch ends reading.
					if (!this.failed_word.Next(this.select_zoom_item))
					{
						if (this.select_zoom_item == Data.eITEM.DIARY)
						{
							this.finished_read = true;
						}
						else
						{
							if (this.select_zoom_item == Data.eITEM.DEMON_SUMMON_DOC)
							{
								this.finished_read = true;
							}
							else
							{
								if (this.select_zoom_item == Data.eITEM.LETTER)
								{
									this.finished_read = true;
								}
							}
						}
					}
				}
				else
				{
					if (this.failed_word.IsPrev(obj))
					{
						o.sound.BoxOneShot(SoundListener.eBOX_SE.BOOK);
						this.failed_word.Prev(this.select_zoom_item);
					}
				}
			}
			else
			{
				if (this.desc.b_use.gameObject == obj)
				{
					// Use works only in GAME mode, but the touch is consumed in any mode. ZOOM
					// enlarges the popup and re-arms SET so MoveContens recomputes the slide with
					// zoom offsets; OCCUR_EVENT closes the box; other results close the popup and
					// show the result text.
					if (o.d.Mode() == Data.eMODE.GAME)
					{
						Item.eUSE_ITEM_RESULT result = Item.UseItem(this.select_item);
						if (result == Item.eUSE_ITEM_RESULT.ZOOM)
						{
							this.desc.ZoomIn();
							this.contents_move_info.state = BoxManager.ContentsMoveInfo.eSTATE.SET;
							o.sound.BoxOneShot(SoundListener.eBOX_SE.POPUP);
						}
						else
						{
							if (result == Item.eUSE_ITEM_RESULT.OCCUR_EVENT)
							{
								BoxManager.box.Hide();
								o.sound.BoxOneShot(SoundListener.eBOX_SE.DESIDE);
								o.ui.InitBoxIcon();
							}
							else
							{
								if (result == Item.eUSE_ITEM_RESULT.CREATE_FISH_OIL)
								{
									// Indexes 6 and 7 are FISH_OIL and FISH_FAT in
									// tBOX_ITEM_ORDER: the new oil cell turns white and the fat
									// count is refreshed.
									this.contents[6].sprite.color = Color.white;
									this.contents[7].SetItemCount(Data.eITEM.FISH_FAT);
									o.ui.SetInfo(Info.eINFO.ITEM);
									o.sound.BoxOneShot(SoundListener.eBOX_SE.DESIDE);
									this.HideDesc(this.select_item);
									this.failed_word.ShowWord(result);
								}
								else
								{
									this.HideDesc(this.select_item);
									this.failed_word.ShowWord(result);
									o.sound.BoxOneShot(SoundListener.eBOX_SE.ERROR);
								}
							}
						}
					}
					return true;
				}
				if (this.desc.zoom_sprite.gameObject == obj)
				{
					// DEMON_SUMMON_DOC opens its pages only after the TRANSLATION_DOC event;
					// before that, the NEED_TRANSLATION text is shown instead.
					if (this.select_item == Data.eITEM.DEMON_SUMMON_DOC)
					{
						if (o.d.Event(Data.eEVENT.TRANSLATION_DOC) == 1)
						{
							this.failed_word.ShowZoomWord(this.select_item);
							o.sound.BoxOneShot(SoundListener.eBOX_SE.BOOK);
						}
						else
						{
							this.failed_word.ShowWord(Item.eUSE_ITEM_RESULT.NEED_TRANSLATION);
							o.sound.BoxOneShot(SoundListener.eBOX_SE.ERROR);
						}
					}
					else
					{
						this.failed_word.ShowZoomWord(this.select_item);
						o.sound.BoxOneShot(SoundListener.eBOX_SE.BOOK);
					}
					// Remembered before HideDesc clears select_item, since Next, Prev and
					// FinishedRead need it.
					this.select_zoom_item = this.select_item;
					this.HideDesc(this.select_item);
				}
				else
				{
					int index = this.SearchItemIndex(obj);
					if (index != -1)
					{
						Data.eITEM item = BoxManager.CategoryItem.tBOX_ITEM_ORDER[index];
						if (item == this.select_item)
						{
							this.HideDesc(item);
							o.sound.BoxOneShot(SoundListener.eBOX_SE.TAP);
						}
						else
						{
							// Same RESET or SET choice as the character grid: changing to another
							// row first slides everything home.
							int line = index / this.COL + 1;
							if (this.select_item != Data.eITEM.NONE && this.contents[this.dictionary_item_to_index[this.select_item]].line != this.contents[index].line)
							{
								this.ShowDesc(item, BoxManager.ContentsMoveInfo.eSTATE.RESET, line);
							}
							else
							{
								this.ShowDesc(item, BoxManager.ContentsMoveInfo.eSTATE.SET, line);
							}
							o.sound.BoxOneShot(SoundListener.eBOX_SE.TAP);
							this.select_item = item;
							this.select_bg.gameObject.SetActive(false);
						}
						return true;
					}
				}
			}
			return false;
		}
		/// <summary>
		/// Order: end of reading, then the Word popup, then the item popup; false when nothing is
		/// open.
		/// </summary>
		public override bool BackKey()
		{
			if (this.finished_read)
			{
				this.FinishedRead();
				return true;
			}
			if (this.failed_word.state != BoxManager.CategoryItem.Word.eSTATE.NONE)
			{
				this.failed_word.HideWord();
				o.sound.BoxOneShot(SoundListener.eBOX_SE.CURSOR);
				return true;
			}
			if (this.select_item != Data.eITEM.NONE)
			{
				this.HideDesc(this.select_item);
				o.sound.BoxOneShot(SoundListener.eBOX_SE.TAP);
				return true;
			}
			return false;
		}
		/// <summary>
		/// Popup height: rows 1, 2 and 3 all give 0 ((1-1), (2-2) and (3-3) intervals); only rows
		/// past 3 would shift it, by (line - 1) intervals.
		/// </summary>
		private void ShowDesc(Data.eITEM item, BoxManager.ContentsMoveInfo.eSTATE state, int line)
		{
			this.contents_move_info.line = line;
			this.contents_move_info.state = state;
			this.desc.ZoomOff();
			if (line == 3)
			{
				float y = (line - 3) * this.line_local_interval;
				this.desc.Show(item, y);
			}
			else
			{
				if (line == 2)
				{
					float y = (line - 2) * this.line_local_interval;
					this.desc.Show(item, y);
				}
				else
				{
					float y = (line - 1) * this.line_local_interval;
					this.desc.Show(item, y);
				}
			}
			o.sound.BoxOneShot(SoundListener.eBOX_SE.CONTENTS_DESC);
		}
		private void HideDesc(Data.eITEM item)
		{
			if (item != Data.eITEM.NONE)
			{
				this.select_item = Data.eITEM.NONE;
				this.select_bg.gameObject.SetActive(false);
				this.desc.Hide();
				this.contents_move_info.state = BoxManager.ContentsMoveInfo.eSTATE.UNSET;
			}
		}
		/// <summary>
		/// Slide distance per case. Base -7.7; zoom adds -2.6; row 3 adds -2.4 (zoomed or not) and
		/// moves every row up; row 2 adds +2.7 for rows 1-2 and sends lower rows -2.7 (zoomed: +5.3
		/// and -5); row 1 sends lower rows -7.7 (zoomed -10.3). Example: row 2 unzoomed gives -5.0,
		/// so rows 1-2 go to default_y + 5.0 and rows 3+ to default_y - 2.7.
		/// </summary>
		private void MoveContens()
		{
			if (this.contents_move_info.state != BoxManager.ContentsMoveInfo.eSTATE.NONE)
			{
				int line = this.contents_move_info.line;
				float offset = BoxManager.CategoryItem.contents_desc_offset;
				float lower_offset = 0f;
				if (this.desc.zoom)
				{
					offset -= 2.6f;
				}
				if (this.contents_move_info.line == 3)
				{
					if (!this.desc.zoom)
					{
						offset -= 2.4f;
					}
					else
					{
						offset -= 2.4f;
					}
				}
				else
				{
					if (this.contents_move_info.line == 2)
					{
						if (!this.desc.zoom)
						{
							offset += 2.7f;
							lower_offset = -2.7f;
						}
						else
						{
							offset += 5.3f;
							lower_offset = -5f;
						}
					}
				}
				// UNSET and RESET send every cell home: line -1 and both offsets 0.
				if (this.contents_move_info.state != BoxManager.ContentsMoveInfo.eSTATE.SET)
				{
					line = -1;
					offset = 0f;
					lower_offset = 0f;
				}
				bool finished = true;
				for (int i = 0; i < this.contents.Length - 1; i++)
				{
					if (this.contents_move_info.line == 3)
					{
						if (!this.contents[i].MoveUp(line, offset))
						{
							finished = false;
						}
					}
					else
					{
						if (this.contents_move_info.line == 2)
						{
							if (this.contents[i].line <= 2)
							{
								if (!this.contents[i].MoveUp(line, offset))
								{
									finished = false;
								}
							}
							else
							{
								if (!this.contents[i].MoveDown(line, lower_offset))
								{
									finished = false;
								}
							}
						}
						else
						{
							if (!this.contents[i].MoveDown(line, offset))
							{
								finished = false;
							}
						}
					}
				}
				// Same completion rule as the character grid: RESET goes on to SET, anything else
				// ends at NONE, and the highlight lands on the selected cell.
				if (finished)
				{
					if (this.contents_move_info.state == BoxManager.ContentsMoveInfo.eSTATE.RESET)
					{
						this.contents_move_info.state = BoxManager.ContentsMoveInfo.eSTATE.SET;
					}
					else
					{
						this.contents_move_info.state = BoxManager.ContentsMoveInfo.eSTATE.NONE;
					}
					if (this.select_item != Data.eITEM.NONE)
					{
						this.select_bg.gameObject.SetActive(true);
						this.select_bg.transform.position = this.contents[this.dictionary_item_to_index[this.select_item]].frame_sprite.transform.position;
					}
				}
				if (this.select_item != Data.eITEM.NONE)
				{
					this.desc.SetCursor(this.contents[this.dictionary_item_to_index[this.select_item]].frame_sprite.transform.position.x);
				}
			}
		}
	}
	/// <summary>
	/// Key panel: one row per key with a progress gauge. Selecting a row opens KeyDesc and
	/// HintContents for that key; hints can be opened through a video prompt or, when o.d.steam is
	/// set, a timed unlock. After NORMAL_END a seventh row exists, and b_updown switches between
	/// rows 1-6 and 2-7.
	/// </summary>
	public class CategoryKey : BoxManager.Category
	{
		/// <summary>
		/// Prompt offering to open a hint. ShowVideo plays "video_prompt_show" at double speed and
		/// HideVideo reverses it; Update deactivates the prompt when the reverse clip stops. With
		/// o.d.steam set, the play button sprite and the text are swapped.
		/// </summary>
		public class Video
		{
			public enum eSTATE
			{
				NONE,
				SHOW,
				HIDE
			}
			public BoxManager.CategoryKey.Video.eSTATE state;
			private Animation anim;
			private CustomText desc;
			private SpriteRenderer b_play;
			private SpriteRenderer b_cancel;
			public Video(GameObject video_area)
			{
				video_area.SetActive(true);
				this.anim = video_area.GetComponent<Animation>();
				this.desc = video_area.transform.FindChild("prompt/desc").GetComponent<CustomText>();
				this.b_play = video_area.transform.FindChild("b_play").GetComponent<SpriteRenderer>();
				if (o.d.steam)
				{
					this.b_play.sprite = o.ui._box.hint_open;
				}
				this.b_cancel = video_area.transform.FindChild("b_cancel").GetComponent<SpriteRenderer>();
				this.desc.Init();
				this.desc.Clear(0f);
				this.Clear();
			}
			public void Update()
			{
				if (this.state == BoxManager.CategoryKey.Video.eSTATE.HIDE && !this.anim.isPlaying)
				{
					this.state = BoxManager.CategoryKey.Video.eSTATE.NONE;
					this.anim.gameObject.SetActive(false);
				}
			}
			public bool IsPlay(GameObject obj)
			{
				return this.b_play.gameObject == obj;
			}
			public bool IsCancel(GameObject obj)
			{
				return this.b_cancel.gameObject == obj;
			}
			public void ShowVideo()
			{
				this.anim.gameObject.SetActive(true);
				this.anim["video_prompt_show"].time = 0f;
				this.anim["video_prompt_show"].speed = 2f;
				this.anim.Play();
				if (!o.d.steam)
				{
					this.desc.ReadAll(o.ts.VideoDesc(), 0.5f, o.ts.VideoDescSize());
				}
				else
				{
					this.desc.ReadAll(o.ts.SteamText(TextSet.SteamData.eTYPE.HINT_PROMPT), 0.5f, o.ts.SteamTextSize(TextSet.SteamData.eTYPE.HINT_PROMPT));
				}
				this.state = BoxManager.CategoryKey.Video.eSTATE.SHOW;
			}
			public void HideVideo()
			{
				this.anim["video_prompt_show"].time = this.anim.clip.length;
				this.anim["video_prompt_show"].speed = -2f;
				this.anim.Play();
				this.state = BoxManager.CategoryKey.Video.eSTATE.HIDE;
			}
			public void Clear()
			{
				this.anim.gameObject.SetActive(false);
				this.state = BoxManager.CategoryKey.Video.eSTATE.NONE;
			}
		}
		/// <summary>
		/// One key row: name, percentage and a gauge held on a frozen frame of "box_gauge".
		/// </summary>
		public class KeyContents
		{
			public Data.eKEY key;
			public GameObject contents;
			private CustomText name;
			private CustomText per;
			private Animation gauge;
			public KeyContents(GameObject obj, Data.eKEY _key)
			{
				this.key = _key;
				this.contents = obj;
				this.name = this.contents.transform.FindChild("name").GetComponent<CustomText>();
				this.per = this.contents.transform.FindChild("per").GetComponent<CustomText>();
				this.gauge = this.contents.transform.FindChild("per_frame").GetComponent<Animation>();
				this.name.Init();
				this.name.Clear(0f);
				this.per.Init();
				this.per.Clear(0f);
				this.gauge.Stop();
			}
			public void Show()
			{
				// The percentage is divided as an int before the cast, so 57 gives time 5.0 and
				// 100 gives 10.0; speed 0 holds the gauge on that frame.
				this.gauge["box_gauge"].time = (float)(o.d.Key(this.key) / 10);
				this.gauge["box_gauge"].speed = 0f;
				this.gauge.Play("box_gauge");
				this.per.ReadAll(o.d.Key(this.key) + "%", 0f, 0f);
				this.name.ReadAll(o.ts.KeyText(this.key), 0f, o.ts.KeyTextSize(this.key));
				this.Set();
			}
			/// <summary>
			/// While WITCH_TREASURE is below 100, every key except WELL and WITCH_TREASURE is
			/// dimmed to 0.2 and its collider turned off.
			/// </summary>
			private void Set()
			{
				if (this.key != Data.eKEY.WELL && this.key != Data.eKEY.WITCH_TREASURE && o.d.Key(Data.eKEY.WITCH_TREASURE) < 100)
				{
					SpriteRenderer spriteRenderer = this.contents.transform.FindChild("icon").GetComponent<SpriteRenderer>();
					spriteRenderer.color = Utils.Alpha(spriteRenderer.color, 0.2f);
					spriteRenderer = this.contents.GetComponent<SpriteRenderer>();
					spriteRenderer.color = Utils.Alpha(spriteRenderer.color, 0.2f);
					spriteRenderer = this.gauge.GetComponent<SpriteRenderer>();
					spriteRenderer.color = Utils.Alpha(spriteRenderer.color, 0.2f);
					this.name.SetColor(Utils.Alpha(this.name._text_mesh.color, 0.2f));
					this.per.SetColor(Utils.Alpha(this.per._text_mesh.color, 0.2f));
					BoxCollider2D collider = this.contents.GetComponent<BoxCollider2D>();
					collider.enabled = false;
				}
			}
			public void SetCollider(bool enabled)
			{
				BoxCollider2D collider = this.contents.GetComponent<BoxCollider2D>();
				collider.enabled = enabled;
			}
		}
		/// <summary>
		/// One hint row. Outside OPEN, the state's int value is used as the frame time in
		/// "box_hint_parts" (SHOW 1 s, UNOPENED_VIDEO 2 s, and so on), so reordering eSTATE changes
		/// the poses. OPEN plays the open clip, and Update turns it into SHOW when that clip stops.
		/// </summary>
		public class HintParts
		{
			public enum eSTATE
			{
				NONE,
				SHOW,
				UNOPENED_VIDEO,
				UNOPENED,
				HIDDEN,
				OPEN,
				SHOW_CLEAR
			}
			public BoxManager.CategoryKey.HintParts.eSTATE state = BoxManager.CategoryKey.HintParts.eSTATE.SHOW;
			public Animation root;
			private CustomText text;
			private Data.eEVENT hint;
			private BoxCollider2D collider;
			private const string ANIM_SHOW = "box_hint_parts";
			private const string ANIM_OPEN = "box_hint_parts_open";
			public HintParts(GameObject obj)
			{
				this.root = obj.GetComponent<Animation>();
				this.collider = this.root.GetComponent<BoxCollider2D>();
				this.text = this.root.transform.FindChild("text").GetComponent<CustomText>();
				this.text.Init();
			}
			public void Update()
			{
				if (this.state == BoxManager.CategoryKey.HintParts.eSTATE.OPEN && !this.root.isPlaying)
				{
					this.Set(BoxManager.CategoryKey.HintParts.eSTATE.SHOW, this.hint);
				}
			}
			public void Set(BoxManager.CategoryKey.HintParts.eSTATE s, Data.eEVENT _hint)
			{
				this.state = s;
				this.hint = _hint;
				if (this.state == BoxManager.CategoryKey.HintParts.eSTATE.OPEN)
				{
					this.root["box_hint_parts_open"].time = 0f;
					this.root["box_hint_parts_open"].speed = 1f;
					this.root.Play("box_hint_parts_open");
				}
				else
				{
					this.root["box_hint_parts"].time = (float)this.state;
					this.root["box_hint_parts"].speed = 0f;
					this.root.Play("box_hint_parts");
				}
				this.SetText(this.state, this.hint);
			}
			/// <summary>
			/// Visible states turn the collider on and set text: the hint text for SHOW and
			/// SHOW_CLEAR, fixed words for UNOPENED, UNOPENED_VIDEO and HIDDEN. NONE and OPEN turn
			/// the collider off and show three spaces.
			/// </summary>
			public void SetText(BoxManager.CategoryKey.HintParts.eSTATE s, Data.eEVENT hint)
			{
				this.collider.enabled = true;
				this.text.Clear(0f);
				if (s == BoxManager.CategoryKey.HintParts.eSTATE.SHOW || s == BoxManager.CategoryKey.HintParts.eSTATE.SHOW_CLEAR)
				{
					this.text.ReadAll(o.ts.HintText(hint), 0.5f, o.ts.HintTextSize(hint));
					return;
				}
				if (s == BoxManager.CategoryKey.HintParts.eSTATE.UNOPENED)
				{
					this.text.ReadAll("UNOPENED", 0.5f, 0f);
					return;
				}
				if (s == BoxManager.CategoryKey.HintParts.eSTATE.UNOPENED_VIDEO)
				{
					this.text.ReadAll("UNOPENED", 0.5f, 0f);
					return;
				}
				if (s == BoxManager.CategoryKey.HintParts.eSTATE.HIDDEN)
				{
					this.text.ReadAll("HIDDEN", 0.5f, 0f);
					return;
				}
				this.collider.enabled = false;
				this.text.ReadAll("   ", 0f, 0f);
			}
		}
		/// <summary>
		/// Hint list for current_key, VALID_LINE rows at a time, scrolled by top_hint. States:
		/// NONE, then Show gives SHOW. Changing key while open gives HIDE (reverse at -3); when
		/// that stops the rows refill and play forward as SHOWING, then SHOW. End reverses into
		/// END, and NONE follows once the clip is back at its start.
		/// </summary>
		public class HintContents
		{
			public class ContainerTo
			{
				public Vector2 pos;
				public ContainerTo(Vector2 p)
				{
					this.pos = p;
				}
			}
			public enum eSTATE
			{
				NONE,
				SHOW,
				HIDE,
				SHOWING,
				END
			}
			public GameObject contents;
			public BoxManager.CategoryKey.HintContents.eSTATE state;
			public Data.eKEY current_key;
			public List<BoxManager.CategoryKey.HintParts> hint_parts = new List<BoxManager.CategoryKey.HintParts>();
			public SpriteRenderer hint_eye;
			public SpriteRenderer b_down;
			public SpriteRenderer b_up;
			/// <summary>
			/// Row of the first unopened hint offered for opening; ShowHintParts sets it and
			/// OpenHint uses it.
			/// </summary>
			public int unopened_hint;
			private Animation root;
			private Animation anim_b_down;
			private Animation anim_b_up;
			private CustomText timer;
			private const int VALID_LINE = 5;
			private int top_hint;
			private float line_interval;
			private float default_y;
			private BoxManager.CategoryKey.HintContents.ContainerTo to;
			/// <summary>
			/// Rows are the children named "hint_1" up to "hint_" + childCount, missing names
			/// skipped; at least two must exist, since the row spacing is measured in world space
			/// from the first two. The timer label is used only when o.d.steam is set.
			/// </summary>
			public HintContents(GameObject obj)
			{
				this.root = obj.GetComponent<Animation>();
				this.contents = this.root.transform.FindChild("contents").gameObject;
				this.hint_eye = this.root.transform.FindChild("eye").GetComponent<SpriteRenderer>();
				this.b_down = this.root.transform.FindChild("b_down").GetComponent<SpriteRenderer>();
				this.b_up = this.root.transform.FindChild("b_up").GetComponent<SpriteRenderer>();
				this.anim_b_down = this.b_down.GetComponent<Animation>();
				this.anim_b_up = this.b_up.GetComponent<Animation>();
				// The row list is still empty here, so this only sets the eye sprite.
				this.SetHintVisibility(1);
				this.hint_eye.gameObject.SetActive(false);
				for (int count = this.contents.transform.childCount, index = 0; index < count; index++)
				{
					Transform row = this.contents.transform.FindChild("hint_" + (index + 1));
					if (row != null)
					{
						this.hint_parts.Add(new BoxManager.CategoryKey.HintParts(row.gameObject));
					}
				}
				this.line_interval = this.hint_parts[1].root.transform.position.y - this.hint_parts[0].root.transform.position.y;
				this.default_y = this.contents.transform.position.y;
				this.timer = this.root.transform.FindChild("timer").GetComponent<CustomText>();
				if (!o.d.steam)
				{
					this.timer.gameObject.SetActive(false);
				}
				else
				{
					this.timer.Init();
					this.timer.SetTiming(null, 0.1f, 0.3f, -1f);
					if (o.d.SteamIsValidOpenHint())
					{
						this.timer.Clear(0f);
					}
					else
					{
						int time = o.d.SteamTimeReminder();
						this.timer.ReadAll("TIME " + Utils.SecToMinute(time), 0f, 0f);
					}
				}
				this.Clear();
			}
			public void Clear()
			{
				this.contents.transform.position = new Vector3(this.contents.transform.position.x, this.default_y, this.contents.transform.position.z);
				this.top_hint = 0;
				this.to = null;
				this.anim_b_up.Stop();
				this.anim_b_down.Stop();
				this.current_key = Data.eKEY.MAX;
				this.state = BoxManager.CategoryKey.HintContents.eSTATE.NONE;
				this.root.gameObject.SetActive(false);
				this.SetUpDownButtonVisibility(false);
			}
			/// <summary>
			/// HIDE refills rows for the new key once the reverse clip stops; END deactivates once
			/// normalizedTime is back at 0; SHOW updates rows, scroll and timer; SHOWING waits for
			/// the forward clip and then shows the scroll buttons.
			/// </summary>
			public void Update()
			{
				if (this.state == BoxManager.CategoryKey.HintContents.eSTATE.HIDE)
				{
					if (!this.root.isPlaying)
					{
						this.SetContentsVisibility(true, 0f);
						this.ShowHintParts(this.current_key);
						this.state = BoxManager.CategoryKey.HintContents.eSTATE.SHOWING;
					}
				}
				else
				{
					if (this.state == BoxManager.CategoryKey.HintContents.eSTATE.END)
					{
						if (this.root["box_hint"].normalizedTime <= 0f)
						{
							this.root.gameObject.SetActive(false);
							this.state = BoxManager.CategoryKey.HintContents.eSTATE.NONE;
						}
					}
					else
					{
						if (this.state == BoxManager.CategoryKey.HintContents.eSTATE.SHOW)
						{
							for (int i = 0; i < this.hint_parts.Count; i++)
							{
								this.hint_parts[i].Update();
							}
							if (this.to != null)
							{
								this.contents.transform.position = Vector2.MoveTowards(this.contents.transform.position, this.to.pos, 0.5f);
								if (!this.anim_b_up.isPlaying && !this.anim_b_down.isPlaying && Utils.Approximately(this.contents.transform.position, this.to.pos))
								{
									this.to = null;
									this.SetUpDownButtonVisibility(true);
								}
							}
							// With o.d.steam set: once opening becomes allowed and the timer still
							// shows text, the timer is cleared and the rows rebuilt so the first
							// unopened hint becomes openable; until then the countdown text is
							// rewritten every frame.
							if (o.d.steam)
							{
								if (o.d.SteamIsValidOpenHint())
								{
									if (this.timer._text_mesh.text != string.Empty)
									{
										this.timer.Clear(0f);
										this.Refresh();
									}
								}
								else
								{
									int time = o.d.SteamTimeReminder();
									this.timer.ReadAll("TIME " + Utils.SecToMinute(time), 0f, 0f);
								}
							}
						}
						else
						{
							if (this.state == BoxManager.CategoryKey.HintContents.eSTATE.SHOWING)
							{
								if (!this.root.isPlaying)
								{
									this.SetUpDownButtonVisibility(true);
									this.state = BoxManager.CategoryKey.HintContents.eSTATE.SHOW;
								}
							}
						}
					}
				}
			}
			/// <summary>
			/// Refuses, returning false, while a scroll button clip plays. From NONE it opens
			/// straight to SHOW for the key. From any other state it clears the shown texts (eye
			/// open), resets the scroll, reverses the panel and waits in HIDE; Update fills in the
			/// new key after.
			/// </summary>
			public bool Show(Data.eKEY key)
			{
				if (!this.anim_b_up.isPlaying && !this.anim_b_down.isPlaying)
				{
					if (this.state == BoxManager.CategoryKey.HintContents.eSTATE.NONE)
					{
						this.root.gameObject.SetActive(true);
						this.SetContentsVisibility(true, this.root["box_hint"].time);
						this.state = BoxManager.CategoryKey.HintContents.eSTATE.SHOW;
						this.current_key = key;
						this.ShowHintParts(key);
						this.SetUpDownButtonVisibility(true);
					}
					else
					{
						if (o.d.hint_eye == 1)
						{
							int length = o.d.GetHintLength(this.current_key);
							for (int i = 0; i < length; i++)
							{
								this.hint_parts[i].SetText(BoxManager.CategoryKey.HintParts.eSTATE.NONE, Data.eEVENT.NONE);
							}
						}
						this.current_key = key;
						this.top_hint = 0;
						this.contents.transform.position = new Vector3(this.contents.transform.position.x, this.default_y, this.contents.transform.position.z);
						this.SetContentsVisibility(false, this.root["box_hint"].time);
						this.state = BoxManager.CategoryKey.HintContents.eSTATE.HIDE;
						this.SetUpDownButtonVisibility(false);
					}
					return true;
				}
				return false;
			}
			/// <summary>
			/// Reverses from the current clip time, or from the full length when the time is 0,
			/// then waits in END; current_key becomes MAX, which the panel treats as no key.
			/// </summary>
			public void End()
			{
				if (o.d.hint_eye == 1)
				{
					int length = o.d.GetHintLength(this.current_key);
					for (int i = 0; i < length; i++)
					{
						this.hint_parts[i].SetText(BoxManager.CategoryKey.HintParts.eSTATE.NONE, Data.eEVENT.NONE);
					}
				}
				this.top_hint = 0;
				this.contents.transform.position = new Vector3(this.contents.transform.position.x, this.default_y, this.contents.transform.position.z);
				if (this.root["box_hint"].time > 0f)
				{
					this.SetContentsVisibility(false, this.root["box_hint"].time);
				}
				else
				{
					this.SetContentsVisibility(false, this.root["box_hint"].length);
				}
				this.state = BoxManager.CategoryKey.HintContents.eSTATE.END;
				this.current_key = Data.eKEY.MAX;
			}
			/// <summary>
			/// Marks the offered hint as opened and plays its open clip. Three hints also set a
			/// related event (AX_WOODCUTTER sets MOUSE_WHERE_FROM, PILLER_ROOM sets itself,
			/// STORAGE_FROM_STAIRS sets TOUCH_LIGHT_TO_STORAGE). With o.d.steam set, the unlock
			/// time is renewed and the countdown redrawn.
			/// </summary>
			public void OpenHint()
			{
				Data.eEVENT hint_event = o.d.GetHint(this.current_key, this.unopened_hint);
				o.d.SetHint(1, hint_event);
				this.hint_parts[this.unopened_hint].Set(BoxManager.CategoryKey.HintParts.eSTATE.OPEN, hint_event);
				if (hint_event == Data.eEVENT.AX_WOODCUTTER)
				{
					o.d.SetEvent(1, Data.eEVENT.MOUSE_WHERE_FROM, true);
				}
				else
				{
					if (hint_event == Data.eEVENT.PILLER_ROOM)
					{
						o.d.SetEvent(1, Data.eEVENT.PILLER_ROOM, true);
					}
					else
					{
						if (hint_event == Data.eEVENT.STORAGE_FROM_STAIRS)
						{
							o.d.SetEvent(1, Data.eEVENT.TOUCH_LIGHT_TO_STORAGE, true);
						}
					}
				}
				if (o.d.steam)
				{
					o.d.SteamUpdateHintTime();
					int time = o.d.SteamTimeReminder();
					this.timer.ReadAll("TIME " + Utils.SecToMinute(time), 0f, 0f);
				}
			}
			/// <summary>
			/// Checks only the visible window top_hint to top_hint + 4 and returns that row's
			/// event; hint_parts must therefore hold at least top_hint + 5 rows.
			/// </summary>
			public Data.eEVENT TouchedHint(GameObject obj)
			{
				for (int i = this.top_hint; i < this.top_hint + VALID_LINE; i++)
				{
					if (this.hint_parts[i].root.gameObject == obj)
					{
						return o.d.GetHint(this.current_key, i);
					}
				}
				return Data.eEVENT.NONE;
			}
			/// <summary>
			/// The eye only plays a sound here. Down scrolls while top_hint &lt; length - 5 (length
			/// 8 allows top_hint up to 3) and up while top_hint &gt; 0; both need no scroll in
			/// progress, dim the other button and rebuild the rows for the new window.
			/// </summary>
			public bool Touched(GameObject obj)
			{
				if (this.hint_eye.gameObject == obj)
				{
					o.sound.BoxOneShot(SoundListener.eBOX_SE.DESIDE);
					return true;
				}
				if (this.b_down.gameObject == obj)
				{
					int length = o.d.GetHintLength(this.current_key);
					if (this.to == null && this.top_hint < length - VALID_LINE)
					{
						this.anim_b_down.Play();
						this.b_up.color = Utils.Alpha(this.b_up.color, 0.1f);
						this.top_hint++;
						this.to = new BoxManager.CategoryKey.HintContents.ContainerTo(new Vector2(this.contents.transform.position.x, this.default_y - this.top_hint * this.line_interval));
						this.ShowHintParts(this.current_key);
						o.sound.BoxOneShot(SoundListener.eBOX_SE.CURSOR);
						return true;
					}
				}
				else
				{
					if (this.b_up.gameObject == obj && this.to == null && this.top_hint > 0)
					{
						this.anim_b_up.Play();
						this.b_down.color = Utils.Alpha(this.b_down.color, 0.1f);
						this.top_hint--;
						this.to = new BoxManager.CategoryKey.HintContents.ContainerTo(new Vector2(this.contents.transform.position.x, this.default_y - this.top_hint * this.line_interval));
						this.ShowHintParts(this.current_key);
						o.sound.BoxOneShot(SoundListener.eBOX_SE.CURSOR);
						return true;
					}
				}
				return false;
			}
			public void Refresh()
			{
				this.ShowHintParts(this.current_key);
			}
			/// <summary>
			/// Flips the stored eye flag between 1 and 0 and redraws the rows.
			/// </summary>
			private void ReversalHintEye()
			{
				o.d.SetHintEye((o.d.hint_eye != 1) ? 1 : 0);
				this.SetHintVisibility(o.d.hint_eye);
			}
			private void SetHintVisibility(int visibilty)
			{
				if (visibilty == 1)
				{
					this.hint_eye.sprite = o.ui._box.eye_open;
					this.ShowHintParts(this.current_key);
				}
				else
				{
					this.hint_eye.sprite = o.ui._box.eye_close;
					this.ShowHintParts(this.current_key);
				}
			}
			/// <summary>
			/// Plays the panel's default clip from the given time, forward at 1.5x or backward at
			/// 3x.
			/// </summary>
			private void SetContentsVisibility(bool visiblity, float time)
			{
				if (visiblity)
				{
					this.root["box_hint"].time = time;
					this.root["box_hint"].speed = 1.5f;
					this.root.Play();
				}
				else
				{
					this.root["box_hint"].time = time;
					this.root["box_hint"].speed = -3f;
					this.root.Play();
				}
			}
			/// <summary>
			/// Eye open and HINT help seen: visible rows show opened hints (SHOW_CLEAR once their
			/// event is done), the first unopened hint in the whole list as UNOPENED_VIDEO when a
			/// video is loaded or opening is allowed, and later ones as UNOPENED. An unopened hint
			/// above the window still uses up that first slot. Eye closed: visible rows show
			/// HIDDEN.
			/// </summary>
			private void ShowHintParts(Data.eKEY key)
			{
				int hintLength = o.d.GetHintLength(key);
				if (o.d.hint_eye == 1)
				{
					bool first_unopened = true;
					bool valid_open = false;
					if (o.d.steam)
					{
						valid_open = o.d.SteamIsValidOpenHint();
					}
					for (int i = 0; i < this.hint_parts.Count; i++)
					{
						if (o.d.Help(Data.eHELP.HINT) == 1 && i < hintLength && this.top_hint <= i && this.top_hint + VALID_LINE > i)
						{
							Data.eEVENT hint_event = o.d.GetHint(key, i);
							if (o.d.Hint(hint_event) == 1)
							{
								if (o.d.Event(hint_event) == 1)
								{
									this.hint_parts[i].Set(BoxManager.CategoryKey.HintParts.eSTATE.SHOW_CLEAR, hint_event);
								}
								else
								{
									this.hint_parts[i].Set(BoxManager.CategoryKey.HintParts.eSTATE.SHOW, hint_event);
								}
							}
							else
							{
								if (first_unopened && (o.complete_load_video || (o.d.steam && valid_open)))
								{
									this.hint_parts[i].Set(BoxManager.CategoryKey.HintParts.eSTATE.UNOPENED_VIDEO, hint_event);
									first_unopened = false;
									this.unopened_hint = i;
								}
								else
								{
									this.hint_parts[i].Set(BoxManager.CategoryKey.HintParts.eSTATE.UNOPENED, hint_event);
								}
							}
						}
						else
						{
							if (i < hintLength)
							{
								Data.eEVENT hint_event = o.d.GetHint(key, i);
								if (o.d.Hint(hint_event) == 0 && first_unopened)
								{
									first_unopened = false;
								}
							}
							this.hint_parts[i].Set(BoxManager.CategoryKey.HintParts.eSTATE.NONE, Data.eEVENT.NONE);
						}
					}
					return;
				}
				for (int j = 0; j < this.hint_parts.Count; j++)
				{
					if (j < hintLength && this.top_hint <= j && this.top_hint + VALID_LINE > j)
					{
						this.hint_parts[j].Set(BoxManager.CategoryKey.HintParts.eSTATE.HIDDEN, Data.eEVENT.NONE);
					}
					else
					{
						this.hint_parts[j].Set(BoxManager.CategoryKey.HintParts.eSTATE.NONE, Data.eEVENT.NONE);
					}
				}
			}
			/// <summary>
			/// Buttons show only after HINT help and when more than 5 hints exist; then the end
			/// reached is dimmed, bottom checked first. Otherwise both are invisible.
			/// </summary>
			private void SetUpDownButtonVisibility(bool visible)
			{
				int hintLength = o.d.GetHintLength(this.current_key);
				if (o.d.Help(Data.eHELP.HINT) == 1 && visible && hintLength > VALID_LINE)
				{
					this.b_up.color = Color.white;
					this.b_down.color = Color.white;
					if (this.top_hint == hintLength - VALID_LINE)
					{
						this.b_down.color = Utils.Alpha(this.b_down.color, 0.1f);
					}
					else
					{
						if (this.top_hint == 0)
						{
							this.b_up.color = Utils.Alpha(this.b_up.color, 0.1f);
						}
					}
				}
				else
				{
					this.b_up.color = Utils.Alpha(this.b_up.color, 0f);
					this.b_down.color = Utils.Alpha(this.b_down.color, 0f);
				}
			}
		}
		/// <summary>
		/// Key text panel with the key's icon as background; uses "box_key_desc" at speed ±1 with
		/// the same HIDE, SHOWING, SHOW and END flow as HintContents. Switching keys reverses the
		/// panel, and Update then loads the new text and icon and plays it forward.
		/// </summary>
		public class KeyDesc
		{
			public class ContainerTo
			{
				public Vector2 pos;
				public ContainerTo(Vector2 p)
				{
					this.pos = p;
				}
			}
			public enum eSTATE
			{
				NONE,
				SHOW,
				HIDE,
				SHOWING,
				END
			}
			private Animation root;
			private GameObject contents;
			public BoxManager.CategoryKey.KeyDesc.eSTATE state;
			private SpriteRenderer bg;
			private CustomText text;
			private Data.eKEY current_key;
			public KeyDesc(GameObject obj)
			{
				this.root = obj.GetComponent<Animation>();
				this.bg = this.root.transform.FindChild("bg").GetComponent<SpriteRenderer>();
				this.text = this.root.transform.FindChild("text").GetComponent<CustomText>();
				this.text.Init();
				this.text.SetTiming(null, 0.1f, 0.3f, -1f);
				this.Clear();
			}
			public void Clear()
			{
				this.state = BoxManager.CategoryKey.KeyDesc.eSTATE.NONE;
				this.text.Clear(0f);
				this.current_key = Data.eKEY.MAX;
				this.root.gameObject.SetActive(false);
			}
			public void Update()
			{
				if (this.state == BoxManager.CategoryKey.KeyDesc.eSTATE.HIDE)
				{
					if (!this.root.isPlaying)
					{
						this.text.ReadAll(o.ts.KeyDescText((int)this.current_key), 1f, o.ts.KeyDescSize());
						this.bg.sprite = o.ui._box.key_icon_sprite[(int)this.current_key];
						this.SetContentsVisibility(true, 0f);
						this.state = BoxManager.CategoryKey.KeyDesc.eSTATE.SHOWING;
					}
				}
				else
				{
					if (this.state == BoxManager.CategoryKey.KeyDesc.eSTATE.SHOW)
					{
						return;
					}
					if (this.state == BoxManager.CategoryKey.KeyDesc.eSTATE.END)
					{
						if (this.root["box_key_desc"].normalizedTime <= 0f)
						{
							this.root.gameObject.SetActive(false);
							this.state = BoxManager.CategoryKey.KeyDesc.eSTATE.NONE;
						}
					}
					else
					{
						if (this.state == BoxManager.CategoryKey.KeyDesc.eSTATE.SHOWING && !this.root.isPlaying)
						{
							this.state = BoxManager.CategoryKey.KeyDesc.eSTATE.SHOW;
						}
					}
				}
			}
			/// <summary>
			/// From NONE the panel opens at once; in any other state it reverses first and the new
			/// key's text is filled in by Update after the clip stops.
			/// </summary>
			public void Show(Data.eKEY key)
			{
				this.current_key = key;
				if (this.state == BoxManager.CategoryKey.KeyDesc.eSTATE.NONE)
				{
					this.root.gameObject.SetActive(true);
					this.SetContentsVisibility(true, 0f);
					this.bg.sprite = o.ui._box.key_icon_sprite[(int)key];
					this.text.ReadAll(o.ts.KeyDescText((int)key), 1f, o.ts.KeyDescSize());
					this.state = BoxManager.CategoryKey.KeyDesc.eSTATE.SHOW;
					return;
				}
				this.SetContentsVisibility(false, this.root["box_key_desc"].time);
				this.text.Clear(0f);
				this.state = BoxManager.CategoryKey.KeyDesc.eSTATE.HIDE;
			}
			/// <summary>
			/// Reverses from the current time, or from the full length when the time is 0;
			/// current_key is kept until Clear.
			/// </summary>
			public void End()
			{
				if (this.root["box_key_desc"].time > 0f)
				{
					this.SetContentsVisibility(false, this.root["box_key_desc"].time);
				}
				else
				{
					this.SetContentsVisibility(false, this.root["box_key_desc"].length);
				}
				this.state = BoxManager.CategoryKey.KeyDesc.eSTATE.END;
			}
			private void SetContentsVisibility(bool visiblity, float time)
			{
				if (visiblity)
				{
					this.root["box_key_desc"].time = time;
					this.root["box_key_desc"].speed = 1f;
					this.root.Play();
				}
				else
				{
					this.root["box_key_desc"].time = time;
					this.root["box_key_desc"].speed = -1f;
					this.root.Play();
				}
			}
		}
		public class ContainerTo
		{
			public Vector2 pos;
			public ContainerTo(Vector2 p)
			{
				this.pos = p;
			}
		}
		private GameObject contents;
		private BoxManager.CategoryKey.KeyContents[] key_contents;
		private BoxManager.CategoryKey.HintContents hint_contents;
		private BoxManager.CategoryKey.KeyDesc key_desc;
		private BoxManager.CategoryKey.Video video;
		private SpriteRenderer select_bg;
		private Animation b_updown;
		private SpriteRenderer b_updown_sprite;
		/// <summary>
		/// WITCH_TREASURE while rows 1-6 are shown, SWORD while scrolled to rows 2-7.
		/// </summary>
		private Data.eKEY bottom_key;
		private BoxManager.CategoryKey.ContainerTo to;
		/// <summary>
		/// Scroll height used when showing rows 2-7.
		/// </summary>
		private float key_interval = 3.2f;
		private float default_y;
		/// <summary>
		/// Row i is bound to key (Data.eKEY)i through "parts_" + (i + 1), so Select can index rows
		/// by the key's value. Before NORMAL_END, row 7 and the toggle are hidden; after it, row 7
		/// starts without a collider.
		/// </summary>
		public override void Init(BoxManager.eCATEGORY _category, GameObject _root, BoxManager _invoker)
		{
			base.Init(_category, _root, _invoker);
			this.contents = _root.transform.FindChild("contents").gameObject;
			if (o.d.Achievement(Data.eACHIEVEMENT.NORMAL_END) == 1)
			{
				this.key_contents = new BoxManager.CategoryKey.KeyContents[7];
			}
			else
			{
				this.key_contents = new BoxManager.CategoryKey.KeyContents[6];
			}
			for (int i = 0; i < this.key_contents.Length; i++)
			{
				this.key_contents[i] = new BoxManager.CategoryKey.KeyContents(this.contents.transform.FindChild("parts_" + (i + 1)).gameObject, (Data.eKEY)i);
			}
			this.b_updown = _root.transform.FindChild("b_updown").GetComponent<Animation>();
			this.b_updown_sprite = this.b_updown.GetComponent<SpriteRenderer>();
			if (o.d.Achievement(Data.eACHIEVEMENT.NORMAL_END) == 0)
			{
				this.contents.transform.FindChild("parts_" + 7).gameObject.SetActive(false);
				this.b_updown.gameObject.SetActive(false);
			}
			else
			{
				this.key_contents[6].SetCollider(false);
			}
			this.hint_contents = new BoxManager.CategoryKey.HintContents(_root.transform.FindChild("hint").gameObject);
			this.key_desc = new BoxManager.CategoryKey.KeyDesc(_root.transform.FindChild("desc").gameObject);
			this.select_bg = this.contents.transform.FindChild("select_bg").GetComponent<SpriteRenderer>();
			this.video = new BoxManager.CategoryKey.Video(_root.transform.FindChild("video").gameObject);
		}
		/// <summary>
		/// Returns to rows 1-6 and closes every popup; the toggle reset only applies when the
		/// toggle is active.
		/// </summary>
		public override void Clear()
		{
			this.contents.transform.localPosition = new Vector3(0f, 0f, 0f);
			this.hint_contents.Clear();
			this.key_desc.Clear();
			this.video.Clear();
			this.bottom_key = Data.eKEY.WITCH_TREASURE;
			this.to = null;
			this.select_bg.gameObject.SetActive(false);
			if (this.b_updown.gameObject.activeSelf)
			{
				this.b_updown_sprite.flipY = true;
				this.key_contents[0].SetCollider(true);
				this.key_contents[6].SetCollider(false);
			}
		}
		public override bool IsPossibleShowInterstitial()
		{
			return this.video.state == BoxManager.CategoryKey.Video.eSTATE.NONE;
		}
		public override void Show()
		{
			this.state = BoxManager.Category.eSTATE.SHOW;
		}
		public override void Hide()
		{
			this.state = BoxManager.Category.eSTATE.HIDE;
		}
		/// <summary>
		/// Refreshes every gauge, resets the panel and shows the KEY help pointer on the first row
		/// until that help has been seen.
		/// </summary>
		public override void Showing()
		{
			this.root.SetActive(true);
			this.invoker.FinishedShow();
			for (int i = 0; i < this.key_contents.Length; i++)
			{
				this.key_contents[i].Show();
			}
			this.Clear();
			if (o.d.Help(Data.eHELP.KEY) == 0)
			{
				o.ui._box.ShowHelp(Data.eHELP.KEY, this.key_contents[0].contents.transform, Vector2.zero, 0.1f);
			}
			this.state = BoxManager.Category.eSTATE.RUN;
		}
		public override void Hiding()
		{
			this.root.SetActive(false);
			this.invoker.FinishedHide();
			this.state = BoxManager.Category.eSTATE.NONE;
		}
		public override void Running()
		{
			this.hint_contents.Update();
			this.key_desc.Update();
			// Moves the key list 0.5 per frame toward the toggle's target; the target clears only
			// after the toggle clip has stopped too.
			if (this.state == BoxManager.Category.eSTATE.RUN && this.to != null)
			{
				this.contents.transform.localPosition = Vector2.MoveTowards(this.contents.transform.localPosition, this.to.pos, 0.5f);
				if (!this.b_updown.isPlaying && Utils.Approximately(this.contents.transform.localPosition, this.to.pos))
				{
					this.to = null;
				}
			}
		}
		/// <summary>
		/// Rebuilds the hint rows once a video is ready, so the first unopened hint can become
		/// openable.
		/// </summary>
		public void LoadVideo()
		{
			if (this.state == BoxManager.Category.eSTATE.RUN)
			{
				this.hint_contents.Refresh();
			}
		}
		/// <summary>
		/// Reward for a watched video: interstitials are held back for this box session,
		/// Utils.SetInterstitialCount is called with true, and the offered hint opens.
		/// </summary>
		public void VideoAdPlayed()
		{
			o.ui._box.dont_show_intertitial = true;
			Utils.SetInterstitialCount(true);
			this.hint_contents.OpenHint();
		}
		public void EnabledKeyTips()
		{
			this.Select(this.key_contents[0].key);
		}
		/// <summary>
		/// An open video prompt takes every touch. Key rows come next: before KEY help is seen, any
		/// row selects the first key and shows tips; after it, a new row selects and the current
		/// row closes unless already ending. Then the hint panel buttons, then hint rows (after
		/// HINT help), which open the video prompt.
		/// </summary>
		public override bool Touched(GameObject obj)
		{
			if (this.video.state == BoxManager.CategoryKey.Video.eSTATE.SHOW)
			{
				if (this.video.IsPlay(obj))
				{
					this.video.HideVideo();
					// Without o.d.steam the hint opens later through videoAdPlayed, once the video
					// has played; with it, the hint opens at once.
					if (!o.d.steam)
					{
						o.manager.PlayVideo();
					}
					else
					{
						this.hint_contents.OpenHint();
					}
				}
				else
				{
					if (this.video.IsCancel(obj))
					{
						this.video.HideVideo();
						o.sound.BoxOneShot(SoundListener.eBOX_SE.ERROR);
					}
				}
				return true;
			}
			for (int i = 0; i < this.key_contents.Length; i++)
			{
				if (obj == this.key_contents[i].contents)
				{
					if (o.d.Help(Data.eHELP.KEY) != 1)
					{
						o.sound.BoxOneShot(SoundListener.eBOX_SE.ERROR);
						this.EnabledKeyTips();
						o.ui._box.HideHelp();
						o.ui._box.ShowTips();
					}
					else
					{
						if (this.hint_contents.current_key != this.key_contents[i].key)
						{
							this.Select(this.key_contents[i].key);
						}
						else
						{
							if (this.hint_contents.state != BoxManager.CategoryKey.HintContents.eSTATE.END)
							{
								this.Unselect();
							}
						}
					}
					return true;
				}
			}
			if (this.hint_contents.Touched(obj))
			{
				return true;
			}
			if (o.d.Help(Data.eHELP.HINT) == 1)
			{
				Data.eEVENT hint_event = this.hint_contents.TouchedHint(obj);
				if (hint_event != Data.eEVENT.NONE)
				{
					this.video.ShowVideo();
					o.sound.BoxOneShot(SoundListener.eBOX_SE.DESIDE);
					return true;
				}
			}
			// Toggles between rows 1–6 and 2–7 by shifting key_interval. Only the row at the
			// visible end can be tapped: row 1 at the top, row 7 when scrolled (once it is unlocked).
			if (this.b_updown.gameObject.activeSelf && this.b_updown.gameObject == obj)
			{
				if (this.bottom_key == Data.eKEY.SWORD)
				{
					this.b_updown.Play("box_push_b_up_to_down");
					this.to = new BoxManager.CategoryKey.ContainerTo(new Vector2(this.contents.transform.localPosition.x, 0f));
					this.bottom_key = Data.eKEY.WITCH_TREASURE;
					this.key_contents[0].SetCollider(true);
					this.key_contents[6].SetCollider(false);
					o.sound.BoxOneShot(SoundListener.eBOX_SE.CURSOR);
					return true;
				}
				this.b_updown.Play("box_push_b_down_to_up");
				this.bottom_key = Data.eKEY.SWORD;
				this.to = new BoxManager.CategoryKey.ContainerTo(new Vector2(this.contents.transform.localPosition.x, this.key_interval));
				this.key_contents[0].SetCollider(false);
				this.key_contents[6].SetCollider(o.d.Key(Data.eKEY.WITCH_TREASURE) >= 100);
				o.sound.BoxOneShot(SoundListener.eBOX_SE.CURSOR);
				return true;
			}
			return false;
		}
		public override bool BackKey()
		{
			if (this.video.state == BoxManager.CategoryKey.Video.eSTATE.SHOW)
			{
				this.video.HideVideo();
				o.sound.BoxOneShot(SoundListener.eBOX_SE.ERROR);
				return true;
			}
			if (this.hint_contents.current_key != Data.eKEY.MAX && this.hint_contents.state != BoxManager.CategoryKey.HintContents.eSTATE.END)
			{
				this.Unselect();
				return true;
			}
			return false;
		}
		/// <summary>
		/// Acts only for a new key and only if HintContents accepted it (no scroll clip playing);
		/// then the highlight moves to that row and the key text opens.
		/// </summary>
		private void Select(Data.eKEY key)
		{
			if (this.hint_contents.current_key != key && this.hint_contents.Show(key))
			{
				this.select_bg.gameObject.SetActive(true);
				this.select_bg.transform.localPosition = this.key_contents[(int)key].contents.transform.localPosition;
				this.key_desc.Show(key);
				o.sound.BoxOneShot(SoundListener.eBOX_SE.CONTENTS_DESC);
				this.ShowHintHelp();
			}
		}
		/// <summary>
		/// Closes both panels; the highlight goes at once, the panels after their reverse clips.
		/// </summary>
		private void Unselect()
		{
			this.hint_contents.End();
			this.key_desc.End();
			this.select_bg.gameObject.SetActive(false);
			o.sound.BoxOneShot(SoundListener.eBOX_SE.CURSOR);
		}
		/// <summary>
		/// Called after the HINT tips end: re-runs Show with the same key, so an open panel
		/// reverses and refills its rows with hint text now allowed.
		/// </summary>
		public void ShowHintContents()
		{
			if (this.state == BoxManager.Category.eSTATE.RUN)
			{
				this.hint_contents.Show(this.hint_contents.current_key);
			}
		}
		/// <summary>
		/// Points at the hint panel once KEY help is done and HINT help is not.
		/// </summary>
		public void ShowHintHelp()
		{
			if (o.d.Help(Data.eHELP.KEY) == 1 && o.d.Help(Data.eHELP.HINT) == 0)
			{
				o.ui._box.ShowHelp(Data.eHELP.HINT, this.hint_contents.contents.transform, new Vector2(0f, 0.421f), 0.1f);
			}
		}
	}
	/// <summary>
	/// Achievement grid. Achieved cells open a description and slide the grid; unachieved cells
	/// only show a Title popup with the name, and the highlight appears at once. Cells past
	/// eACHIEVEMENT.MAX are hidden.
	/// </summary>
	public class CategoryAchievement : BoxManager.Category
	{
		/// <summary>
		/// Name-only popup for unachieved entries; TRUE_END gets a second line of text. Show and
		/// hide set normalizedTime 0 or 1 and play at speed ±1, and Update deactivates after the
		/// reverse clip.
		/// </summary>
		public class Title
		{
			public enum eSTATE
			{
				NONE,
				SHOW,
				HIDE
			}
			public BoxManager.CategoryAchievement.Title.eSTATE state;
			private Animation anim;
			private CustomText text;
			public Title(GameObject title_only)
			{
				title_only.SetActive(true);
				this.anim = title_only.GetComponent<Animation>();
				this.text = title_only.transform.FindChild("text").GetComponent<CustomText>();
				this.text.Init();
				this.text.Clear(0f);
			}
			public void Update()
			{
				if (this.state == BoxManager.CategoryAchievement.Title.eSTATE.HIDE && !this.anim.isPlaying)
				{
					this.state = BoxManager.CategoryAchievement.Title.eSTATE.NONE;
					this.anim.gameObject.SetActive(false);
				}
			}
			public void ShowTitle(Data.eACHIEVEMENT achievement)
			{
				this.anim.gameObject.SetActive(true);
				this.anim["box_achievement_title_show"].normalizedTime = 0f;
				this.anim["box_achievement_title_show"].speed = 1f;
				this.anim.Play();
				string text = o.ts.AchievementName(achievement);
				if (achievement == Data.eACHIEVEMENT.TRUE_END)
				{
					text = text + "\n" + o.ts.VasesText(2);
				}
				this.text.ReadAll(text, 0.5f, o.ts.AchievementNameSize(achievement));
				this.state = BoxManager.CategoryAchievement.Title.eSTATE.SHOW;
			}
			public void HideTitle()
			{
				this.anim["box_achievement_title_show"].normalizedTime = 1f;
				this.anim["box_achievement_title_show"].speed = -1f;
				this.anim.Play();
				this.state = BoxManager.CategoryAchievement.Title.eSTATE.HIDE;
			}
			public void Clear()
			{
				this.state = BoxManager.CategoryAchievement.Title.eSTATE.NONE;
				this.anim.gameObject.SetActive(false);
			}
		}
		private BoxManager.CategoryAchievement.Title title_only;
		private BoxManager.DescriptionAchievement desc;
		private SpriteRenderer select_bg;
		private Data.eACHIEVEMENT select_achievement;
		private BoxManager.ContentsMoveInfo contents_move_info;
		private BoxManager.Contents[] contents;
		private int LINE;
		private int COL;
		private float line_local_interval;
		private float desc_interval;
		public override void Init(BoxManager.eCATEGORY _category, GameObject _root, BoxManager _invoker)
		{
			base.Init(_category, _root, _invoker);
			this.select_bg = this.root.transform.FindChild("select_bg").GetComponent<SpriteRenderer>();
			this.desc = new BoxManager.DescriptionAchievement();
			this.desc.Init(this.root.transform.FindChild("desc").gameObject);
			this.title_only = new BoxManager.CategoryAchievement.Title(this.root.transform.FindChild("title_only").gameObject);
			float last_y = 0f;
			this.COL = 1;
			int count = 0;
			// Counts parts_1, parts_2, and so on until the first missing name, so the authored
			// numbering must be contiguous.
			while (_root.transform.FindChild("parts_" + (count + 1)) != null)
			{
				count++;
			}
			this.contents = new BoxManager.Contents[count];
			for (int i = 0; i < (int)Data.eACHIEVEMENT.MAX; i++)
			{
				this.contents[i] = new Contents();
				this.contents[i].Init(this.root, i);
				Data.eACHIEVEMENT achievement = (Data.eACHIEVEMENT)i;
				// AchievementState may save HINT_ALL when it is first met, so opening this panel
				// can set that achievement.
				bool achieved = this.AchievementState(achievement);
				if (achieved)
				{
					this.contents[i].sprite.color = Utils.Alpha(this.contents[i].sprite.color, 1f);
				}
				else
				{
					this.contents[i].sprite.color = Utils.Alpha(Color.black, 1f);
				}
				if (Mathf.Approximately(this.contents[i].default_y, last_y))
				{
					if (this.LINE == 1)
					{
						this.COL++;
					}
				}
				else
				{
					this.LINE++;
					if (this.LINE == 2)
					{
						this.line_local_interval = this.contents[i].frame_sprite.gameObject.transform.localPosition.y - this.contents[0].frame_sprite.gameObject.transform.localPosition.y;
					}
					last_y = this.contents[i].default_y;
				}
				this.contents[i].line = this.LINE;
			}
			for (int i = (int)Data.eACHIEVEMENT.MAX; i < this.contents.Length; i++)
			{
				this.contents[i] = new Contents();
				this.contents[i].Ignore(this.root, i);
			}
			// desc_interval keeps the measured row spacing for placing the popup, while slides use
			// that spacing minus 0.5; for example a measured -3.0 becomes -3.5.
			this.desc_interval = this.line_local_interval;
			this.line_local_interval -= 0.5f;
			this.Clear();
		}
		public override void Clear()
		{
			this.select_bg.gameObject.SetActive(false);
			this.select_achievement = Data.eACHIEVEMENT.MAX;
			this.contents_move_info = new BoxManager.ContentsMoveInfo();
			this.desc.Clear();
			this.title_only.Clear();
			for (int i = 0; i < (int)Data.eACHIEVEMENT.MAX; i++)
			{
				this.contents[i].Clear();
			}
		}
		/// <summary>
		/// HINT_ALL is computed live: true only if every hint of every key has been opened (the
		/// break leaves just the current key's loop, but achieved stays false), and it is saved
		/// when true. Other achievements read the stored flag.
		/// </summary>
		private bool AchievementState(Data.eACHIEVEMENT achievement)
		{
			bool achieved = true;
			if (achievement == Data.eACHIEVEMENT.HINT_ALL)
			{
				for (int i = 0; i < (int)Data.eKEY.MAX; i++)
				{
					int hintLength = o.d.GetHintLength((Data.eKEY)i);
					for (int j = 0; j < hintLength; j++)
					{
						if (o.d.Hint(o.d.GetHint((Data.eKEY)i, j)) == 0)
						{
							achieved = false;
							break;
						}
					}
				}
				if (achieved)
				{
					o.d.SetAchievement(1, Data.eACHIEVEMENT.HINT_ALL);
				}
			}
			else
			{
				if (o.d.Achievement(achievement) == 0)
				{
					achieved = false;
				}
			}
			return achieved;
		}
		public override bool IsPossibleShowInterstitial()
		{
			return true;
		}
		public override void Show()
		{
			this.state = BoxManager.Category.eSTATE.SHOW;
		}
		public override void Hide()
		{
			this.state = BoxManager.Category.eSTATE.HIDE;
		}
		public override void Showing()
		{
			this.root.SetActive(true);
			this.invoker.FinishedShow();
			this.state = BoxManager.Category.eSTATE.RUN;
		}
		public override void Hiding()
		{
			this.root.SetActive(false);
			this.invoker.FinishedHide();
			this.state = BoxManager.Category.eSTATE.NONE;
		}
		public override void Running()
		{
			this.desc.Update();
			this.title_only.Update();
			this.MoveContens();
		}
		/// <summary>
		/// Tapping the selected cell closes its popup or title. Another achieved cell closes any
		/// title and uses SET, or RESET when the previous description was on another row. An
		/// unachieved cell closes any description and shows its title; after a description, the
		/// highlight waits for the slide home, where MoveContens places it.
		/// </summary>
		public override bool Touched(GameObject obj)
		{
			for (int i = 0; i < (int)Data.eACHIEVEMENT.MAX; i++)
			{
				if (this.contents[i].frame_sprite.gameObject == obj)
				{
					Data.eACHIEVEMENT achievement = (Data.eACHIEVEMENT)i;
					if (achievement == this.select_achievement)
					{
						if (this.AchievementState(achievement))
						{
							this.HideDesc(achievement);
							o.sound.BoxOneShot(SoundListener.eBOX_SE.TAP);
						}
						else
						{
							this.title_only.HideTitle();
							o.sound.BoxOneShot(SoundListener.eBOX_SE.TAP);
							this.select_achievement = Data.eACHIEVEMENT.MAX;
							this.select_bg.gameObject.SetActive(false);
						}
					}
					else
					{
						if (this.AchievementState(achievement))
						{
							if (this.select_achievement != Data.eACHIEVEMENT.MAX)
							{
								if (!this.AchievementState(this.select_achievement))
								{
									this.title_only.HideTitle();
									this.ShowDesc(achievement, BoxManager.ContentsMoveInfo.eSTATE.SET, this.contents[i].line);
								}
								else
								{
									if (this.contents[(int)this.select_achievement].line != this.contents[i].line)
									{
										this.ShowDesc(achievement, BoxManager.ContentsMoveInfo.eSTATE.RESET, this.contents[i].line);
									}
									else
									{
										this.ShowDesc(achievement, BoxManager.ContentsMoveInfo.eSTATE.SET, this.contents[i].line);
									}
								}
							}
							else
							{
								this.ShowDesc(achievement, BoxManager.ContentsMoveInfo.eSTATE.SET, this.contents[i].line);
							}
							o.sound.BoxOneShot(SoundListener.eBOX_SE.TAP);
							this.select_achievement = achievement;
							this.select_bg.gameObject.SetActive(false);
						}
						else
						{
							if (this.select_achievement != Data.eACHIEVEMENT.MAX && this.AchievementState(this.select_achievement))
							{
								this.HideDesc(this.select_achievement);
								this.select_bg.gameObject.SetActive(false);
							}
							else
							{
								this.select_bg.gameObject.SetActive(true);
							}
							this.title_only.ShowTitle(achievement);
							o.sound.BoxOneShot(SoundListener.eBOX_SE.TAP);
							this.select_achievement = achievement;
							this.select_bg.transform.position = this.contents[(int)this.select_achievement].frame_sprite.transform.position;
						}
					}
					return true;
				}
			}
			return false;
		}
		/// <summary>
		/// Closes whichever popup the current selection uses; false when nothing is selected.
		/// </summary>
		public override bool BackKey()
		{
			if (this.select_achievement != Data.eACHIEVEMENT.MAX)
			{
				if (this.AchievementState(this.select_achievement))
				{
					this.HideDesc(this.select_achievement);
					o.sound.BoxOneShot(SoundListener.eBOX_SE.TAP);
				}
				else
				{
					this.title_only.HideTitle();
					o.sound.BoxOneShot(SoundListener.eBOX_SE.TAP);
					this.select_achievement = Data.eACHIEVEMENT.MAX;
					this.select_bg.gameObject.SetActive(false);
				}
				return true;
			}
			return false;
		}
		/// <summary>
		/// Places the popup (line - 1) intervals from its authored height; row 3 uses (line - 2)
		/// instead. Example: row 2 gives 1 interval, row 3 also 1, row 4 gives 3.
		/// </summary>
		private void ShowDesc(Data.eACHIEVEMENT achievement, BoxManager.ContentsMoveInfo.eSTATE state, int line)
		{
			this.contents_move_info.line = line;
			this.contents_move_info.state = state;
			float y = (line - 1) * this.desc_interval;
			if (line == 3)
			{
				y = (line - 2) * this.desc_interval;
			}
			this.desc.Show(achievement, y, false);
			o.sound.BoxOneShot(SoundListener.eBOX_SE.CONTENTS_DESC);
		}
		private void HideDesc(Data.eACHIEVEMENT achievement)
		{
			this.select_achievement = Data.eACHIEVEMENT.MAX;
			this.select_bg.gameObject.SetActive(false);
			this.desc.Hide();
			this.contents_move_info.state = BoxManager.ContentsMoveInfo.eSTATE.UNSET;
		}
		/// <summary>
		/// Rows 3 and below push cells up, shallower rows push cells down; the completion rule is
		/// the same as in the other grids.
		/// </summary>
		private void MoveContens()
		{
			if (this.contents_move_info.state != BoxManager.ContentsMoveInfo.eSTATE.NONE)
			{
				int line = this.contents_move_info.line;
				float offset = this.line_local_interval;
				if (this.contents_move_info.state != BoxManager.ContentsMoveInfo.eSTATE.SET)
				{
					line = -1;
					offset = 0f;
				}
				bool finished = true;
				for (int i = 0; i < this.contents.Length - 1; i++)
				{
					if (this.contents_move_info.line >= 3)
					{
						if (!this.contents[i].MoveUp(line, offset))
						{
							finished = false;
						}
					}
					else
					{
						if (!this.contents[i].MoveDown(line, offset))
						{
							finished = false;
						}
					}
				}
				if (finished)
				{
					if (this.contents_move_info.state == BoxManager.ContentsMoveInfo.eSTATE.RESET)
					{
						this.contents_move_info.state = BoxManager.ContentsMoveInfo.eSTATE.SET;
					}
					else
					{
						this.contents_move_info.state = BoxManager.ContentsMoveInfo.eSTATE.NONE;
					}
					if (this.select_achievement != Data.eACHIEVEMENT.MAX)
					{
						this.select_bg.gameObject.SetActive(true);
						this.select_bg.transform.position = this.contents[(int)this.select_achievement].frame_sprite.transform.position;
					}
				}
				if (this.select_achievement != Data.eACHIEVEMENT.MAX)
				{
					this.desc.SetCursor(this.contents[(int)this.select_achievement].frame_sprite.transform.position.x);
				}
			}
		}
	}
	/// <summary>
	/// Settings panel: option toggles (sound, language, ads or full screen), a volume stepper when
	/// o.d.steam is set, a donation entry, purchase prompts, links, restore and a version label.
	/// Toggles report a tag, which Touched turns into a stored setting. Purchase callbacks from the
	/// box update the prompts.
	/// </summary>
	public class CategorySetting : BoxManager.Category
	{
		/// <summary>
		/// One toggle group. Its buttons are the children whose names start with "b_"; each gets as
		/// tag its order among them and as clip the animator clip with the same index, so Set(i)
		/// plays option i's clip. If there are fewer clips than buttons, the extra buttons keep a
		/// null clip and tag 0.
		/// </summary>
		public class Setting
		{
			public class Button
			{
				public GameObject obj;
				public string anim_name;
				public int tag;
				public Button()
				{
				}
			}
			public enum eTYPE
			{
				SOUND,
				LANG,
				ADS,
				FULL_SCREEN,
				IGNORE
			}
			public BoxManager.CategorySetting.Setting.eTYPE type;
			private List<BoxManager.CategorySetting.Setting.Button> button = new List<BoxManager.CategorySetting.Setting.Button>();
			public Animator animator;
			public Setting(GameObject obj, BoxManager.CategorySetting.Setting.eTYPE _type)
			{
				this.animator = obj.GetComponent<Animator>();
				this.type = _type;
				for (int i = 0; i < obj.transform.childCount; i++)
				{
					Transform child = obj.transform.GetChild(i);
					if (child.gameObject.name.IndexOf("b_") == 0)
					{
						BoxManager.CategorySetting.Setting.Button button = new BoxManager.CategorySetting.Setting.Button();
						button.obj = child.gameObject;
						this.button.Add(button);
						this.SetAnimatorState(button, this.button.IndexOf(button));
					}
				}
			}
			private void SetAnimatorState(BoxManager.CategorySetting.Setting.Button b, int tag)
			{
				RuntimeAnimatorController runtimeAnimatorController = this.animator.runtimeAnimatorController;
				for (int i = 0; i < runtimeAnimatorController.animationClips.Length; i++)
				{
					if (i == tag)
					{
						b.anim_name = runtimeAnimatorController.animationClips[i].name;
						b.tag = tag;
					}
				}
			}
			/// <summary>
			/// Returns the tapped button's tag and plays its clip, or -1 when the object is not one
			/// of its buttons.
			/// </summary>
			public int Touched(GameObject obj)
			{
				for (int i = 0; i < this.button.Count; i++)
				{
					if (this.button[i].obj == obj)
					{
						o.sound.BoxOneShot(SoundListener.eBOX_SE.DESIDE);
						this.Set(i, 0);
						return this.button[i].tag;
					}
				}
				return -1;
			}
			/// <summary>
			/// start_frame goes straight to Utils.Play; callers pass 1 when restoring the stored
			/// value on show and 0 after a tap.
			/// </summary>
			public void Set(int index, int start_frame)
			{
				Utils.Play(this.animator, this.button[index].anim_name, 1f, start_frame);
			}
		}
		/// <summary>
		/// Volume stepper from 0 to 10, read each time as AudioListener.volume * 10 rounded (0.74
		/// gives 7). 0 shows "OFF" and disables down, 10 shows "MAX" and disables up; the value is
		/// stored through o.d.SetVolumeSteam.
		/// </summary>
		public class SoundSteam
		{
			public GameObject obj;
			private Animation b_down;
			private Animation b_up;
			private CustomText volume;
			public SoundSteam(GameObject obj)
			{
				this.obj = obj;
				this.b_down = this.obj.transform.FindChild("b_down").GetComponent<Animation>();
				this.b_up = this.obj.transform.FindChild("b_up").GetComponent<Animation>();
				this.volume = this.obj.transform.FindChild("volume").GetComponent<CustomText>();
				this.volume.Init();
				this.volume.Clear(0f);
				int v = (int)Mathf.Round(AudioListener.volume * 10f);
				this.SetVolume(v);
			}
			public bool Touched(GameObject obj)
			{
				if (this.b_down.gameObject == obj)
				{
					o.sound.BoxOneShot(SoundListener.eBOX_SE.CURSOR);
					this.Tap(this.b_down);
					int v = (int)Mathf.Round(AudioListener.volume * 10f);
					if (v > 0)
					{
						v--;
					}
					this.SetVolume(v);
					return true;
				}
				if (this.b_up.gameObject == obj)
				{
					o.sound.BoxOneShot(SoundListener.eBOX_SE.CURSOR);
					this.Tap(this.b_up);
					int v = (int)Mathf.Round(AudioListener.volume * 10f);
					if (v < 10)
					{
						v++;
					}
					this.SetVolume(v);
					return true;
				}
				return false;
			}
			private void SetButton(GameObject b, bool enable)
			{
				BoxCollider2D collider = b.GetComponent<BoxCollider2D>();
				SpriteRenderer sprite_renderer = b.GetComponent<SpriteRenderer>();
				if (enable)
				{
					collider.enabled = true;
					sprite_renderer.color = Utils.Alpha(sprite_renderer.color, 1f);
				}
				else
				{
					collider.enabled = false;
					sprite_renderer.color = Utils.Alpha(sprite_renderer.color, 0.2f);
				}
			}
			private void SetVolume(int v)
			{
				if (v == 0)
				{
					this.volume.ReadAll("OFF", 0f, 0f);
					this.SetButton(this.b_down.gameObject, false);
				}
				else
				{
					if (v == 10)
					{
						this.volume.ReadAll("MAX", 0f, 0f);
						this.SetButton(this.b_up.gameObject, false);
					}
					else
					{
						this.volume.ReadAll(string.Empty + v, 0f, 0f);
						this.SetButton(this.b_down.gameObject, true);
						this.SetButton(this.b_up.gameObject, true);
					}
				}
				o.d.SetVolumeSteam(v);
			}
			private void Tap(Animation b)
			{
				b["box_push_b_next_prev"].time = 0f;
				b["box_push_b_next_prev"].speed = 1f;
				b.Play();
			}
		}
		/// <summary>
		/// Donation entry button. Show writes the title and plays "donation" with a last argument
		/// of 1; Undo and a tap play it with 0. A tap only reports true, and the settings panel
		/// then opens the donation prompt.
		/// </summary>
		public class Donation
		{
			private Animator animator;
			private CustomText title;
			private GameObject button;
			public Donation(GameObject obj)
			{
				this.animator = obj.GetComponent<Animator>();
				Transform transform = obj.transform.FindChild("b_do");
				this.button = transform.gameObject;
				this.animator = obj.GetComponent<Animator>();
				this.title = obj.transform.FindChild("title").GetComponent<CustomText>();
				this.title.Init();
			}
			public void Show()
			{
				this.SetTitle();
				Utils.Play(this.animator, "donation", 1f, 1f);
			}
			public void SetTitle()
			{
				this.title.ReadAll(o.ts.PurchasesText(TextSet.PurchaseData.eTYPE.DONATION_TITLE), 0f, o.ts.PurchasesTextSize(TextSet.PurchaseData.eTYPE.DONATION_TITLE));
			}
			public void Undo()
			{
				Utils.Play(this.animator, "donation", 1f, 0f);
			}
			public bool Touched(GameObject obj)
			{
				if (obj == this.button)
				{
					Utils.Play(this.animator, "donation", 1f, 0f);
					return true;
				}
				return false;
			}
		}
		/// <summary>
		/// Purchase confirmation built from a prefab under the UI camera on each ShowAds and
		/// destroyed by Remove; a null obj means closed. Destroyed components compare equal to null
		/// in Unity, so IsOK and IsCancel return false once the prompt is gone.
		/// </summary>
		public class AdsPrompt
		{
			public enum eSTATE
			{
				NONE,
				SHOW,
				HIDE
			}
			public BoxManager.CategorySetting.AdsPrompt.eSTATE state;
			protected Animation anim;
			protected CustomText desc;
			private CustomText price;
			private SpriteRenderer b_ok;
			protected SpriteRenderer b_cancel;
			public GameObject obj;
			protected string ANIMATION_NAME = "box_show_ads";
			public virtual void Create()
			{
				GameObject gameObject = (GameObject)Resources.Load("prefabs/box_ads");
				this.obj = UnityEngine.Object.Instantiate<GameObject>(gameObject, o.camera_ui.transform, false).gameObject;
				this.obj.SetActive(true);
				this.anim = this.obj.GetComponent<Animation>();
				this.desc = this.obj.transform.FindChild("prompt/desc").GetComponent<CustomText>();
				this.price = this.obj.transform.FindChild("prompt/price").GetComponent<CustomText>();
				this.b_ok = this.obj.transform.FindChild("b_ok").GetComponent<SpriteRenderer>();
				this.b_cancel = this.obj.transform.FindChild("b_cancel").GetComponent<SpriteRenderer>();
				this.desc.Init();
				this.desc.Clear(0f);
				this.price.Init();
				this.price.Clear(0f);
			}
			public bool IsOpenPrompt()
			{
				return this.obj != null;
			}
			public void Remove()
			{
				if (this.obj != null)
				{
					UnityEngine.Object.Destroy(this.obj);
					this.obj = null;
				}
			}
			public void Update()
			{
				// The hide ends when the clip stops or the reverse clip has reached its start; the
				// prompt is then destroyed.
				if (this.state == BoxManager.CategorySetting.AdsPrompt.eSTATE.HIDE && (!this.anim.isPlaying || this.anim[this.ANIMATION_NAME].normalizedTime <= 0f))
				{
					this.Remove();
					this.state = BoxManager.CategorySetting.AdsPrompt.eSTATE.NONE;
				}
			}
			public bool IsOK(GameObject obj)
			{
				return this.b_ok != null && this.b_ok.gameObject == obj;
			}
			public bool IsCancel(GameObject obj)
			{
				return this.b_cancel != null && this.b_cancel.gameObject == obj;
			}
			/// <summary>
			/// Once the ad-removal purchase is recorded, OK is dimmed and its collider turned off,
			/// so it cannot be bought twice.
			/// </summary>
			public virtual void DisablePurchase()
			{
				if (o.d.Purchase(Purchaser.eTYPE.ADS) == 1)
				{
					this.b_ok.color = Utils.Alpha(this.b_ok.color, 0.2f);
					BoxCollider2D collider = this.b_ok.transform.GetComponent<BoxCollider2D>();
					collider.enabled = false;
				}
			}
			public virtual void ShowAds()
			{
				this.Create();
				this.DisablePurchase();
				this.anim[this.ANIMATION_NAME].time = 0f;
				this.anim[this.ANIMATION_NAME].speed = 1f;
				this.anim.Play();
				this.desc.ReadAll(o.ts.PurchasesText(TextSet.PurchaseData.eTYPE.ADS_DESC), 0.5f, o.ts.PurchasesTextSize(TextSet.PurchaseData.eTYPE.ADS_DESC));
				this.price.ReadAll(Purchaser.price[0], 0.5f, 0f);
				this.state = BoxManager.CategorySetting.AdsPrompt.eSTATE.SHOW;
			}
			public void HideAds()
			{
				this.anim[this.ANIMATION_NAME].time = this.anim.clip.length;
				this.anim[this.ANIMATION_NAME].speed = -1f;
				this.anim.Play();
				this.state = BoxManager.CategorySetting.AdsPrompt.eSTATE.HIDE;
			}
		}
		/// <summary>
		/// Three-price variant. Data.DonationId maps a button index to a purchase type and
		/// Data.DonationIndex maps back; DisablePurchase greys out any tier already bought or
		/// donated.
		/// </summary>
		public class DonationPrompt : BoxManager.CategorySetting.AdsPrompt
		{
			private CustomText[] price = new CustomText[3];
			private SpriteRenderer[] b_decide = new SpriteRenderer[3];
			public override void Create()
			{
				ANIMATION_NAME = "box_show_donation";
				GameObject gameObject = (GameObject)Resources.Load("prefabs/box_donation");
				this.obj = UnityEngine.Object.Instantiate<GameObject>(gameObject, o.camera_ui.transform, false).gameObject;
				this.obj.SetActive(true);
				this.anim = this.obj.GetComponent<Animation>();
				this.desc = this.obj.transform.FindChild("prompt/desc").GetComponent<CustomText>();
				for (int i = 0; i < 3; i++)
				{
					this.b_decide[i] = this.obj.transform.FindChild("b_price_" + (i + 1)).GetComponent<SpriteRenderer>();
					Transform transform = this.b_decide[i].transform.FindChild("price");
					this.price[i] = transform.GetComponent<CustomText>();
					this.price[i].Init();
					this.price[i].Clear(0f);
				}
				this.b_cancel = this.obj.transform.FindChild("b_cancel").GetComponent<SpriteRenderer>();
				this.desc.Init();
				this.desc.Clear(0f);
			}
			/// <summary>
			/// b_decide[0] is null before the first Create and compares equal to null after the
			/// prompt is destroyed, so both cases return IGNORE.
			/// </summary>
			public Purchaser.eTYPE IsDonated(GameObject obj)
			{
				if (this.b_decide[0] != null)
				{
					for (int i = 0; i < 3; i++)
					{
						if (this.b_decide[i].gameObject == obj)
						{
							return Data.DonationId(i);
						}
					}
				}
				return Purchaser.eTYPE.IGNORE;
			}
			public void DisablePurchase(Purchaser.eTYPE type)
			{
				int index = Data.DonationIndex(type);
				if (o.d.Purchase(type) == 1 || o.d.Donation(type) == 1)
				{
					this.price[index].SetDefaultAlpha(0.2f);
					this.price[index].ChgAlpha(0.2f);
					SpriteRenderer spriteRenderer = this.b_decide[index];
					spriteRenderer.color = Utils.Alpha(spriteRenderer.color, 0.2f);
					BoxCollider2D collider = spriteRenderer.transform.GetComponent<BoxCollider2D>();
					collider.enabled = false;
				}
			}
			public override void ShowAds()
			{
				this.Create();
				this.DisablePurchase(Purchaser.eTYPE.DONATION_1);
				this.DisablePurchase(Purchaser.eTYPE.DONATION_2);
				this.DisablePurchase(Purchaser.eTYPE.DONATION_3);
				this.anim[this.ANIMATION_NAME].time = 0f;
				this.anim[this.ANIMATION_NAME].speed = 1f;
				this.anim.Play();
				this.desc.ReadAll(o.ts.PurchasesText(TextSet.PurchaseData.eTYPE.DONATION_DESC), 0.5f, o.ts.PurchasesTextSize(TextSet.PurchaseData.eTYPE.DONATION_DESC));
				for (int i = 0; i < 3; i++)
				{
					this.price[i].ReadAll(Purchaser.price[(int)Data.DonationId(i)], 0.5f, 0f);
				}
				this.state = BoxManager.CategorySetting.AdsPrompt.eSTATE.SHOW;
			}
		}
		private BoxManager.CategorySetting.Setting sound;
		private BoxManager.CategorySetting.Setting lang;
		private BoxManager.CategorySetting.Setting ads;
		private BoxManager.CategorySetting.Setting full_screen;
		private BoxManager.CategorySetting.SoundSteam sound_steam;
		private BoxManager.CategorySetting.Donation donation;
		private SpriteRenderer b_link;
		private SpriteRenderer b_twitter;
		private SpriteRenderer b_restore;
		private BoxManager.CategorySetting.AdsPrompt ads_prompt;
		private BoxManager.CategorySetting.DonationPrompt donation_prompt;
		private CustomText version;
		/// <summary>
		/// With o.d.steam set, the sound toggle is swapped for the stepper, the "ads" object serves
		/// as the full screen toggle, donation and the first link are hidden, and the credit texts
		/// move. Restore is shown only on iPhone and OSX players.
		/// </summary>
		public override void Init(BoxManager.eCATEGORY _category, GameObject _root, BoxManager _invoker)
		{
			base.Init(_category, _root, _invoker);
			GameObject gameObject;
			if (!o.d.steam)
			{
				gameObject = this.root.transform.FindChild("sound").gameObject;
				this.sound = new BoxManager.CategorySetting.Setting(gameObject, BoxManager.CategorySetting.Setting.eTYPE.SOUND);
			}
			else
			{
				gameObject = this.root.transform.FindChild("sound").gameObject;
				gameObject.SetActive(false);
				gameObject = this.root.transform.FindChild("sound_steam").gameObject;
				gameObject.SetActive(true);
				this.sound_steam = new BoxManager.CategorySetting.SoundSteam(gameObject);
			}
			this.InitTitle(gameObject, "title", BoxManager.CategorySetting.Setting.eTYPE.SOUND);
			gameObject = this.root.transform.FindChild("lang").gameObject;
			this.lang = new BoxManager.CategorySetting.Setting(gameObject, BoxManager.CategorySetting.Setting.eTYPE.LANG);
			this.InitTitle(gameObject, "title", BoxManager.CategorySetting.Setting.eTYPE.LANG);
			gameObject = this.root.transform.FindChild("ads").gameObject;
			if (o.d.steam)
			{
				this.full_screen = new BoxManager.CategorySetting.Setting(gameObject, BoxManager.CategorySetting.Setting.eTYPE.FULL_SCREEN);
				this.InitTitle(gameObject, "title", BoxManager.CategorySetting.Setting.eTYPE.FULL_SCREEN);
			}
			else
			{
				this.ads = new BoxManager.CategorySetting.Setting(gameObject, BoxManager.CategorySetting.Setting.eTYPE.ADS);
				this.InitTitle(gameObject, "title", BoxManager.CategorySetting.Setting.eTYPE.ADS);
			}
			gameObject = this.root.transform.FindChild("donation").gameObject;
			if (o.d.steam)
			{
				gameObject.SetActive(false);
			}
			else
			{
				this.donation = new BoxManager.CategorySetting.Donation(gameObject);
			}
			this.b_link = this.root.transform.Find("b_link").GetComponent<SpriteRenderer>();
			this.b_twitter = this.root.transform.Find("b_twitter").GetComponent<SpriteRenderer>();
			if (o.d.steam)
			{
				this.b_link.gameObject.SetActive(false);
				this.b_twitter.transform.localPosition = new Vector3(this.b_twitter.transform.localPosition.x, -0.01f, 0f);
			}
			gameObject = this.root.transform.FindChild("lang").gameObject;
			this.lang = new BoxManager.CategorySetting.Setting(gameObject, BoxManager.CategorySetting.Setting.eTYPE.LANG);
			this.InitTitle(_root, "credit", BoxManager.CategorySetting.Setting.eTYPE.IGNORE);
			if (!o.d.steam)
			{
				this.ads_prompt = new BoxManager.CategorySetting.AdsPrompt();
				this.donation_prompt = new BoxManager.CategorySetting.DonationPrompt();
			}
			this.b_restore = this.root.transform.Find("b_restore").GetComponent<SpriteRenderer>();
			if (Application.platform != RuntimePlatform.IPhonePlayer && Application.platform != RuntimePlatform.OSXPlayer)
			{
				this.b_restore.gameObject.SetActive(false);
			}
			if (o.d.steam)
			{
				gameObject = this.root.transform.FindChild("credit").gameObject;
				gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x, -0.5f, 0f);
				gameObject = this.root.transform.FindChild("credit_desc").gameObject;
				gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x, 0.5f, 0f);
			}
			gameObject = this.root.transform.FindChild("version").gameObject;
			this.version = gameObject.GetComponent<CustomText>();
			this.version.Init();
			this.version.Clear(0f);
			this.version.ReadAll("version: " + WebMediator.GetVersion(), 0f, 0f);
		}
		/// <summary>
		/// Initialises a title text: ADS gets its localized title, FULL_SCREEN fixed text; other
		/// types are only initialised.
		/// </summary>
		private void InitTitle(GameObject obj, string title_name, BoxManager.CategorySetting.Setting.eTYPE type)
		{
			CustomText title = obj.transform.FindChild(title_name).GetComponent<CustomText>();
			title.Init();
			if (type == BoxManager.CategorySetting.Setting.eTYPE.ADS)
			{
				this.SetAdsTitle();
				return;
			}
			if (type == BoxManager.CategorySetting.Setting.eTYPE.FULL_SCREEN)
			{
				title.ReadAll("FULL\nSCREEN", 0f, 0f);
			}
		}
		private void SetAdsTitle()
		{
			if (!o.d.steam)
			{
				CustomText title = this.ads.animator.gameObject.transform.FindChild("title").GetComponent<CustomText>();
				title.ReadAll(o.ts.PurchasesText(TextSet.PurchaseData.eTYPE.ADS_TITLE), 0f, o.ts.PurchasesTextSize(TextSet.PurchaseData.eTYPE.ADS_TITLE));
			}
		}
		public override void Clear()
		{
			if (!o.d.steam)
			{
				this.ads_prompt.Remove();
				this.donation_prompt.Remove();
			}
		}
		public override bool IsPossibleShowInterstitial()
		{
			if (o.d.steam)
			{
				return false;
			}
			if (this.ads_prompt.IsOpenPrompt())
			{
				return false;
			}
			if (this.donation_prompt.IsOpenPrompt())
			{
				return false;
			}
			return true;
		}
		public override void Show()
		{
			this.state = BoxManager.Category.eSTATE.SHOW;
		}
		public override void Hide()
		{
			this.state = BoxManager.Category.eSTATE.HIDE;
		}
		/// <summary>
		/// Restores each toggle's pose from stored values with start frame 1: volume, language, ads
		/// and donation, or full screen from Screen.fullScreen.
		/// </summary>
		public override void Showing()
		{
			this.root.SetActive(true);
			this.invoker.FinishedShow();
			this.state = BoxManager.Category.eSTATE.RUN;
			if (!o.d.steam)
			{
				this.sound.Set(o.d.Volume(), 1);
			}
			this.lang.Set((int)o.d.lang, 1);
			if (!o.d.steam)
			{
				this.ads.Set(o.d.ads, 1);
				this.donation.Show();
				o.purchaser.Set();
			}
			else
			{
				if (UnityEngine.Screen.fullScreen)
				{
					this.full_screen.Set(1, 1);
				}
				else
				{
					this.full_screen.Set(0, 1);
				}
			}
		}
		public override void Running()
		{
			if (!o.d.steam)
			{
				this.ads_prompt.Update();
				this.donation_prompt.Update();
			}
		}
		public override void Hiding()
		{
			this.root.SetActive(false);
			this.invoker.FinishedHide();
			this.state = BoxManager.Category.eSTATE.NONE;
		}
		/// <summary>
		/// Ad removal succeeded: ads stored as 0, the toggle set to option 0, and an open prompt
		/// greyed and closed.
		/// </summary>
		public void DecideNoAds()
		{
			o.d.SetAds(0);
			this.ads.Set(0, 0);
			if (this.ads_prompt.IsOpenPrompt())
			{
				this.ads_prompt.DisablePurchase();
				this.ads_prompt.HideAds();
			}
		}
		public void DecideDonation(Purchaser.eTYPE type)
		{
			o.d.SetDonation(type, 1);
			if (this.donation_prompt.IsOpenPrompt())
			{
				this.donation_prompt.DisablePurchase(type);
				this.donation_prompt.HideAds();
			}
		}
		/// <summary>
		/// Closes whichever purchase prompt is open, the ads prompt first.
		/// </summary>
		public void FailurePurchase()
		{
			if (this.ads_prompt.IsOpenPrompt())
			{
				this.ads_prompt.HideAds();
				return;
			}
			if (this.donation_prompt.IsOpenPrompt())
			{
				this.donation_prompt.HideAds();
			}
		}
		public void RefleshPurchases()
		{
			if (this.ads_prompt.IsOpenPrompt())
			{
				this.ads_prompt.DisablePurchase();
				return;
			}
			if (this.donation_prompt.IsOpenPrompt())
			{
				this.donation_prompt.DisablePurchase(Purchaser.eTYPE.DONATION_1);
				this.donation_prompt.DisablePurchase(Purchaser.eTYPE.DONATION_2);
				this.donation_prompt.DisablePurchase(Purchaser.eTYPE.DONATION_3);
			}
		}
		/// <summary>
		/// True only when no purchase is in progress and the store reported a successful start.
		/// </summary>
		private bool IsValidPurchaser()
		{
			return !o.purchaser.m_PurchaseProcessing && o.purchaser.m_InitializeSuccess;
		}
		/// <summary>
		/// Purchase prompts are checked first, then the donation entry and tier buttons, then the
		/// sound, language, ads and full screen toggles, then links and restore. Ads: tag 0 stores
		/// 1; tag 1 opens the purchase prompt until bought, then stores 0. Full screen: tag 0 turns
		/// it on (pose 1), tag 1 off (pose 0).
		/// </summary>
		public override bool Touched(GameObject obj)
		{
			if (!o.d.steam && this.IsValidPurchaser() && this.ads_prompt.IsOK(obj))
			{
				o.sound.BoxOneShot(SoundListener.eBOX_SE.DESIDE);
				o.purchaser.BuyNonConsumable(Purchaser.eTYPE.ADS);
			}
			else
			{
				if (!o.d.steam && this.ads_prompt.IsCancel(obj))
				{
					// Cancelling the ad-removal purchase stores ads as 1 and returns the toggle to
					// pose 1.
					o.sound.BoxOneShot(SoundListener.eBOX_SE.ERROR);
					this.ads_prompt.HideAds();
					o.d.SetAds(1);
					this.ads.Set(1, 0);
				}
				else
				{
					if (!o.d.steam && this.donation_prompt.IsCancel(obj))
					{
						o.sound.BoxOneShot(SoundListener.eBOX_SE.ERROR);
						this.donation_prompt.HideAds();
						this.donation.Undo();
					}
					else
					{
						if (!o.d.steam && this.IsValidPurchaser() && this.donation.Touched(obj))
						{
							o.sound.BoxOneShot(SoundListener.eBOX_SE.DESIDE);
							this.donation_prompt.ShowAds();
						}
						else
						{
							if (!o.d.steam)
							{
								Purchaser.eTYPE type = this.donation_prompt.IsDonated(obj);
								if (this.IsValidPurchaser() && type != Purchaser.eTYPE.IGNORE)
								{
									o.sound.BoxOneShot(SoundListener.eBOX_SE.DESIDE);
									this.donation.Undo();
									o.purchaser.BuyNonConsumable(type);
									return true;
								}
							}
							// The sound toggle's tag is stored directly as the volume.
							int tag = 0;
							if (!o.d.steam)
							{
								tag = this.sound.Touched(obj);
								if (tag != -1)
								{
									o.d.SetVolume(tag);
									return true;
								}
							}
							else
							{
								if (this.sound_steam.Touched(obj))
								{
									return true;
								}
							}
							// The tag is cast to eLANG, so language button order must follow that
							// enum; the localized titles are then rewritten.
							tag = this.lang.Touched(obj);
							if (tag != -1)
							{
								o.d.SetLang((Data.eLANG)tag);
								if (!o.d.steam)
								{
									this.SetAdsTitle();
									this.donation.SetTitle();
								}
								o.ui._box.RefreshTitle(BoxManager.eCATEGORY.SETTING);
								return true;
							}
							if (!o.d.steam)
							{
								// The ads toggle can be used while the store is ready, or at any
								// time once ad removal is bought.
								if (this.IsValidPurchaser() || o.d.Purchase(Purchaser.eTYPE.ADS) == 1)
								{
									tag = this.ads.Touched(obj);
									if (tag != -1)
									{
										if (tag == 0)
										{
											this.ads_prompt.Remove();
											o.d.SetAds(1);
											this.ads.Set(1, 0);
										}
										else
										{
											if (tag == 1)
											{
												if (o.d.Purchase(Purchaser.eTYPE.ADS) == 0)
												{
													this.ads_prompt.ShowAds();
												}
												else
												{
													o.d.SetAds(0);
													this.ads.Set(0, 0);
												}
											}
										}
										return true;
									}
								}
								if (this.b_link.gameObject == obj)
								{
									this.LinkOwnPage();
									return true;
								}
								if (this.b_restore.gameObject == obj)
								{
									o.purchaser.RestorePurchases();
									o.sound.BoxOneShot(SoundListener.eBOX_SE.DESIDE);
									return true;
								}
							}
							else
							{
								tag = this.full_screen.Touched(obj);
								if (tag == 0)
								{
									UnityEngine.Screen.fullScreen = true;
									this.full_screen.Set(1, 0);
									return true;
								}
								if (tag == 1)
								{
									UnityEngine.Screen.fullScreen = false;
									this.full_screen.Set(0, 0);
									return true;
								}
							}
							if (this.b_twitter.gameObject == obj)
							{
								this.LinkTwitter();
								return true;
							}
						}
					}
				}
			}
			return false;
		}
		/// <summary>
		/// Same effect as the prompts' cancel buttons: ads go back to 1, or the donation entry is
		/// undone.
		/// </summary>
		public override bool BackKey()
		{
			if (this.ads_prompt.IsOpenPrompt())
			{
				o.sound.BoxOneShot(SoundListener.eBOX_SE.ERROR);
				this.ads_prompt.HideAds();
				o.d.SetAds(1);
				this.ads.Set(1, 0);
				return true;
			}
			if (this.donation_prompt.IsOpenPrompt())
			{
				o.sound.BoxOneShot(SoundListener.eBOX_SE.ERROR);
				this.donation_prompt.HideAds();
				this.donation.Undo();
				return true;
			}
			return false;
		}
		/// <summary>
		/// Opens an external page in the system browser.
		/// </summary>
		private void LinkOwnPage()
		{
			string url = "https://store.example/apps/developer?id=SAMPLEDEV";
			Application.OpenURL(url);
		}
		private void LinkTwitter()
		{
			string url = "https://social.example/sampledev";
			Application.OpenURL(url);
		}
	}
	/// <summary>
	/// Save data panel: two slots with a summary each. Selecting a slot enables save (dimmed, but
	/// still tappable, when saving is not possible now) and, for filled slots, restore and delete,
	/// each confirmed through Prompt. Message explains a refused save.
	/// </summary>
	public class CategoryData : BoxManager.Category
	{
		/// <summary>
		/// Confirmation popup shared by save, restore and delete; type records which action OK will
		/// perform.
		/// </summary>
		public class Prompt
		{
			public enum eSTATE
			{
				NONE,
				SHOW,
				HIDE
			}
			public enum eTYPE
			{
				SAVE,
				RESTORE,
				DELETE
			}
			public BoxManager.CategoryData.Prompt.eSTATE state;
			public BoxManager.CategoryData.Prompt.eTYPE type;
			private Animation anim;
			private CustomText desc;
			private SpriteRenderer b_ok;
			private SpriteRenderer b_cancel;
			public Prompt(GameObject restore_area)
			{
				restore_area.SetActive(true);
				this.anim = restore_area.GetComponent<Animation>();
				this.desc = restore_area.transform.FindChild("prompt/desc").GetComponent<CustomText>();
				this.b_ok = restore_area.transform.FindChild("b_ok").GetComponent<SpriteRenderer>();
				this.b_cancel = restore_area.transform.FindChild("b_cancel").GetComponent<SpriteRenderer>();
				this.desc.Init();
				this.desc.Clear(0f);
			}
			public void Update()
			{
				if (this.state == BoxManager.CategoryData.Prompt.eSTATE.HIDE && !this.anim.isPlaying)
				{
					this.state = BoxManager.CategoryData.Prompt.eSTATE.NONE;
				}
			}
			public bool IsOK(GameObject obj)
			{
				return this.b_ok.gameObject == obj;
			}
			public bool IsCancel(GameObject obj)
			{
				return this.b_cancel.gameObject == obj;
			}
			public void ShowPrompt(BoxManager.CategoryData.Prompt.eTYPE _type)
			{
				this.type = _type;
				this.anim["box_show_restore"].time = 0f;
				this.anim["box_show_restore"].speed = 1f;
				this.anim.Play();
				if (this.type == BoxManager.CategoryData.Prompt.eTYPE.RESTORE)
				{
					this.desc.ReadAll(o.ts.VasesText(20), 0.5f, o.ts.VasesTextSize(20));
				}
				else
				{
					if (this.type == BoxManager.CategoryData.Prompt.eTYPE.SAVE)
					{
						this.desc.ReadAll(o.ts.VasesText(18), 0.5f, o.ts.VasesTextSize(18));
					}
					else
					{
						if (this.type == BoxManager.CategoryData.Prompt.eTYPE.DELETE)
						{
							this.desc.ReadAll(o.ts.VasesText(19), 0.5f, o.ts.VasesTextSize(19));
						}
					}
				}
				this.state = BoxManager.CategoryData.Prompt.eSTATE.SHOW;
			}
			public void HidePrompt()
			{
				this.anim["box_show_restore"].time = this.anim.clip.length;
				this.anim["box_show_restore"].speed = -1f;
				this.anim.Play();
				this.state = BoxManager.CategoryData.Prompt.eSTATE.HIDE;
			}
			public void Clear()
			{
				this.anim["box_show_restore"].time = 0f;
				this.anim["box_show_restore"].speed = -1f;
				this.anim.Play();
				this.state = BoxManager.CategoryData.Prompt.eSTATE.NONE;
			}
		}
		/// <summary>
		/// View of one save slot; id is 1-based and picks both the stored slot and the "DATA.n"
		/// label.
		/// </summary>
		public class SaveData
		{
			private static readonly string ANIM_BOX_DATA_SET = "box_data_set";
			private static readonly string ANIM_BOX_DATA_EMPTY = "box_data_empty";
			private Animation root;
			private int id;
			private CustomText date;
			private CustomText time;
			private CustomText[] key = new CustomText[(int)Data.eKEY.MAX];
			private SpriteRenderer[] items = new SpriteRenderer[17];
			private CustomText fish_fat;
			private CustomText fish_mini;
			private CustomText rope;
			private Data.StockData stock_data;
			public SaveData(GameObject _root, int _id)
			{
				this.id = _id;
				this.root = _root.GetComponent<Animation>();
				this.date = this.SetCustomText("date");
				this.time = this.SetCustomText("time/text");
				for (int i = 0; i < this.key.Length; i++)
				{
					this.key[i] = this.SetCustomText("key_" + (i + 1) + "/text");
				}
				for (int i = 0; i < this.items.Length; i++)
				{
					this.items[i] = this.root.transform.FindChild("item_" + (i + 1)).GetComponent<SpriteRenderer>();
					Data.eITEM item = BoxManager.CategoryItem.tBOX_ITEM_ORDER[i];
					if (item == Data.eITEM.ROPE)
					{
						this.rope = this.SetCustomText("item_" + (i + 1) + "/count");
					}
					else
					{
						if (item == Data.eITEM.FISH_FAT)
						{
							this.fish_fat = this.SetCustomText("item_" + (i + 1) + "/count");
						}
						else
						{
							if (item == Data.eITEM.FISH_MINI)
							{
								this.fish_mini = this.SetCustomText("item_" + (i + 1) + "/count");
							}
						}
					}
				}
			}
			private CustomText SetCustomText(string name)
			{
				CustomText text = this.root.transform.FindChild(name).GetComponent<CustomText>();
				text.Init();
				text.Clear(0f);
				return text;
			}
			/// <summary>
			/// Loads a fresh StockData each call, then jumps to the end of the filled or empty clip
			/// (normalizedTime 1) and fills the texts.
			/// </summary>
			public void SetData()
			{
				if (this.stock_data != null)
				{
					this.stock_data = null;
				}
				this.stock_data = new Data.StockData(this.id);
				o.d.LoadData(this.stock_data, this.stock_data.id);
				if (this.stock_data.enabled == 1)
				{
					this.root[BoxManager.CategoryData.SaveData.ANIM_BOX_DATA_SET].normalizedTime = 1f;
					this.root[BoxManager.CategoryData.SaveData.ANIM_BOX_DATA_SET].speed = 1f;
					this.root.Play(BoxManager.CategoryData.SaveData.ANIM_BOX_DATA_SET);
					this.ShowData();
				}
				else
				{
					this.root[BoxManager.CategoryData.SaveData.ANIM_BOX_DATA_EMPTY].normalizedTime = 1f;
					this.root[BoxManager.CategoryData.SaveData.ANIM_BOX_DATA_EMPTY].speed = 1f;
					this.root.Play(BoxManager.CategoryData.SaveData.ANIM_BOX_DATA_EMPTY);
					this.date.ReadAll("EMPTY", 0f, 1.5f);
				}
			}
			private void ShowData()
			{
				string str = "DATA." + this.id + "\n" + Utils.Date(this.stock_data.save_date);
				this.date.ReadAll(str, 0f, 0f);
				// Hours wrap at 24, so 27:05 shows as "03:05".
				str = (this.stock_data.time.hour % 24).ToString("00") + ":" + this.stock_data.time.minute.ToString("00");
				this.time.ReadAll(str, 0f, 0f);
				for (int i = 0; i < this.key.Length; i++)
				{
					SpriteRenderer frame = this.key[i].transform.parent.GetComponent<SpriteRenderer>();
					// The SWORD entry is hidden until NORMAL_END, judged from the current data
					// rather than from the slot's.
					if (i == (int)Data.eKEY.SWORD && o.d.Achievement(Data.eACHIEVEMENT.NORMAL_END) == 0)
					{
						frame.color = Utils.Alpha(frame.color, 0f);
						this.key[i].ReadAll(string.Empty, 0f, 0f);
					}
					else
					{
						frame.color = Utils.Alpha(frame.color, 1f);
						this.key[i].ReadAll(this.stock_data.key[i] + "%", 0f, 0f);
					}
				}
				for (int i = 0; i < this.items.Length; i++)
				{
					Data.eITEM item = BoxManager.CategoryItem.tBOX_ITEM_ORDER[i];
					if (this.stock_data.item[(int)item] == 0)
					{
						this.items[i].color = Utils.Alpha(this.items[i].color, 0f);
						if (item == Data.eITEM.ROPE)
						{
							this.rope.ReadAll(string.Empty, 0f, 0f);
						}
						else
						{
							if (item == Data.eITEM.FISH_FAT)
							{
								this.fish_fat.ReadAll(string.Empty, 0f, 0f);
							}
							else
							{
								if (item == Data.eITEM.FISH_MINI)
								{
									this.fish_mini.ReadAll(string.Empty, 0f, 0f);
								}
							}
						}
					}
					else
					{
						this.items[i].color = Utils.Alpha(this.items[i].color, 1f);
						int count = this.stock_data.item[(int)item];
						if (item == Data.eITEM.ROPE)
						{
							this.rope.ReadAll(string.Empty + count, 0f, 0f);
						}
						else
						{
							if (item == Data.eITEM.FISH_FAT)
							{
								this.fish_fat.ReadAll(string.Empty + count, 0f, 0f);
							}
							else
							{
								if (item == Data.eITEM.FISH_MINI)
								{
									this.fish_mini.ReadAll(string.Empty + count, 0f, 0f);
								}
							}
						}
					}
				}
			}
			/// <summary>
			/// False until SetData has loaded a slot marked as enabled.
			/// </summary>
			public bool IsSaved()
			{
				return this.stock_data != null && this.stock_data.enabled == 1;
			}
			/// <summary>
			/// Needs SetData to have run first: the current data is saved, then the given StockData
			/// is written into this slot.
			/// </summary>
			public void Save(Data.StockData stock)
			{
				if (this.stock_data != null)
				{
					o.d.SaveData();
					o.d.SaveStockData(stock, this.stock_data.id);
				}
			}
			/// <summary>
			/// Saves the current data, then asks o.ui to restore this slot's id.
			/// </summary>
			public void Restore()
			{
				o.d.SaveData();
				o.ui.Restore(this.id);
			}
			public void Delete()
			{
				if (this.stock_data != null)
				{
					o.d.DeleteStockData(this.stock_data, this.stock_data.id);
				}
			}
			public GameObject Obj()
			{
				return this.root.gameObject;
			}
		}
		private BoxManager.CategoryData.SaveData[] data = new BoxManager.CategoryData.SaveData[2];
		private Animation b_save;
		private Animation b_restore;
		private Animation b_delete;
		private SpriteRenderer select_bg;
		private BoxManager.CategoryData.Prompt prompt;
		private BoxManager.Message msg;
		private bool valid_save;
		/// <summary>
		/// 0-based index of the selected slot, or -1 when none is selected.
		/// </summary>
		private int current_data = -1;
		public override void Init(BoxManager.eCATEGORY _category, GameObject _root, BoxManager _invoker)
		{
			base.Init(_category, _root, _invoker);
			for (int i = 0; i < this.data.Length; i++)
			{
				this.data[i] = new BoxManager.CategoryData.SaveData(this.root.transform.FindChild("data_" + (i + 1)).gameObject, i + 1);
			}
			GameObject button = this.root.transform.FindChild("b_save").gameObject;
			this.b_save = button.GetComponent<Animation>();
			button = this.root.transform.FindChild("b_restore").gameObject;
			this.b_restore = button.GetComponent<Animation>();
			button = this.root.transform.FindChild("b_delete").gameObject;
			this.b_delete = button.GetComponent<Animation>();
			this.select_bg = this.root.transform.FindChild("select_bg").GetComponent<SpriteRenderer>();
			this.prompt = new BoxManager.CategoryData.Prompt(this.root.transform.FindChild("restore_area").gameObject);
			this.msg = new BoxManager.Message(this.root.transform.FindChild("message").gameObject);
			this.Clear();
		}
		/// <summary>
		/// Saving needs GAME mode, the hero in STAY or FISHING, and o.d.unabled clear.
		/// </summary>
		private bool IsPossibleToSave()
		{
			if (o.d.Mode() == Data.eMODE.GAME)
			{
				Character.eSTATE state = o.GetHero()._state;
				if (state == Character.eSTATE.STAY || state == Character.eSTATE.FISHING)
				{
					return !o.d.unabled;
				}
			}
			return false;
		}
		public override void Clear()
		{
			this.SetButton(this.b_save.gameObject, false, true);
			this.SetButton(this.b_restore.gameObject, false, false);
			this.SetButton(this.b_delete.gameObject, false, false);
			this.select_bg.gameObject.SetActive(false);
			this.prompt.Clear();
			this.msg.Clear();
			this.current_data = -1;
		}
		/// <summary>
		/// An enabled button with chk_valid_save keeps its collider but is drawn at 0.2 when saving
		/// is impossible, so a tap still arrives and Touched shows the INVALID_SAVE message.
		/// Disabled buttons are dimmed and lose their collider.
		/// </summary>
		private void SetButton(GameObject b, bool enabled, bool chk_valid_save)
		{
			SpriteRenderer sprite_renderer = b.GetComponent<SpriteRenderer>();
			BoxCollider2D collider = b.GetComponent<BoxCollider2D>();
			if (enabled)
			{
				if (!chk_valid_save || this.IsPossibleToSave())
				{
					sprite_renderer.color = Utils.Alpha(sprite_renderer.color, 1f);
				}
				else
				{
					sprite_renderer.color = Utils.Alpha(sprite_renderer.color, 0.2f);
				}
				collider.enabled = true;
			}
			else
			{
				sprite_renderer.color = Utils.Alpha(sprite_renderer.color, 0.2f);
				collider.enabled = false;
			}
		}
		public override void Show()
		{
			this.state = BoxManager.Category.eSTATE.SHOW;
		}
		public override void Hide()
		{
			this.state = BoxManager.Category.eSTATE.HIDE;
		}
		public override void Showing()
		{
			this.root.SetActive(true);
			this.invoker.FinishedShow();
			for (int i = 0; i < this.data.Length; i++)
			{
				this.data[i].SetData();
			}
			this.state = BoxManager.Category.eSTATE.RUN;
		}
		public override void Hiding()
		{
			this.root.SetActive(false);
			this.invoker.FinishedHide();
			this.state = BoxManager.Category.eSTATE.NONE;
		}
		public override void Running()
		{
			this.prompt.Update();
			this.msg.Update();
		}
		public override bool IsPossibleShowInterstitial()
		{
			return true;
		}
		/// <summary>
		/// An open prompt takes every touch. OK performs its type: restore reloads the slot and
		/// closes the box; save writes and redraws the slot and enables restore and delete; delete
		/// clears it and disables them. An open message closes on any touch, then the buttons and
		/// slots are tried.
		/// </summary>
		public override bool Touched(GameObject obj)
		{
			if (this.prompt.state == BoxManager.CategoryData.Prompt.eSTATE.SHOW)
			{
				if (this.prompt.IsOK(obj))
				{
					this.prompt.HidePrompt();
					if (this.prompt.type == BoxManager.CategoryData.Prompt.eTYPE.RESTORE)
					{
						o.sound.BoxOneShot(SoundListener.eBOX_SE.DESIDE);
						this.data[this.current_data].Restore();
						BoxManager.box.Restore();
						o.ui.InitBoxIcon();
						o.map.SetForceCameraSize();
					}
					else
					{
						if (this.prompt.type == BoxManager.CategoryData.Prompt.eTYPE.SAVE)
						{
							o.sound.BoxOneShot(SoundListener.eBOX_SE.TARGET);
							this.data[this.current_data].Save(o.d.current);
							this.data[this.current_data].SetData();
							this.SetButton(this.b_restore.gameObject, true, false);
							this.SetButton(this.b_delete.gameObject, true, false);
						}
						else
						{
							if (this.prompt.type == BoxManager.CategoryData.Prompt.eTYPE.DELETE)
							{
								o.sound.BoxOneShot(SoundListener.eBOX_SE.ERROR);
								this.data[this.current_data].Delete();
								this.data[this.current_data].SetData();
								this.SetButton(this.b_restore.gameObject, false, false);
								this.SetButton(this.b_delete.gameObject, false, false);
							}
						}
					}
				}
				else
				{
					if (this.prompt.IsCancel(obj))
					{
						this.prompt.HidePrompt();
						o.sound.BoxOneShot(SoundListener.eBOX_SE.ERROR);
					}
				}
				return true;
			}
			if (this.msg.state == BoxManager.Message.eSTATE.SHOW)
			{
				this.msg.HideMsg();
				o.sound.BoxOneShot(SoundListener.eBOX_SE.CURSOR);
				return true;
			}
			if (this.b_save.gameObject == obj)
			{
				// Save needs a selected slot; without one, the tap falls through and returns
				// false.
				if (this.current_data != -1)
				{
					if (this.IsPossibleToSave())
					{
						this.b_save["box_data_b_save"].time = 0f;
						this.b_save["box_data_b_save"].speed = 1f;
						this.b_save.Play();
						this.prompt.ShowPrompt(BoxManager.CategoryData.Prompt.eTYPE.SAVE);
						o.sound.BoxOneShot(SoundListener.eBOX_SE.DESIDE);
					}
					else
					{
						o.sound.BoxOneShot(SoundListener.eBOX_SE.ERROR);
						this.msg.ShowMsg(BoxManager.Message.eTYPE.INVALID_SAVE);
					}
					return true;
				}
			}
			else
			{
				if (this.b_restore.gameObject == obj)
				{
					if (this.current_data != -1 && this.data[this.current_data].IsSaved())
					{
						this.b_restore["box_data_b_restore"].time = 0f;
						this.b_restore["box_data_b_restore"].speed = 1f;
						this.b_restore.Play();
						this.prompt.ShowPrompt(BoxManager.CategoryData.Prompt.eTYPE.RESTORE);
						o.sound.BoxOneShot(SoundListener.eBOX_SE.DESIDE);
						return true;
					}
				}
				else
				{
					if (this.b_delete.gameObject == obj)
					{
						if (this.current_data != -1 && this.data[this.current_data].IsSaved())
						{
							this.b_delete["box_data_b_delete"].time = 0f;
							this.b_delete["box_data_b_delete"].speed = 1f;
							this.b_delete.Play();
							this.prompt.ShowPrompt(BoxManager.CategoryData.Prompt.eTYPE.DELETE);
							o.sound.BoxOneShot(SoundListener.eBOX_SE.DESIDE);
							return true;
						}
					}
					else
					{
						if (this.data[0].Obj() == obj)
						{
							this.DataTouched(0);
							return true;
						}
						if (this.data[1].Obj() == obj)
						{
							this.DataTouched(1);
							return true;
						}
					}
				}
			}
			return false;
		}
		/// <summary>
		/// Tapping the selected slot deselects it and disables all three buttons; another slot
		/// becomes selected, with restore and delete enabled only if it holds data.
		/// </summary>
		private void DataTouched(int index)
		{
			o.sound.BoxOneShot(SoundListener.eBOX_SE.CURSOR);
			if (this.current_data == index)
			{
				this.select_bg.gameObject.SetActive(false);
				this.SetButton(this.b_save.gameObject, false, false);
				this.SetButton(this.b_restore.gameObject, false, false);
				this.SetButton(this.b_delete.gameObject, false, false);
				this.current_data = -1;
				return;
			}
			this.select_bg.gameObject.SetActive(true);
			this.select_bg.transform.localPosition = this.data[index].Obj().transform.localPosition;
			this.SetButton(this.b_save.gameObject, true, true);
			if (this.data[index].IsSaved())
			{
				this.SetButton(this.b_restore.gameObject, true, false);
				this.SetButton(this.b_delete.gameObject, true, false);
			}
			else
			{
				this.SetButton(this.b_restore.gameObject, false, false);
				this.SetButton(this.b_delete.gameObject, false, false);
			}
			this.current_data = index;
		}
		/// <summary>
		/// Always false, so the back key is never consumed by this panel.
		/// </summary>
		public override bool BackKey()
		{
			return false;
		}
	}
	/// <summary>
	/// Tab strip. parts are found by the lowercased category names; the active tab is drawn at
	/// alpha 1 and the others at 0.5. Select starts a 0.3 s change that Update animates.
	/// </summary>
	public class CategorySelector
	{
		public BoxManager.eCATEGORY current;
		public BoxManager.eCATEGORY prev;
		private SpriteRenderer[] parts = new SpriteRenderer[(int)BoxManager.eCATEGORY.MAX];
		private SpriteRenderer selector;
		private float elapsed_time;
		private float limit;
		public CategorySelector(GameObject category_selector)
		{
			this.current = BoxManager.eCATEGORY.CHARACTER;
			this.prev = this.current;
			for (int i = 0; i < this.parts.Length; i++)
			{
				BoxManager.eCATEGORY cat = (BoxManager.eCATEGORY)i;
				this.parts[i] = category_selector.transform.FindChild(cat.ToString().ToLower()).GetComponent<SpriteRenderer>();
				if (cat == BoxManager.eCATEGORY.CHARACTER)
				{
					this.parts[i].color = Utils.Alpha(this.parts[i].color, 1f);
				}
				else
				{
					this.parts[i].color = Utils.Alpha(this.parts[i].color, 0.5f);
				}
			}
			this.selector = category_selector.transform.FindChild("selector").GetComponent<SpriteRenderer>();
		}
		/// <summary>
		/// rate runs from 0 to 1 over limit seconds: the old tab fades from 1 to 0.5, the new one
		/// rises from 0.5 to 1, and the selector's y is lerped from its current spot. Example: at
		/// 0.15 s rate is 0.5, old alpha 0.75, new 0.75.
		/// </summary>
		public void Update()
		{
			if (this.limit > 0f)
			{
				this.elapsed_time += Time.deltaTime;
				float rate = this.elapsed_time / this.limit;
				rate = ((rate <= 1f) ? rate : 1f);
				SpriteRenderer spriteRenderer = this.parts[(int)this.prev];
				spriteRenderer.color = Utils.Alpha(spriteRenderer.color, 1f - 0.5f * rate);
				spriteRenderer = this.parts[(int)this.current];
				spriteRenderer.color = Utils.Alpha(spriteRenderer.color, 0.5f + 0.5f * rate);
				Vector2 pos = Vector2.Lerp(this.selector.transform.localPosition, spriteRenderer.transform.localPosition, rate);
				this.selector.transform.localPosition = new Vector2(this.selector.transform.localPosition.x, pos.y);
				// The change stops once rate has reached 1 and the selector is at the tab.
				if (Utils.Approximately(pos, spriteRenderer.transform.localPosition) && Mathf.Approximately(rate, 1f))
				{
					this.limit = 0f;
				}
			}
		}
		/// <summary>
		/// True only for a tab other than the current one; tapping the active tab returns false, so
		/// the touch goes on to the other handlers.
		/// </summary>
		public bool Select(GameObject obj)
		{
			bool result = false;
			for (int i = 0; i < this.parts.Length; i++)
			{
				if (obj == this.parts[i].gameObject)
				{
					BoxManager.eCATEGORY cat = (BoxManager.eCATEGORY)i;
					if (this.current != cat)
					{
						this.prev = this.current;
						this.current = cat;
						this.elapsed_time = 0f;
						this.limit = 0.3f;
						result = true;
					}
				}
			}
			return result;
		}
	}
	/// <summary>
	/// Per character type, by enum value: the animator controller plus stay and walk clips used by
	/// ContentsCharacter.
	/// </summary>
	[HideInInspector]
	public BoxManager.AnimationList[] animation_list = new BoxManager.AnimationList[36];
	/// <summary>
	/// Set by Show; nested panels call BoxManager.box for Hide, Retry and Restore.
	/// </summary>
	public static BoxManager box;
	public BoxManager.eSTATE state;
	public Character target;
	private Animation anim;
	public Sprite[] character_sprite = new Sprite[36];
	/// <summary>
	/// Indexed by item value in DescriptionItem.ZoomIn.
	/// </summary>
	public Sprite[] item_zoom_sprite = new Sprite[18];
	/// <summary>
	/// Rope sprites for counts 1 to 5; a count of 0 reuses the first.
	/// </summary>
	public Sprite[] item_rope = new Sprite[5];
	public Sprite hint_open;
	/// <summary>
	/// Indexed by key value in KeyDesc.
	/// </summary>
	public Sprite[] key_icon_sprite = new Sprite[7];
	/// <summary>
	/// The one help pointer object, or null; Touched compares the touched object to it, and
	/// HideHelp destroys it.
	/// </summary>
	public GameObject help_obj;
	public GameObject help_obj_retry;
	/// <summary>
	/// Which help the pointer and tips refer to; ShowTips and the tips touch handler read it.
	/// </summary>
	public Data.eHELP help;
	public Tips tips;
	public Sprite eye_open;
	public Sprite eye_close;
	private CustomText category_name;
	private BoxManager.Category[] category = new BoxManager.Category[(int)BoxManager.eCATEGORY.MAX];
	private BoxManager.CategorySelector category_selector;
	public BoxManager.eTARGET_DESC target_desc;
	private GameObject purchases_success;
	private GameObject purchases_success_exit;
	/// <summary>
	/// Set after a watched video or a finished purchase; ShowInterstitial does nothing while it is
	/// set, and Show clears it.
	/// </summary>
	private bool dont_show_intertitial;
	[Serializable]
	public class AnimationList
	{
		public RuntimeAnimatorController controller;
		public List<AnimationClip> stay = new List<AnimationClip>();
		public List<AnimationClip> walk = new List<AnimationClip>();
	}
	/// <summary>
	/// Opens the box: the categories are built only when the opening clip stops, in Update, so each
	/// Show creates fresh panel objects. Passing true starts the target_desc START sequence.
	/// </summary>
	public void Show(bool _target_desc = false)
	{
		this.target_desc = BoxManager.eTARGET_DESC.NONE;
		if (_target_desc)
		{
			this.target_desc = BoxManager.eTARGET_DESC.START;
		}
		this.dont_show_intertitial = false;
		BoxManager.box = this;
		this.target = o.map._target;
		this.state = BoxManager.eSTATE.SHOW;
		this.anim = base.GetComponent<Animation>();
		this.anim.Play();
		o.sound.BoxOneShot(SoundListener.eBOX_SE.SHOWING);
	}
	/// <summary>
	/// Closes any purchase prompt, resets character materials so no gradient remains, and plays
	/// "box_show" backward; Update then calls o.ui.EndBox when it stops.
	/// </summary>
	public void Hide()
	{
		this.RemovePurchasesSuccess();
		(this.category[(int)BoxManager.eCATEGORY.CHARACTER] as BoxManager.CategoryCharacter).SetNormalMaterial();
		this.state = BoxManager.eSTATE.HIDE;
		this.anim["box_show"].time = this.anim.clip.length;
		this.anim["box_show"].speed = -1f;
		this.anim.Play();
	}
	/// <summary>
	/// Creates one panel per category, each bound to "category/&lt;lowercased name&gt;", shows
	/// CHARACTER first and, without o.d.steam, starts loading a video if none is loaded.
	/// </summary>
	private void Init()
	{
		GameObject category_selector = base.transform.FindChild("category_selector").gameObject;
		this.category_selector = new BoxManager.CategorySelector(category_selector);
		this.category[(int)BoxManager.eCATEGORY.CHARACTER] = new BoxManager.CategoryCharacter();
		this.category[(int)BoxManager.eCATEGORY.ITEM] = new BoxManager.CategoryItem();
		this.category[(int)BoxManager.eCATEGORY.KEY] = new BoxManager.CategoryKey();
		this.category[(int)BoxManager.eCATEGORY.ACHIEVEMENT] = new BoxManager.CategoryAchievement();
		this.category[(int)BoxManager.eCATEGORY.SETTING] = new BoxManager.CategorySetting();
		this.category[(int)BoxManager.eCATEGORY.DATA] = new BoxManager.CategoryData();
		for (int i = 0; i < this.category.Length; i++)
		{
			GameObject root = base.transform.FindChild("category/" + ((BoxManager.eCATEGORY)i).ToString().ToLower()).gameObject;
			this.category[i].Init((BoxManager.eCATEGORY)i, root, this);
		}
		this.category_name = base.transform.FindChild("category/name").GetComponent<CustomText>();
		this.category_name.Init();
		this.ShowCategory(BoxManager.eCATEGORY.CHARACTER);
		if (!o.d.steam && !o.complete_load_video)
		{
			o.manager.LoadVideo();
		}
	}
	/// <summary>
	/// Categories are updated in index order, so when the new tab's index is higher than the old
	/// one, its Showing runs in the same frame as the old tab's Hiding.
	/// </summary>
	private void Update()
	{
		if (this.state == BoxManager.eSTATE.RUN)
		{
			this.category_selector.Update();
			for (int i = 0; i < this.category.Length; i++)
			{
				this.category[i].Update();
			}
			return;
		}
		if (this.state == BoxManager.eSTATE.SHOW)
		{
			if (!this.anim.isPlaying)
			{
				this.Init();
				this.state = BoxManager.eSTATE.RUN;
				return;
			}
		}
		else
		{
			if (this.state == BoxManager.eSTATE.HIDE)
			{
				if (!this.anim.isPlaying)
				{
					this.state = BoxManager.eSTATE.NONE;
					this.RemovePurchasesSuccess();
					o.ui.EndBox();
				}
			}
		}
	}
	private void Retry()
	{
		this.Hide();
		o.ui.SetInfo(Info.eINFO.RETRY);
	}
	private void Restore()
	{
		this.Hide();
		o.ui.SetInfo(Info.eINFO.RESTORE);
	}
	public void RefreshTitle(BoxManager.eCATEGORY _category)
	{
		this.category_name.ReadAll(o.ts.CategoryName(_category), 0.5f, o.ts.CategoryNameSize(_category));
	}
	/// <summary>
	/// Clear comes before Show so a reopened tab always starts unselected and unscrolled.
	/// </summary>
	private void ShowCategory(BoxManager.eCATEGORY _category)
	{
		this.RefreshTitle(_category);
		this.category[(int)_category].Clear();
		this.category[(int)_category].Show();
	}
	/// <summary>
	/// Only starts the old panel's hide; its Hiding then calls FinishedHide, which shows the tab
	/// now current.
	/// </summary>
	private void HideCategory(BoxManager.eCATEGORY _category)
	{
		this.category_name.Clear(0.5f);
		this.category[(int)_category].Hide();
	}
	public void FinishedShow()
	{
	}
	public void FinishedHide()
	{
		this.ShowCategory(this.category_selector.current);
	}
	public Character GetTarget()
	{
		return this.target;
	}
	/// <summary>
	/// With WebMediator.no_native, the refresh runs after a 2 s coroutine; otherwise the key panel
	/// refreshes at once, but only while the box is running.
	/// </summary>
	public void LoadVideo()
	{
		if (WebMediator.no_native)
		{
			base.StartCoroutine("loadVideo");
			return;
		}
		if (this.state == BoxManager.eSTATE.RUN)
		{
			BoxManager.CategoryKey categoryKey = this.category[2] as BoxManager.CategoryKey;
			categoryKey.LoadVideo();
		}
	}
	/// <summary>
	/// Started by name through StartCoroutine, so renaming this method breaks that call.
	/// </summary>
	private IEnumerator loadVideo()
	{
		yield return new WaitForSeconds(2f);
		BoxManager.CategoryKey ck = this.category[2] as BoxManager.CategoryKey;
		ck.LoadVideo();
		yield break;
	}
	/// <summary>
	/// The hint is only granted while the KEY tab is current; the next video load starts after
	/// that.
	/// </summary>
	public void videoAdPlayed()
	{
		if (this.category_selector.current == BoxManager.eCATEGORY.KEY)
		{
			BoxManager.CategoryKey categoryKey = this.category[2] as BoxManager.CategoryKey;
			categoryKey.VideoAdPlayed();
			o.manager.LoadVideo();
		}
	}
	/// <summary>
	/// A single pointer is reused: created from the prefab on first use, then moved under the given
	/// parent with a local position and a uniform scale.
	/// </summary>
	public void ShowHelp(Data.eHELP _help, Transform parent, Vector2 pos, float scale)
	{
		if (this.help_obj == null)
		{
			GameObject prefab = (GameObject)Resources.Load("prefabs/box_help");
			this.help_obj = ((GameObject)UnityEngine.Object.Instantiate(prefab, parent, false)).GetComponent<Transform>().gameObject;
		}
		this.help = _help;
		this.help_obj.transform.parent = parent;
		this.help_obj.transform.localPosition = new Vector3(pos.x, pos.y, this.help_obj.transform.localPosition.z);
		this.help_obj.transform.localScale = new Vector3(scale, scale, 1f);
	}
	public void ShowRetryHelp(Transform parent, Vector2 pos, float scale)
	{
		if (this.help_obj_retry == null)
		{
			GameObject prefab = (GameObject)Resources.Load("prefabs/box_help_retry");
			this.help_obj_retry = ((GameObject)UnityEngine.Object.Instantiate(prefab, parent, false)).GetComponent<Transform>().gameObject;
		}
		this.help_obj_retry.transform.parent = parent;
		this.help_obj_retry.transform.localPosition = new Vector3(pos.x, pos.y, this.help_obj_retry.transform.localPosition.z);
		this.help_obj_retry.transform.localScale = new Vector3(scale, scale, 1f);
	}
	public void HideHelp()
	{
		if (this.help_obj != null)
		{
			UnityEngine.Object.Destroy(this.help_obj);
			this.help_obj = null;
		}
	}
	public void HideRetryHelp()
	{
		if (this.help_obj_retry != null)
		{
			UnityEngine.Object.Destroy(this.help_obj_retry);
			this.help_obj_retry = null;
		}
	}
	/// <summary>
	/// Replaces any tips already showing; the content is chosen by help.
	/// </summary>
	public void ShowTips()
	{
		if (this.tips != null)
		{
			this.HideTips();
		}
		GameObject prefab = (GameObject)Resources.Load("prefabs/box_tips");
		this.tips = ((GameObject)UnityEngine.Object.Instantiate(prefab, o.camera_ui.transform, false)).GetComponent<Tips>();
		this.tips.ShowTips(this.help);
	}
	public void HideTips()
	{
		if (this.tips != null)
		{
			UnityEngine.Object.Destroy(this.tips.gameObject);
			this.tips = null;
		}
	}
	/// <summary>
	/// After HINT tips, the hint panel is rebuilt so rows can now show hint text; target_desc
	/// returns to NONE in every case.
	/// </summary>
	public void EndTips(Data.eHELP help)
	{
		if (help == Data.eHELP.HINT)
		{
			(this.category[(int)BoxManager.eCATEGORY.KEY] as BoxManager.CategoryKey).ShowHintContents();
		}
		o.ui._box.target_desc = BoxManager.eTARGET_DESC.NONE;
	}
	/// <summary>
	/// In the SETTING tab the panel is updated, and when o.purchaser.m_PurchaseProcessing is set,
	/// interstitials are held back and the success prompt shown; in other tabs only the stored ads
	/// value changes.
	/// </summary>
	public void DecideNoAds()
	{
		if (this.category_selector.current == BoxManager.eCATEGORY.SETTING)
		{
			(this.category[4] as BoxManager.CategorySetting).DecideNoAds();
			if (o.purchaser.m_PurchaseProcessing)
			{
				this.dont_show_intertitial = true;
				Utils.SetInterstitialCount(true);
				this.PurchasesSuccess(Purchaser.eTYPE.ADS);
				return;
			}
		}
		else
		{
			o.d.SetAds(0);
		}
	}
	public void DecideDonation(Purchaser.eTYPE type)
	{
		if (this.category_selector.current == BoxManager.eCATEGORY.SETTING)
		{
			(this.category[4] as BoxManager.CategorySetting).DecideDonation(type);
			if (o.purchaser.m_PurchaseProcessing)
			{
				this.dont_show_intertitial = true;
				Utils.SetInterstitialCount(true);
				this.PurchasesSuccess(type);
				return;
			}
		}
		else
		{
			o.d.SetDonation(type, 1);
		}
	}
	/// <summary>
	/// Replaces any previous prompt; returns the prompt's text so the caller can set it, and keeps
	/// the exit child that Touched checks.
	/// </summary>
	private CustomText SetPurchasesPromptObj()
	{
		this.RemovePurchasesSuccess();
		GameObject gameObject = (GameObject)Resources.Load("prefabs/box_purchase_success");
		this.purchases_success = UnityEngine.Object.Instantiate<GameObject>(gameObject, o.camera_ui.transform, false).gameObject;
		this.purchases_success.SetActive(true);
		Animation success_anim = this.purchases_success.GetComponent<Animation>();
		CustomText desc = this.purchases_success.transform.FindChild("prompt/desc").GetComponent<CustomText>();
		desc.Init();
		desc.Clear(0f);
		this.purchases_success_exit = this.purchases_success.transform.FindChild("exit").gameObject;
		success_anim["box_show_purchases_success"].time = 0f;
		success_anim["box_show_purchases_success"].speed = 1f;
		success_anim.Play();
		return desc;
	}
	private void PurchasesSuccess(Purchaser.eTYPE type)
	{
		CustomText customText = this.SetPurchasesPromptObj();
		if (type == Purchaser.eTYPE.ADS)
		{
			customText.ReadAll(o.ts.PurchasesText(TextSet.PurchaseData.eTYPE.ADS_SUCCESS), 0.5f, o.ts.PurchasesTextSize(TextSet.PurchaseData.eTYPE.ADS_SUCCESS));
			return;
		}
		if (type >= Purchaser.eTYPE.DONATION_1 && type <= Purchaser.eTYPE.DONATION_3)
		{
			customText.ReadAll(o.ts.PurchasesText(TextSet.PurchaseData.eTYPE.DONATION_SUCCESS), 0.5f, o.ts.PurchasesTextSize(TextSet.PurchaseData.eTYPE.DONATION_SUCCESS));
		}
	}
	private void RemovePurchasesSuccess()
	{
		if (this.purchases_success != null)
		{
			UnityEngine.Object.Destroy(this.purchases_success);
			this.purchases_success = null;
			this.purchases_success_exit = null;
		}
	}
	/// <summary>
	/// Acts only while o.purchaser.m_PurchaseProcessing is set: closes the setting prompts if that
	/// tab is current and shows the failure text.
	/// </summary>
	public void FailurePurchase(PurchaseFailureReason failureReason)
	{
		if (o.purchaser.m_PurchaseProcessing)
		{
			if (this.category_selector.current == BoxManager.eCATEGORY.SETTING)
			{
				(this.category[4] as BoxManager.CategorySetting).FailurePurchase();
			}
			CustomText customText = this.SetPurchasesPromptObj();
			customText.ReadAll(o.ts.PurchasesText(TextSet.PurchaseData.eTYPE.FAILURE), 0.5f, o.ts.PurchasesTextSize(TextSet.PurchaseData.eTYPE.FAILURE));
		}
	}
	/// <summary>
	/// Null or non-RUN touches return false. Order: tab strip (blocked during target_desc), help
	/// pointer, tips, current category (also blocked during target_desc), then the purchase
	/// prompt's exit.
	/// </summary>
	public bool Touched(GameObject obj)
	{
		if (obj != null && this.state == BoxManager.eSTATE.RUN)
		{
			if (this.target_desc == BoxManager.eTARGET_DESC.NONE && this.category_selector.Select(obj))
			{
				o.sound.BoxOneShot(SoundListener.eBOX_SE.CATEGORY_CHG);
				this.HideHelp();
				this.HideTips();
				this.HideCategory(this.category_selector.prev);
				return true;
			}
			if (obj == this.help_obj)
			{
				o.sound.BoxOneShot(SoundListener.eBOX_SE.ERROR);
				if (this.help == Data.eHELP.KEY)
				{
					(this.category[(int)BoxManager.eCATEGORY.KEY] as BoxManager.CategoryKey).EnabledKeyTips();
				}
				this.HideHelp();
				this.ShowTips();
				return true;
			}
			if (this.tips != null && obj == this.tips.gameObject)
			{
				o.sound.BoxOneShot(SoundListener.eBOX_SE.CATEGORY_CHG);
				// Tips report false when they are finished: the help is marked seen and the
				// reference dropped, and finishing KEY help goes on to the HINT pointer.
				if (!this.tips.Touched())
				{
					o.d.SetHelp(this.help, 1);
					this.tips = null;
					if (this.help == Data.eHELP.KEY)
					{
						(this.category[(int)BoxManager.eCATEGORY.KEY] as BoxManager.CategoryKey).ShowHintHelp();
					}
				}
				return true;
			}
			if (this.target_desc == BoxManager.eTARGET_DESC.NONE && this.category[(int)this.category_selector.current].Touched(obj))
			{
				return true;
			}
			if (obj == this.purchases_success_exit)
			{
				this.RemovePurchasesSuccess();
			}
		}
		return false;
	}
	/// <summary>
	/// The purchase prompt closes first; otherwise the current category decides.
	/// </summary>
	public bool BackKey()
	{
		if (this.state == BoxManager.eSTATE.RUN)
		{
			if (this.purchases_success != null)
			{
				this.RemovePurchasesSuccess();
				return true;
			}
			return this.category[(int)this.category_selector.current].BackKey();
		}
		return false;
	}
	/// <summary>
	/// Skipped while dont_show_intertitial is set.
	/// </summary>
	public void ShowInterstitial()
	{
		if (!this.dont_show_intertitial)
		{
			o.manager.setInterstitialShowedFlag(true);
			WebMediator.ShowInterstitial();
		}
	}
}
