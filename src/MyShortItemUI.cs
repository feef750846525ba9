/*
 * A pooled list row for one short story, which also holds static PlayerPrefs helpers for each
 * story's reading progress and favourite flag. InitStoryPart fills the row from a name whose first
 * three characters are its number and whose text from the fifth character on is its title. It then
 * asks MyShortStorySelectUI to place the row. Clicking opens the story through MyLoadingUI, or
 * opens the IAP panel for rows past the tenth when MyDebugSettings.ShowSecret() is false and
 * ad_info is set.
 */
using UnityEngine;

public class MyShortItemUI : MyObjectBase
{
    public UILabel story_name_label;
    public UILabel story_num_lbel;
    public UILabel story_jindu_label;

    /// <summary>
    /// story name
    /// </summary>
    private string story_name;
    private int pos;
    public UIWidget widget;

    /// <summary>
    /// Progress is a float stored under the story name itself, and is 0 when absent.
    /// </summary>
    public static float getStoryJindu(string story_n)
    {
        float jindu_ = PlayerPrefs.GetFloat(story_n, 0f);
        return jindu_;
    }

    public static void setStoryJindu(string story_n, float jindu)
    {
        PlayerPrefs.SetFloat(story_n, jindu);
    }

    /// <summary>
    /// Favourite is stored as 1 or 0 under the name with "f" appended, a key separate from the
    /// progress float.
    /// </summary>
    public static void setStoryFavourite(string story_n, bool value)
    {
        int num = 1;
        if (!value)
        {
            num = 0;
        }
        PlayerPrefs.SetInt(story_n + "f", num);
    }

    public static bool getStoryIsFavourite(string story_n)
    {
        int num = PlayerPrefs.GetInt(story_n + "f", 0);
        return num == 1;
    }

    protected override void InitObject_()
    {
        live_time = -1f;
        story_name_label.gameObject.SetActive(false);
    }

    protected override void beforeDestroyMe()
    {

    }


    public void InitStoryPart(int pos_,string story_name_)
    {
        pos = pos_;
        story_name = story_name_;
        story_name_label.text = story_name.Substring(4);
        // For a name such as "007 Title", Substring(0, 3) is "007", which int.Parse shows as 7,
        // and Substring(4) gives "Title".
        story_num_lbel.text =  int.Parse(story_name.Substring(0, 3)).ToString();
        // Truncates rather than rounds, so a progress of 0.456 shows as 45%.
        story_jindu_label.text = ((int)(getStoryJindu(story_name_) * 100f)).ToString() + "%";
        story_name_label.gameObject.SetActive(true);

        MyShortStorySelectUI.instance.AdjustLastPosition();
    }

    public void OnClicked()
    {
        MyPlaySoundEffects.PlaySoundEffects(MySoundEffectType._MyButtonSound1);

        // pos counts from 1, so only rows 11 and later can be gated.
        if (!MyDebugSettings.instance.ShowSecret()
            && MyGameSetting.instance.ad_info.isTrue
            && pos > 10)
        {
            // Gated rows use the one-shot LoadUI; other rows use LoadUI_, which keeps the overlay
            // up until cb_finished is set.
            MyLoadingUI.instance.LoadUI(OnClicked_1);
        }
        else
        {
            MyLoadingUI.instance.LoadUI_(OnClicked_);
        }
    }

    private void OnClicked_1()
    {
        MYIAPUI.instance.OpenLess();
    }


    private void OnClicked_()
    {
        MyLittleStoriesControlUI.instance.ShowStory(story_name, this);
    }

    public void updateJindu()
    {
        story_jindu_label.text = ((int)(getStoryJindu(story_name) * 100f)).ToString() + "%";
    }

}
