/*
 * Builds and manages the row of answer slots for the current picture. Init takes count slots from
 * the object pool and centres them in the container. FillFirstUnfilled writes a letter into the
 * leftmost empty slot and compares the slot letters with the upper-cased answer. Reset clicks
 * every slot to send the letters back and counts the failed attempts. On every second failure it
 * opens the hint UI.
 */
using System.Collections.Generic;
using UnityEngine;

public class MyGuessThePics_RealNamesUI : MonoBehaviour
{
	public static MyGuessThePics_RealNamesUI instance = null;

	// the container to hold all grids
	public UIWidget container;

	public List<MyGuessThePics_RealNameGridItemUI> real_name_items = new List<MyGuessThePics_RealNameGridItemUI>();

	public int error_times;

	private void Awake()
	{
		instance = this;
	}

	public void Init(int count)
	{
        // The error counter starts again for each new word.
        error_times = 0;

        Clear();

        Transform t = MyAllResources.instance.GetTransform(ItemType._MyGuessThePics_RealNameGridItemUI);

        // For an odd count the middle slot sits at x = 0. For an even count the row is shifted by
        // half a slot so that it stays centred.
        bool b = (count % 2 == 1);

		for(int i=0; i<count; ++i)
        {
            Transform tran = MyObjectPool.instance.GetTrans(t);
            tran.parent = container.transform;
            tran.localScale = Vector3.one;

            // position need calculate
            UIWidget w = tran.GetComponent<UIWidget>();
            w.height = container.height;

            if(b)
            {
                Vector3 pos = Vector3.zero;
                // For count 3 with height h, integer division gives count / 2 = 1, so the slots
                // sit at x = -h, 0 and h.
                pos.x = (i - count / 2) * w.height;
                tran.localPosition = pos;
            }
            else
            {
                Vector3 pos = Vector3.zero;
                // For count 4, count / 2 = 2, so the slots sit at x = -1.5h, -0.5h, 0.5h and 1.5h.
                pos.x = w.height / 2 + ( i - count / 2) * w.height;
                tran.localPosition = pos;
            }

            MyGuessThePics_RealNameGridItemUI item = tran.GetComponent<MyGuessThePics_RealNameGridItemUI>();
            item.InitItem(i);
            real_name_items.Add(item);
        }
	}

	// true when item fill finished
	public bool FillFirstUnfilled(string c, string real_name)
	{
        string temp = string.Empty;
        bool has_inserted = false;

		for (int i=0; i<real_name_items.Count; ++i)
        {
            if (real_name_items[i].Filled)
            {
                temp += real_name_items[i].FilledChar();
            }
            else
            {
                if(!has_inserted)
                {
                    // Only the first empty slot takes the letter. Later empty slots add nothing to
                    // temp.
                    real_name_items[i].FillLetter(c);
                    temp += c;
                    has_inserted = true;
                }
            }
        }

        // The answer is upper-cased, but the placed letters are compared exactly as they are.
        if(temp == real_name.ToUpper())
        {
            return true;
        }

        return false;
	}

	public void Clear()
	{
        for(int i=0; i<real_name_items.Count; ++i)
        {
            real_name_items[i].DestroyMe();
        }
        real_name_items.Clear();
	}

	// true when no unfilled item is left
	// false when an unfilled item exists
	public bool hasANotFilled()
	{ 
		// Returns true for an empty list as well.
		for(int i=0; i< real_name_items.Count; ++i)
        {
            // unfilled exist
            if(!real_name_items[i].Filled)
            {
                return false;
            }
        }

        return true;    // no unfilled existed
	}


	public void Reset()
	{
        // trigger all items click
        for(int i=0; i<real_name_items.Count; ++i)
        {
            // OnClicked does nothing on empty slots, so only the filled slots send their letters
            // back.
            real_name_items[i].OnClicked();
        }

        ++error_times;

        if (error_times == 2)
        {
            MyGuessThePicsUI.instance.OpenHintUI();

            // The counter restarts, so the hint opens again after two more failures.
            error_times = 0;
        }
	}
}
