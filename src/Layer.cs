/*
 * Keeps a list of every Origin at or below this object so the whole group can be switched between
 * UI.LAYER_IGNORE (Hide) and each Origin's default_layer (Show). Add and Remove update that list
 * as objects join or leave. It also holds the characters standing in this layer and, in Sort,
 * rewrites their sprite sortingOrder from their vertical position. When the hero is in the
 * target's area, that order is built around the hero's own order.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class Layer : Module
{
    public static readonly int[] BUILDING_MAX = new int[] { 1, 0, 9, 8, 12, 8, 0, 5 };

    public int layer;
    public bool hero;
    /// <summary>
    /// Pairs an Origin with the GameObject name taken when the entry is built, so Hide and Show can
    /// still log which entry it was after origin reads as null (Unity's overloaded null check is
    /// true for a destroyed object).
    /// </summary>
    public class LayerObject
    {
        public string name;
        public Origin origin;

        public LayerObject(Origin _origin)
        {
            origin = _origin;
            name = _origin.gameObject.name;
        }
    }
    public Area[] house = new Area[0];

    List<LayerObject> list = new List<LayerObject>();
    int count;
    List<Character> ch_list = new List<Character>();

    /// <summary>
    /// Show runs before the list is cleared, so objects tracked until now get their default_layer
    /// back first. The list is then rebuilt from this object's own Origin plus every descendant
    /// that has one.
    /// </summary>
    public void Init(int _layer)
    {
        layer = _layer;

        Show();

        list.Clear();
        list.Add(new LayerObject(GetComponent<Origin>()));
        SetList(transform, ref list);
    }
    /// <summary>
    /// Restores and rebuilds the list for the current layer number, dropping anything added through
    /// Add that is not a descendant.
    /// </summary>
    public void Clear()
    {
        Init(layer);
    }
    /// <summary>
    /// Walks depth first and skips the parent itself. It recurses into every child, even one
    /// without an Origin, so Origins nested under plain transforms are still found; duplicates are
    /// not checked.
    /// </summary>
    public void SetList(Transform parent, ref List<Layer.LayerObject> list)
    {
        for (int i = 0; i < parent.childCount; i++)
        {
            Transform child = parent.GetChild(i);
            Origin origin = child.GetComponent<Origin>();

            if (origin != null)
            {
                list.Add(new LayerObject(origin));
            }

            SetList(child, ref list);
        }
    }
    public void DelList(Transform parent, ref List<Layer.LayerObject> list)
    {
        for (int i = 0; i < parent.childCount; i++)
        {
            Transform child = parent.GetChild(i);
            Origin origin = child.GetComponent<Origin>();

            if (origin != null)
            {
                // RemoveAll drops every entry for this Origin, so an object that was added twice
                // goes away in one call.
                list.RemoveAll(x => x.origin.Equals(origin));
            }

            DelList(child, ref list);
        }
    }
    /// <summary>
    /// Adds obj's own Origin and all its descendants; calling it twice for the same object leaves
    /// duplicate entries.
    /// </summary>
    public void Add(GameObject obj)
    {
        Origin origin = obj.GetComponent<Origin>();

        if (origin != null)
        {
            list.Add(new LayerObject(origin));
        }

        SetList(obj.transform, ref list);
    }
    public void Remove(GameObject obj)
    {
        Origin origin = obj.GetComponent<Origin>();

        if (origin != null)
        {
            list.RemoveAll(x => x.origin.Equals(origin));
        }

        DelList(obj.transform, ref list);
    }
    public void Hide()
    {
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].origin != null)
            {
                list[i].origin.gameObject.layer = UI.LAYER_IGNORE;
            }
            else
            {
                Log("i=" + i + " " + list[i].name);
            }
        }
    }
    public void Show()
    {
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].origin != null)
            {
                list[i].origin.gameObject.layer = list[i].origin.default_layer;
            }
            else
            {
                Log("i=" + i + " " + list[i].name);
            }
        }
    }
    /// <summary>
    /// Works on the given subtree only and does not touch the list. Each child with an Origin is
    /// set here, and again when the recursive call visits it as obj.
    /// </summary>
    public void Hide(GameObject obj)
    {
        Origin origin = obj.GetComponent<Origin>();
        if (origin != null)
        {
            obj.layer = UI.LAYER_IGNORE;
        }

        for (int i = 0; i < obj.transform.childCount; i++)
        {
            Transform child = obj.transform.GetChild(i);

            origin = child.GetComponent<Origin>();
            if (origin != null)
            {
                child.gameObject.layer = UI.LAYER_IGNORE;
            }

            Hide(child.gameObject);
        }
    }
    /// <summary>
    /// Returns true in both branches, so Show(GameObject) always descends into every child.
    /// </summary>
    bool show(Transform t)
    {
        Origin origin = t.GetComponent<Origin>();
        if (origin != null)
        {
            t.gameObject.layer = origin.default_layer;
            return true;
        }
        return true;
    }
    public void Show(GameObject obj)
    {
        if (show(obj.transform))
        {
            for (int i = 0; i < obj.transform.childCount; i++)
            {
                Transform child = obj.transform.GetChild(i);
                if (show(child))
                {
                    Show(child.gameObject);
                }
            }
        }
    }
    /// <summary>
    /// The hero flag follows the last HERO added or removed; Sort reads it to choose its ordering
    /// branch.
    /// </summary>
    public void Add(Character ch)
    {
        ch_list.Add(ch);

        if (ch._type == Character.eTYPE.HERO)
        {
            hero = true;
        }
    }
    public void Remove(Character ch)
    {
        ch_list.Remove(ch);

        if (ch._type == Character.eTYPE.HERO)
        {
            hero = false;
        }
    }
    /// <summary>
    /// Orders by local y, highest first. With a at y=3 and b at y=1, b_y.CompareTo(a_y) is -1, so a
    /// comes first; equal heights return 0.
    /// </summary>
    public class yComper : IComparer<Character>
    {
        public int Compare(Character a, Character b)
        {
            float a_y = a.transform.localPosition.y;
            float b_y = b.transform.localPosition.y;
            if (b_y.CompareTo(a_y) != 0) return b_y.CompareTo(a_y);
            return 0;
        }
    }
    /// <summary>
    /// Only characters whose type maps to the same Data.eAREA as the current map target are
    /// reordered; others keep their sortingOrder.
    /// </summary>
    public void Sort()
    {
        Data.eAREA area = o.d.Area(o.map.Target()._type);

        // On the bridge top and indoors nothing is reordered.
        if (area != Data.eAREA.L1_BRIDGE_TOP && area != Data.eAREA.INDOOR)
        {
            List<Character> b_list = new List<Character>();

            // The hero is the anchor only when this layer holds the hero and the hero's area
            // matches the target's.
            if (hero && area == o.d.Area(Character.eTYPE.HERO))
            {
                List<Character> f_list = new List<Character>();

                for (int i = 0; i < ch_list.Count; i++)
                {
                    if (ch_list[i]._type != Character.eTYPE.HERO && area == o.d.Area(ch_list[i]._type))
                    {
                        // A character strictly higher than the hero goes behind; one at exactly
                        // the hero's height is treated as in front.
                        if (ch_list[i].transform.localPosition.y > o.GetHero().transform.localPosition.y)
                        {
                            b_list.Add(ch_list[i]);
                        }
                        else
                        {
                            f_list.Add(ch_list[i]);
                        }
                    }
                }

                b_list.Sort(new yComper());
                f_list.Sort(new yComper());

                for (int i = 0; i < b_list.Count; i++)
                {
                    // Behind list is sorted top-down, so the highest character gets the lowest
                    // order; with hero order 10 and three behind, they get 7, 8 and 9 from top to
                    // bottom.
                    b_list[i]._sprite.sortingOrder = o.GetHero()._sprite.sortingOrder - (b_list.Count - i);
                }

                for (int i = 0; i < f_list.Count; i++)
                {
                    // The front list is also top-down, so the character closest to the hero gets
                    // the order just above it: with hero order 10 and two in front, they get 11
                    // and 12, and the lowest is drawn over the rest.
                    f_list[i]._sprite.sortingOrder = o.GetHero()._sprite.sortingOrder + (i + 1);
                }
            }
            else
            {
                // Without the hero as anchor, every character of this area is ordered among
                // themselves.
                for (int i = 0; i < ch_list.Count; i++)
                {
                    if (area == o.d.Area(ch_list[i]._type))
                    {
                        b_list.Add(ch_list[i]);
                    }
                }

                // With one or no character in the area, orders stay as they are.
                if (b_list.Count > 1)
                {
                    b_list.Sort(new yComper());
                    // The base is the topmost character's via_sortingOrder; with base 5 and three
                    // characters, they get 5, 6 and 7 from top to bottom.
                    int base_order = b_list[0].via_sortingOrder;

                    for (int i = 0; i < b_list.Count; i++)
                    {
                        b_list[i]._sprite.sortingOrder = base_order + i;
                    }
                }
            }
        }
    }
}
