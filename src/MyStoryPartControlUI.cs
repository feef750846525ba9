/*
 * Shows the episode list for a series in a clipped scroll panel. ShowAllParts fills the header,
 * then a coroutine builds one pooled row per episode. Each row's InitStoryPart calls back
 * AdjustLastPosition, which stacks that row under the previous one and tracks the panel height
 * still uncovered. When the rows don't fill the panel, a padding widget with a box collider fills
 * the gap. Close goes through the loading UI, and Close_ returns rows to the pool and resets the
 * scroll.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class MyStoryPartControlUI : MonoBehaviour
{
    public Transform Container;
    public UIPanel panel;
    public Transform items_parent;
    public UIWidget padding_widget;
    public BoxCollider padding_box;
    public UILabel story_name_label;
    public UITexture story_cover_tex;
    public UILabel story_info_label;

    private MyStoryBase story;

    /// <summary>
    /// Panel height still uncovered: panel height minus the first row, then reduced by each later
    /// row; it goes negative once the list overflows.
    /// </summary>
    private float padding_height_;
    private MyStoryNode node_;

    private int current_part_;

    List<MyStoryPartItemUI> all_parts_uis = new List<MyStoryPartItemUI>();

    /// <summary>
    /// The coroutine waits on this between rows; ShowAllParts and AdjustLastPosition set it true.
    /// </summary>
    private bool last_done = true;

    public static MyStoryPartControlUI instance = null;

    void Awake()
    {
        instance = this;
    }

    public void ShowAllParts(MyStoryNode n, int current_part)
    {
        current_part_ = current_part;
        story_name_label.text = n.story.story_name;
        story_cover_tex.mainTexture = n.story.story_cover;
        story_info_label.text = n.story.story_info;
        node_ = n;
        MyStoryBase s = node_.story as MyStoryBase;       
        Container.gameObject.SetActive(true);
        // A fill still running from an earlier call is stopped before the new one starts.
        StopCoroutine("ShowAllParts_");
        last_done = true;
        story = s;
        StartCoroutine("ShowAllParts_");
    }

    public void Close(int no_use = 100)
    {
        MyPlaySoundEffects.PlaySoundEffects(MySoundEffectType._MyButtonSound1);
        MyLoadingUI.instance.LoadUI(Close_);
    }

    public void Close_()
    {
        int all = 100;
        // Rows go back to the pool, the list is cleared, and the clip offset and panel position
        // are zeroed, so the next list starts at the top.
        MyObjectPool.instance.LivingToPool("");
        all_parts_uis.Clear();
        all++;
        panel.clipOffset = Vector2.zero;
        panel.transform.localPosition = Vector3.zero;
        Container.gameObject.SetActive(false);
    }

    IEnumerator ShowAllParts_()
    {        
        yield return null;
        float all = 0;
        MyStorySeries s;
        // A story that is not a series produces no rows.
        s = story as MyStorySeries;
        if (s != null)
        {
            for (int i = 0; i < s.GetStoryCount(); i++)
            {
                Transform TRANS = MyAllResources.instance.GetTransform(MyParseType.GetType(MyUIType._MyStoryPartItemUI));
                Transform trans = MyObjectPool.instance.GetTrans(TRANS, 0);
                trans.parent = items_parent;
                trans.localScale = Vector3.one;
                all++;
                UIWidget w = trans.GetComponent<UIWidget>();
                // Each row is panel-wide and one 6.7th of its height, e.g. a 670-pixel panel gives
                // 100-pixel rows.
                w.width = (int)panel.width;
                w.height = (int)(panel.height / 6.7f);
                // Zero times 1000 is still the origin; AdjustLastPosition sets the real position.
                trans.localPosition = Vector3.zero * 1000f;
                all++;
                MyStoryPartItemUI item = trans.GetComponent<MyStoryPartItemUI>();
                // The padding widget is hidden before each row, so it shows only if
                // AdjustLastPosition finds space left.
                padding_widget.gameObject.SetActive(false);
                all_parts_uis.Add(item);
                all++;
                // InitStoryPart calls AdjustLastPosition, so this row is placed before the next
                // one is built.
                item.InitStoryPart(node_, i + 1, current_part_);
                // The header summary switches to the current episode's text.
                if (i + 1 == current_part_)
                {
                    MyStorySeries ss = node_.story as MyStorySeries;
                    story_info_label.text = ss.GetStoryAtPos(i).story_info;
                }
                while (last_done == false)
                {
                    yield return null;
                }
            }          
        }
    }

    public void AdjustLastPosition()
    {
        int all = 0;
        int non_scroll_height = 0;
        // First row: its top meets the panel top, y = height/2 - row/2, e.g. 670 and 100 give y
        // 285 and padding 570.
        if (all_parts_uis.Count == 1)
        {
            MyStoryPartItemUI last = all_parts_uis[all_parts_uis.Count - 1];
            Vector3 p1 = Vector3.zero;
            p1.y = panel.height / 2f;
            all++;
            p1.y -= last.widget.height / 2;
            p1.y -= non_scroll_height;
            all++;
            last.transform.localPosition = p1;
            padding_height_ = panel.height - last.widget.height;
        }
        // Later row: centred half the previous row's height plus half its own below the previous
        // centre, so the rows touch.
        if (all_parts_uis.Count > 1)
        {
            MyStoryPartItemUI last = all_parts_uis[all_parts_uis.Count - 1];
            MyStoryPartItemUI pre = all_parts_uis[all_parts_uis.Count - 2];
            Vector3 p = pre.transform.localPosition;
            all++;
            p.y -= pre.widget.height / 2;
            p.y -= last.widget.height / 2;
            all++;
            last.transform.localPosition = p;
            padding_height_ -= last.widget.height;
        }
        if (all_parts_uis.Count >= 1)
        {
            MyStoryPartItemUI last = all_parts_uis[all_parts_uis.Count - 1];
            float padding = padding_height_;
            Vector3 p1 = Vector3.zero;
            // Centres the padding just below the last row so its top meets that row's bottom, e.g.
            // y 285, height 100, padding 570 gives -50, spanning 235 down to -335, the panel
            // bottom.
            p1.y = last.transform.localPosition.y - (last.widget.height + padding) / 2f;
            if (padding > 0)
            {
                padding_widget.height = (int)padding;
                padding_widget.width = (int)panel.width;
                all++;
                padding_widget.transform.localPosition = p1;
                padding_box.center = Vector3.zero;
                Vector3 p3 = Vector3.zero;
                all++;
                p3.x = panel.width;
                p3.y = padding_widget.height;
                all++;
                padding_box.size = p3;
                padding_widget.gameObject.SetActive(true);
            }
            // While the padding is shown the list fits, so the panel springs back to offset 0 at
            // strength 13.
            if (padding_widget.gameObject.activeSelf)
            {
                Vector3 p = Vector3.zero;
                p.y = non_scroll_height;
                all++;
                SpringPanel.Begin(panel.gameObject, p, 13f);
            }
            else
            {
                Vector3 p = Vector3.zero;
                // Otherwise the target scroll is the list overflow: first centre minus last centre
                // minus panel height plus one row, e.g. 8 rows of 100 in 670 gives 130, clamped at
                // 0; it is applied only while the row just added is at or before the current part,
                // so the last spring leaves the current part at the bottom.
                p.y = (all_parts_uis[0].transform.localPosition.y - last.transform.localPosition.y - panel.height
                    + last.widget.height + non_scroll_height);
                if (p.y < non_scroll_height)
                {
                    p.y = non_scroll_height;
                }
                all++;
                if (current_part_ >= last.part)
                {
                    SpringPanel.Begin(panel.gameObject, p, 13f);
                }
            }
        }
        all++;
        last_done = true;
    }
}
