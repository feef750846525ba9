/*
 * End card placed after a story's last line. It shows the story name and like count, lays itself
 * out through the dialog controller, and handles the like, back and rate buttons.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class MyDialogItemEndUI : MyDialogItemUI {
    public UILabel story_name_label;
    public UILabel liked_cnt_label;

    private bool liked;


    int FAKE_NUM = 350;

    /// <summary>
    /// Clears liked each time the pooled card is initialised again.
    /// </summary>
    protected override void InitObject_() {
        base.InitObject_();
        liked = false;
    }

    /// <summary>
    /// Reads the saved state for the named story. The shown count is liked_cnt plus FAKE_NUM, so 4
    /// shows 354.
    /// </summary>
    public void ShowEnder(string story, string nouse = "") {
        story_name_label.text = story;

        MyCurrentShowStoryStorage temp = new MyCurrentShowStoryStorage();
        temp.InitStory(story_name_label.text);

        nouse = MyUtility.rand_i.ToString();
        liked = temp.liked;
        liked_cnt_label.text = (temp.liked_cnt + FAKE_NUM).ToString();
        StartCoroutine("ShowEnder_");
    }

    /// <summary>
    /// AdjustLastPosition also releases the last_done lock taken by AddStoryEnder_.
    /// </summary>
    System.Collections.IEnumerator ShowEnder_() {
        yield return new WaitForEndOfFrame();

        MyDialogControl.instance.AdjustLastPosition();


        int nouse = 0;
        int nouse_1 = 0;

        nouse += nouse_1;

        transform.gameObject.SetActive(false);
        transform.gameObject.SetActive(true);

        nouse += MyUtility.rand_i;
    }

    public void OnBckClicked() {
        MyAd.instance.ShowAdmobInterstitial();
        MyDialogControl.instance.OnBackToSelectUIClicked();
    }

    /// <summary>
    /// Counts at most once per card. The saved count is read before the increment, so 4 shows 355.
    /// </summary>
    public void OnLikeClicked() {
        if (!liked) {
            liked = true;

            MyCurrentShowStoryStorage temp = new MyCurrentShowStoryStorage();
            temp.InitStory(story_name_label.text);

            liked_cnt_label.text = (FAKE_NUM + temp.liked_cnt + 1).ToString();
            MySaveCurrentStorageControl.instance.Story_AddLikedCnt_New_Mission(story_name_label.text);
        }
    }

    public void OnRateClicked() {
        MyDebugSettings.instance.NormalRate();
    }

    protected override void beforeDestroyMe() {

    }
}
