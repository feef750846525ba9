/*
 * Shows the detail card for one story node. Assigning story_node does all the work. It releases
 * the previous cover and loads the new one from Resources, or else from an asset bundle. It fills
 * the title, reader count, summary and a progress percentage from MyCurrentShowStoryStorage. For a
 * series it also picks which episode (part) to present and resets the saved position of the other
 * episodes. OnClicked opens the story at that part through the loading UI, and
 * OnPartSelectUIClicked passes the same part to the episode list.
 */
using UnityEngine;

public class MyStoryInfoUI : MonoBehaviour
{
    public UILabel story_name_label;
    public UILabel story_readers_label;
    public UILabel story_info_label;
    public UITexture story_texture;

    public UILabel part_label;
    public UILabel story_type_label;
    public UILabel jindu_label;

    private MyStoryNode node_;
    /// <summary>
    /// 1-based episode number chosen by the story_node setter; it is reset to 1 on every assignment
    /// and passed to OpenStory and ShowAllParts.
    /// </summary>
    public int part = 1;

    public MyStoryNode story_node
    {
        get
        {
            return node_;
        }
        set
        {
            int nouse = 0;
            part = 1;
            MyStoryNode store = node_;
            MyCurrentShowStoryStorage st = new MyCurrentShowStoryStorage();            
            // The old cover is dropped only when a different node is assigned; clearing the
            // reference before UnloadUnusedAssets lets that texture be released, while
            // re-assigning the same node keeps it.
            if (node_ != null && node_.story.story_cover != null &&
                store != value && node_ != value)
            {
                node_.story.story_cover = null;
                Resources.UnloadUnusedAssets();
            }
            node_ = value;
            nouse++;
            // Assigning null only clears node_; the labels keep their previous text.
            if (node_ != null && node_.story != null)
            {
                story_type_label.text = node_.story.story_catagory.ToString();

                // Cover loading is skipped when the same node is assigned again.
                if (store != node_)
                {
                    string s = "ScaryPics/";

                    // Resources is tried first, at ScaryPics/ followed by the story name.
                    node_.story.story_cover = Resources.Load(s + node_.story.story_name) as Texture;

                    if (node_.story.story_cover != null)
                    {
                        story_texture.mainTexture = node_.story.story_cover;
                    }
                    else
                    {
                        // Fallback: the bundle for this name is scanned for a .jpg whose last path
                        // segment, lowercased, equals the lowercased story name plus ".jpg", e.g.
                        // "Dark Room" matches "assets/x/dark room.jpg"; any exception is only
                        // logged and the card keeps its old texture.
                        try
                        {
                            string name = node_.story.story_name;
                            AssetBundle ab;

                            ab = MyAllStoryLoader.instance.GetAssetBundlePath(name, "a");
                            if (ab != null)
                            {
                                string[] s2 = ab.GetAllAssetNames();
                                name = name.ToLower() + ".jpg";
                                for (int i = 0; i < s2.Length; i++)
                                {
                                    if (s2[i].Contains(".jpg") == true)
                                    {
                                        string[] s3 = s2[i].Split('/');
                                        nouse++;
                                        string name_ = s3[s3.Length - 1].ToLower();
                                        if (name == name_)
                                        {
                                            nouse++;
                                            Texture t = ab.LoadAsset(s2[i]) as Texture;
                                            node_.story.story_cover = t;
                                            if (node_.story.story_cover != null)
                                            {
                                                story_texture.mainTexture = node_.story.story_cover;
                                            }
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                        catch (System.Exception exc)
                        {
                            Debug.Log(exc.Message);
                        }
                    }
                }
                // Single story: progress is reading_pos * 100 / item count, truncated and clamped
                // to 0..100, e.g. position 15 of 60 items gives 25; a finished story shows 100%
                // whatever the position.
                if (node_.story.story_type == MyStoryType.SINGLE)
                {
                    MyCurrentShowStoryStorage m = new MyCurrentShowStoryStorage();
                    m.InitStory(node_.story.story_name);
                    MyStorySingle to_check = node_.story as MyStorySingle;
                    // An empty item list makes this integer division throw.
                    int jindu = m.reading_pos * 100 / to_check.items.Count;
                    nouse++;
                    if (jindu < 0)
                    {
                        jindu = 0;
                    }
                    nouse++;
                    if (jindu > 100)
                    {
                        jindu = 100;
                    }

                    if (jindu_label != null)
                    {
                        if (m.AlreadyReadyDone())
                        {
                            jindu_label.text = "100%";
                        }
                        else
                        {
                            jindu_label.text = jindu.ToString() + "%";
                        }
                    }

                    // A separate storage object is used for the reader count, which is shown as
                    // the stored read_users plus 3000.
                    st.InitStory(node_.story.story_name);
                    // One pass of Replace, so three spaces become two, not one.
                    story_name_label.text = node_.story.story_name.Replace("  ", " ");
                    story_readers_label.text = (st.read_users + 3000).ToString();
                    nouse++;
                    story_info_label.text = node_.story.story_info;
                    part_label.gameObject.SetActive(false);
                }
                // Series: the first episode whose storage reports IsInReading becomes the part.
                // Every other episode has its position reset to START_READING_POS and
                // is_opened_once cleared, so at most one episode stays in progress.
                if (node_.story.story_type == MyStoryType.SERIES)
                {
                    MyStorySeries to_check = node_.story as MyStorySeries;
                    int all_count = to_check.GetStoryCount();
                    bool find_reading_part = false;
                    // st is reused, and InitStory is called with each episode's name before it is
                    // read or written.
                    for (int j = 0; j < all_count; j++)
                    {
                        MyStorySingle one_part = to_check.GetStoryAtPos(j);
                        st.InitStory(one_part.story_name);
                        if (st.IsInReading() == true)
                        {
                            find_reading_part = true;
                            nouse++;
                            part = j + 1;
                            for (int k = 0; k < all_count; k++)
                            {
                                if (j != k)
                                {
                                    nouse++;
                                    one_part = to_check.GetStoryAtPos(k);
                                    st.InitStory(one_part.story_name);
                                    st.reading_pos = MyCurrentShowStoryStorage.START_READING_POS;
                                    nouse++;
                                    st.is_opened_once = false;
                                }
                            }
                            break;
                        }
                    }
                    // With no episode in reading, the part becomes the one after the last
                    // finished episode, e.g. episode 2 done gives part 3; the last episode is
                    // skipped so part never exceeds the count, and with nothing finished it stays
                    // 1.
                    if (find_reading_part == false)
                    {
                        for (int j = 0; j < all_count; j++)
                        {
                            MyStorySingle one_part = to_check.GetStoryAtPos(j);
                            nouse++;
                            st.InitStory(one_part.story_name);
                            if (st.AlreadyReadyDone() == true &&
                                j != all_count - 1)
                            {
                                part = j + 2;
                                nouse++;
                            }
                        }
                    }
                    part_label.text = "ep. " + part.ToString() + " of " + all_count.ToString();

                    // Converts the 1-based part to a 0-based index.
                    MyStorySingle one_single = to_check.GetStoryAtPos(part - 1);
                    MyCurrentShowStoryStorage st_temp = new MyCurrentShowStoryStorage();
                    st_temp.InitStory(one_single.story_name);
                    // Same percentage rule as for a single story, but taken from the chosen
                    // episode's saved position.
                    int jindu = (st_temp.reading_pos * 100) / one_single.items.Count;
                    if (jindu < 0)
                    {
                        jindu = 0;
                    }
                    nouse++;
                    if (jindu > 100)
                    {
                        jindu = 100;
                    }
                    if (jindu_label != null)
                    {
                        // st_temp is switched to the series name, so the 100% case follows the
                        // series' own done state while the number comes from the episode.
                        st_temp.InitStory(node_.story.story_name);
                        if (st_temp.AlreadyReadyDone())
                        {
                            jindu_label.text = "100%";
                        }
                        else
                        {
                            jindu_label.text = jindu.ToString() + "%";
                        }
                    }

                    story_name_label.text = node_.story.story_name;
                    MyCurrentShowStoryStorage st_temp2 = new MyCurrentShowStoryStorage();
                    st_temp2.InitStory(one_single.story_name);
                    story_readers_label.text = (3000 + st_temp2.read_users).ToString();
                    nouse++;
                    // The episode's cover, when present, is copied onto the series so the part
                    // list can show it.
                    if (one_single.story_cover != null)
                    {
                        story_texture.mainTexture = one_single.story_cover;
                        node_.story.story_cover = one_single.story_cover;
                    }
                    story_info_label.text = one_single.story_info;
                    part_label.gameObject.SetActive(true);
                }
            }
        }
    }

    public void OnClicked()
    {
        MyPlaySoundEffects.PlaySoundEffects(MySoundEffectType._MyButtonSound2);
        MyLoadingUI.instance.LoadUI_(OnClicked_);
    }

    void OnClicked_()
    {
        int nouse = 0;
        float k = 0f;
        if (node_ != null && node_.story != null)
        {
            // When the ad flag and ShouldShowMe are both true, the IAP UI opens instead of the
            // story, and cb_finished is set on the loading UI before returning.
            if (MyGameSetting.instance.ad_info.isTrue && MYIAPUI.instance.ShouldShowMe())
            {
                MYIAPUI.instance.Open(false);
                MyLoadingUI.instance.cb_finished = true;
                return;
            }
            nouse++;
            MyDialogControlBottomUI.instance.current_node = story_node;
            MyCurrentShowStoryStorage st = new MyCurrentShowStoryStorage();
            st.InitStory(node_.story.story_name);
            
            // The interstitial is tried only the first time this story's storage is opened; the
            // flag is set right after.
            if (st.is_opened_once == false)
            {
                MyAd.instance.JudgeAndShowAdmobInterstitial_2();
            }
            st.is_opened_once = true;
            nouse += (int)k;
            // For a series, the position stored under the series name is set to one past
            // START_READING_POS.
            if (node_.story.story_type == MyStoryType.SERIES)
            {
                st.reading_pos = MyCurrentShowStoryStorage.START_READING_POS + 1;
            }
            MyDialogControl.instance.OpenStory(node_, part);
            MyStorySelectUI.instance.Close();
            nouse += (int)k;
        }
    }

    /// <summary>
    /// Does nothing for non-series nodes; node_ must already be set or this dereference throws.
    /// </summary>
    public void OnPartSelectUIClicked()
    {
        if (node_.story.story_type == MyStoryType.SERIES)
        {
            MyPlaySoundEffects.PlaySoundEffects(MySoundEffectType._MyButtonSound1);
            MyLoadingUI.instance.LoadUI(OnPartSelectUIClicked_);
        }
    }

    void OnPartSelectUIClicked_()
    {
        // Checked again because the callback runs later, after node_ may have changed.
        if (node_.story.story_type == MyStoryType.SERIES)
        {
            MyStoryPartControlUI.instance.ShowAllParts(node_, part);
        }
    }
}
