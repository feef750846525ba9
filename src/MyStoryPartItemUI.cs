/*
 * One pooled row of the episode list. InitStoryPart fills it for episode p of a series node, asks
 * MyStoryPartControlUI to place it, and tints the current episode differently from the rest.
 * beforeDestroyMe resets its fields for reuse. A click opens that episode through the loading UI
 * with the same first-open ad check MyStoryInfoUI uses, then closes the select screen and the part
 * list.
 */
using UnityEngine;

public class MyStoryPartItemUI : MyObjectBase
{
    public UISprite story_cover;
    public UILabel story_part_label;
    public UILabel story_part_info_label;
    public UIWidget widget;

    private MyStoryNode node_;
    private MyStoryBase story;
    public int part = 1;

    /// <summary>
    /// The cover and both labels stay hidden until InitStoryPart shows them.
    /// </summary>
    protected override void InitObject_()
    {
        live_time = -1f;
        story_cover.gameObject.SetActive(false);
        story_part_label.gameObject.SetActive(false);
        story_part_info_label.gameObject.SetActive(false);
    }

    protected override void beforeDestroyMe()
    {
        part = 1;
        story = null;
        node_ = null;
    }

    public void InitStoryPart(MyStoryNode n, int p, int current_part, string no_use = "b")
    {
        node_ = n;
        MyStorySeries ss = node_.story as MyStorySeries;
        // A series without a cover borrows whatever texture the info card currently shows.
        if (ss.story_cover == null)
        {
            ss.story_cover = MyStorySelectUI.instance.main_info_ui.story_texture.mainTexture;
        }
        story = ss;
        part = p;
        story_part_label.text = part.ToString();
        MyStorySeries ss2 = n.story as MyStorySeries;
        // p is 1-based, hence p - 1 as the index.
        story_part_info_label.text = ss2.GetStoryAtPos(p - 1).story_info;
        story_cover.gameObject.SetActive(true);
        story_part_label.gameObject.SetActive(true);
        story_part_info_label.gameObject.SetActive(true);
        no_use += MyUtility.rand_f;
        // The row is placed here, so its widget height must already be set by the caller.
        MyStoryPartControlUI.instance.AdjustLastPosition();
        // The current episode gets a pink-purple tint (222, 13, 255); others are grey 142; the
        // number label is black in both.
        if(p == current_part)
        {
            story_cover.color = new Color(222f / 255f, 13f / 255f, 255f / 255f, 255f / 255f);
            story_part_label.color = new Color(0f, 0f, 0f, 255f / 255f);
            story_part_info_label.color = new Color(222f / 255f, 13f / 255f, 255f / 255f, 255f / 255f);
        }
        else
        {
            story_cover.color = new Color(142f / 255f, 142f / 255f, 142f / 255f, 255f / 255f);
            story_part_label.color = new Color(0f, 0f, 0f, 255f / 255f);
            story_part_info_label.color = new Color(142f / 255f, 142f / 255f, 142f / 255f, 255f / 255f);
        }
    }

    public void OnClicked(string no_use = "ccc")
    {
        MyDialogControlBottomUI.instance.current_node = node_;
        MyPlaySoundEffects.PlaySoundEffects(MySoundEffectType._MyButtonSound1);
        MyLoadingUI.instance.LoadUI_(OnClicked_);
    }

    void OnClicked_()
    {
        string a = "ccc";
        MyCurrentShowStoryStorage st = new MyCurrentShowStoryStorage();
        Debug.Log(story);
        // Storage is keyed by the series name, not by the episode.
        st.InitStory(story.story_name);
        if (st.is_opened_once == false)
        {
            MyAd.instance.JudgeAndShowAdmobInterstitial_2();
        }
        st.is_opened_once = true;
        if (story.story_type == MyStoryType.SERIES)
        {
            st.reading_pos = MyCurrentShowStoryStorage.START_READING_POS + 1;
        }
        a += MyUtility.rand_i;        
        // Opens the series at this row's part.
        MyDialogControl.instance.OpenStory(node_, part);
        MyStorySelectUI.instance.Close();
        MyStoryPartControlUI.instance.Close_();
        a += MyUtility.rand_i;
        MyPlaySoundEffects.PlaySoundEffects(MySoundEffectType._MyButtonSound1);
        MyStoryPartControlUI.instance.Close_();
    }
}
