/*
 * Shows the card offered when a story ends and records the finish. ShowNextStory_ picks the next
 * node in the list or, for a series, the next single story, fills the card and keeps the choice in
 * node. OnClicked hands that node to the story select UI and leaves the dialog through
 * MyDialogControl. current_node must be set before ShowNextStory runs, since both branches read
 * it.
 */
using System.Collections.Generic;

using UnityEngine;
using System.Collections;

public class MyDialogControlBottomUI : MonoBehaviour {
    public Transform Container;
    public UITexture story_cover;
    public UILabel story_name;
    public UILabel story_info;

    public MyStoryNode current_node;

    private MyStoryNode node;

    public static MyDialogControlBottomUI instance = null;

    void Awake() {
        instance = this;
    }

    // Use this for initialization
    void Start() {
        Close();
    }

    public void Close() {
        Container.gameObject.SetActive(false);
    }

    public void ShowNextStory() {
        StartCoroutine("ShowNextStory_");
    }

    /// <summary>
    /// An empty current story name with a following node offers that node. Otherwise a series
    /// offers its next part: SINGLE_STORY_POS 2 offers part 3 if the series has at least 4, reusing
    /// the dialog's cover. With neither, node stays null and the card stays hidden.
    /// </summary>
    System.Collections.IEnumerator ShowNextStory_() {
        yield return null;
        int nouse = 0;

        node = null;

        MyStoryNode next = current_node;
        string cur_story_name = MyCurrentShowStory.instance.mcsss.cur_story_name;

        if (cur_story_name == string.Empty && next.next != null) {
            next = next.next;
            node = next;
            MyStorySelectUI.instance.main_info_ui.story_node = node;

            MyStoryBase story = next.story;
            nouse++;

            story_cover.mainTexture = story.story_cover;
            story_name.text = story.story_name;
            story_info.text = story.story_info;
            nouse++;
            Container.gameObject.SetActive(true);
        } else if (cur_story_name != null) {
            int pos = MyCurrentShowStory.instance.SINGLE_STORY_POS;
            pos++;

            MyStoryBase story = next.story;
            if (story.story_type == MyStoryType.SERIES) {
                MyStorySeries ms = story as MyStorySeries;
                if (pos < ms.GetStoryCount()) {
                    MyStorySingle same_story = ms.GetStoryAtPos(pos);
                    same_story.story_cover = MyDialogControl.instance.story_cover.mainTexture;

                    story_cover.mainTexture = same_story.story_cover;
                    story_name.text = same_story.story_name;
                    nouse++;
                    story_info.text = same_story.story_info;
                    Container.gameObject.SetActive(true);
                    node = next;
                }
            }
        }

        // Counted on every call, card or not. The first finish requests the daily hint, and the
        // second opens the rate UI unless rating is recorded.
        MyGameSetting.instance.story_finished_cnt.Value++;
        if (MyGameSetting.instance.story_finished_cnt.Value == 1) {
            MyPushNotification.instance.RequestDayHint();
        }

        if (MyGameSetting.instance.story_finished_cnt.Value == 2 && !MyGameSetting.instance.rate_info.isTrue) {
            MyRateUI.instance.Open(0);
        }
        nouse++;
    }

    /// <summary>
    /// Does nothing until ShowNextStory_ has chosen a node. Clearing use_reading_node stops the
    /// back handler from replacing that node with the one being read.
    /// </summary>
    public void OnClicked() {

        string whatever = string.Empty;
        if (node != null) {
            MyAd.instance.ShowAdmobInterstitial();

            Close();
            story_cover.mainTexture = null;


            whatever += MyUtility.rand_i.ToString();
            MyStorySelectUI.instance.main_info_ui.story_node = node;
            MyStorySelectUI.instance.Main_story_ui_in_middle();

            MyDialogControl.instance.use_reading_node = false;
            MyDialogControl.instance.OnBackToSelectUIClicked();

            MyPlaySoundEffects.PlaySoundEffects(MySoundEffectType._MyButtonSound1);
        }
    }
}
