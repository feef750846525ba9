/*
 * Builds one pooled tile per letter of the answer and lays the tiles out in a row. Init first
 * clears the previous tiles, then shuffles the upper-cased letters and makes each tile a square as
 * high as the container. The items list is the state the methods share: Clear hands every tile
 * back through DestroyMe, and RecoverAPickable finds a used tile by its letter and makes it
 * pickable again.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The letter tiles of the picture puzzle: one per letter of the answer, in upper case and
/// shuffled, in a row centred in the container.
/// </summary>
public class MyGuessThePic_PickableUI : MonoBehaviour
{
    public static MyGuessThePic_PickableUI instance = null;

    public UIWidget container;

    public List<MyGuessThePics_PickableItemUI> items = new List<MyGuessThePics_PickableItemUI>();

    void Awake()
    {
        instance = this;
    }

    public void Init(string real_name)
    {
        Clear();

        char[] letters = real_name.ToUpper().ToCharArray();
        // Swaps each position, working from the end, with one picked by rand_i modulo i + 1.
        for (int i = letters.Length - 1; i > 0; --i)
        {
            int j = MyUtility.rand_i % (i + 1);
            char c = letters[i];
            letters[i] = letters[j];
            letters[j] = c;
        }

        Transform t = MyAllResources.instance.GetTransform(ItemType._MyGuessThePics_PickableItemUI);
        for (int i = 0; i < letters.Length; ++i)
        {
            Transform tran = MyObjectPool.instance.GetTrans(t);
            tran.parent = container.transform;
            tran.localScale = Vector3.one;

            UIWidget w = tran.GetComponent<UIWidget>();
            w.width = container.height;
            w.height = container.height;
            Vector3 pos = Vector3.zero;
            // Centres the row on x = 0: with 4 letters and a width of 50, the tiles sit at -75,
            // -25, 25 and 75.
            pos.x = (i - (letters.Length - 1) / 2f) * w.width;
            tran.localPosition = pos;

            MyGuessThePics_PickableItemUI item = tran.GetComponent<MyGuessThePics_PickableItemUI>();
            item.InitItem(letters[i].ToString(), real_name);
            items.Add(item);
        }
    }

    public void Clear()
    {
        for (int i = 0; i < items.Count; ++i)
        {
            items[i].DestroyMe();
        }
        items.Clear();
    }

    /// <summary>
    /// Gives a used tile with that letter back.
    /// </summary>
    public void RecoverAPickable(string letter)
    {
        for (int i = 0; i < items.Count; ++i)
        {
            // Only the first used tile with that letter comes back, so a repeated letter needs one
            // call per tile.
            if (!items[i].CanClick_ && items[i].Zimu == letter)
            {
                items[i].CanPickAgain();
                return;
            }
        }
    }
}
