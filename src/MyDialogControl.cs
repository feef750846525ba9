/*
 * Shows a story as a scrolling chat. OpenStory picks music and a cover, hands the node to
 * MyCurrentShowStory, then starts OpenStory_, which replays up to twenty lines already read before
 * taps are accepted. On each accepted tap, OnNextClicked either diverts to a loading screen with
 * the purchase UI, or fetches the next line and adds a pooled bubble, plus an end card when the
 * story name changes. Bubbles lay themselves out a frame later and call AdjustLastPosition, which
 * stacks the newest one, sizes the filler and springs the panel. The last_done flag works as a
 * lock: adding an item clears it and AdjustLastPosition sets it, so replay, end cards and going
 * back wait for layout.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System.Collections;

public class MyDialogControl : MonoBehaviour {
    public Transform Container;
    public UITexture story_cover;
    public UIPanel panel;
    public Transform dialog_parent;
    public UIWidget padding_widget;
    public BoxCollider padding_box;

    /// <summary>
    /// Empty height left below the stacked items. It starts as the panel height minus the first
    /// item, drops by each later item, and turns negative once the items overflow the panel.
    /// </summary>
    private float padding_height_;

    /// <summary>
    /// Side of the current speaker. It flips on each new named speaker and starts false, so the
    /// first speaker after OpenStory goes LEFT.
    /// </summary>
    private bool left;
    /// <summary>
    /// Stays false while OpenStory_ replays old lines, so OnNextClicked ignores taps until the
    /// replay ends.
    /// </summary>
    private bool older_load_done;
    public Transform next_line_trans;

    public UISprite music_sprite;

    private int lines;
    private string ss_name;

    private List<MyDialogItemUI> all_dialog_uis = new List<MyDialogItemUI>();

    private string last_speaker = string.Empty;

    /// <summary>
    /// Layout lock shared by AddDialog, AddStoryEnder_, OpenStory_ and OnBackToSelectUIClicked. It
    /// is false while an item waits for AdjustLastPosition.
    /// </summary>
    private bool last_done = true;

    /// <summary>
    /// Cleared on each accepted tap and set again 11 frames later by OnNextClicked_, so faster taps
    /// are dropped.
    /// </summary>
    private bool time_sec_done = true;

    public static MyDialogControl instance = null;

    //used in StorySelect UI;
    public bool use_reading_node = true;



    void Awake() {
        instance = this;
    }

    public bool LAST_DONE {
        get { return last_done; }
    }

    public void AdjustMusicSprite() {
        if (MyGameSetting.instance.music_info.isTrue) {
            music_sprite.spriteName = "start";
        } else {
            music_sprite.spriteName = "pause";
        }
    }

    // Use this for initialization
    void Start() {

    }

    public void Close() {
        Container.gameObject.SetActive(false);
    }


    /// <summary>
    /// StopCoroutine keeps two replays from running at once. last_done is set true here because
    /// OnBackToSelectUIClicked leaves it false.
    /// </summary>
    public void OpenStory(MyStoryNode n, int pos = 1) {
        MyStoryBase story = n.story;
        AdjustMusicSprite();
        next_line_trans.gameObject.SetActive(true);
        MyDialogControlBottomUI.instance.Close();
        Container.gameObject.SetActive(true);
        StopCoroutine("OpenStory_");
        last_speaker = string.Empty;
        left = false;
        last_done = true;
        older_load_done = false;

        if (n.story.story_catagory == MyCatagoryType.LOVESTORY || n.story.story_catagory == MyCatagoryType.DRAMA || n.story.story_catagory == MyCatagoryType.COMEDY) {
            MyMusic.instance.PlayLove();
        } else {
            MyMusic.instance.PlayScary();
        }

        // The cover is looked up in this order: the texture cached on the story, then Resources
        // under ScaryPics/, then the asset bundle. A texture that is found is cached on the story.
        if (story.story_cover != null) {
            story_cover.mainTexture = story.story_cover;
        } else {
            string fold = "ScaryPics/";
            story.story_cover = Resources.Load<Texture>(fold + n.story.story_name);
            if (story.story_cover != null) {
                story_cover.mainTexture = story.story_cover;
            } else {
                try {
                    string cover_name = n.story.story_name;
                    AssetBundle ab = MyAllStoryLoader.instance.GetAssetBundlePath(cover_name, "a");
                    if (ab != null) {
                        string[] names = ab.GetAllAssetNames();
                        // Only the lowercased part after the last '/' is compared, so a story
                        // named Night matches an entry like covers/night.jpg.
                        cover_name = cover_name.ToLower() + ".jpg";
                        for (int i = 0; i < names.Length; i++) {
                            if (names[i].Contains(".jpg")) {
                                string[] ns = names[i].Split(new char[] { '/' });
                                string asset_name = ns[ns.Length - 1].ToLower();
                                if (cover_name == asset_name) {
                                    Texture tex = ab.LoadAsset(names[i]) as Texture;
                                    n.story.story_cover = tex;

                                    if (n.story.story_cover != null) {
                                        story_cover.mainTexture = n.story.story_cover;
                                    }
                                    break;
                                }
                            }
                        }
                    }
                } catch (Exception e) {
                    Debug.Log(e.Message);
                }
            }
        }

        // Clears the material that OnNextClicked puts on the cover at a story's end.
        story_cover.material = null;

        // InitStory must run before OpenStory_, which reads mcsss.reading_pos and the lines.
        MyCurrentShowStory.instance.InitStory(n, pos);
        StartCoroutine("OpenStory_");
    }

    public void OnMusicClicked() {
        MyGameSetting.instance.music_info.isTrue = !MyGameSetting.instance.music_info.isTrue;
        MyMusic.instance.AdjustMusic();
        AdjustMusicSprite();
        MyPlaySoundEffects.PlaySoundEffects(MySoundEffectType._MyButtonSound1);
    }


    /// <summary>
    /// Re-adds the lines before the saved position one at a time. It waits on last_done after each,
    /// so every bubble is laid out before the next is stacked under it.
    /// </summary>
    System.Collections.IEnumerator OpenStory_() {
        yield return null;

        int i = MyCurrentShowStoryStorage.START_READING_POS;
        if (MyCurrentShowStory.instance.mcsss.reading_pos - 20 > 0) {
            i = MyCurrentShowStory.instance.mcsss.reading_pos - 20;
        }

        while (i <= MyCurrentShowStory.instance.mcsss.reading_pos - 1) {
            MyLineItem itm = MyCurrentShowStory.instance.GetLineByPos(i, 0);
            MyJinDuUI.instance.Show(i, MyCurrentShowStory.instance.GetLinesCount(0));

            // A missing line resets the saved position to the start and ends the replay.
            if (itm == null) {
                MyCurrentShowStory.instance.mcsss.reading_pos = MyCurrentShowStoryStorage.START_READING_POS;
                break;
            }

            AddDialog(itm, i);

            while (!last_done) { yield return null; }

            i++;
        }

        older_load_done = true;

        // A story at its start has nothing to replay, so its first line is shown at once.
        // older_load_done must already be true, or this call would return.
        if (MyCurrentShowStory.instance.mcsss.reading_pos == MyCurrentShowStoryStorage.START_READING_POS) {
            OnNextClicked(0);
        }

        MyLoadingUI.instance.cb_finished = true;
    }

    /// <summary>
    /// A single touch counts as a tap only if the finger ends where it started. The last position
    /// seen before all fingers lift is compared with the first.
    /// </summary>
    System.Collections.IEnumerator handle_click() {
        while (true) {
            yield return null;
            if (Input.touchCount == 1) {
                Vector3 m_pos = Input.touches[0].position;
                Vector3 n_pos = Vector3.one * -10000f;
                while (Input.touchCount != 0) {
                    n_pos = Input.touches[0].position;
                    yield return null;
                }

                if (Vector3.Distance(m_pos, n_pos) < 0.0001f) {
                    OnNextClicked();
                } else {
                    Debug.Log("Finger moved, don't show next");
                }
            }
        }

    }

    /// <summary>
    /// Runs after the loading screen on the ad interval. It sets latest_lock_date five minutes
    /// ahead and opens the purchase UI with close_can_show_ad set.
    /// </summary>
    void OnNextClicked_Show_subUI() {
        MyGameSetting.instance.latest_lock_date.Date = DateTime.Now.AddMinutes(5);

        MYIAPUI.instance.close_can_show_ad = true;
        MYIAPUI.instance.Open(false);

        StartCoroutine("PushNextTwoLines_");
    }
    void OnNextClicked_Show_subUI_2() {
        MYIAPUI.instance.close_can_show_ad = false;
        MYIAPUI.instance.Open(false);
    }

    /// <summary>
    /// The parameter does not affect the result. A tap needs the replay done and the 11-frame
    /// throttle expired; while last_done is false it only plays the sound.
    /// </summary>
    public void OnNextClicked(int no_use = 0) {
        no_use++;
        if (!older_load_done)
            return;
        if (!time_sec_done) return;

        if (last_done) {
            time_sec_done = false;

            StartCoroutine("OnNextClicked_");

            // If GetLinesCnt returns 10, taps 10, 20 and 30 take the ad path; other taps open the
            // purchase UI when ShouldShowMe agrees. Both paths return without showing a new line.
            lines++;
            int adline_cnt = MyAd.instance.GetLinesCnt();

            if (lines % adline_cnt == 0 && MyGameSetting.instance.ad_info.isTrue) {
                MyPlaySoundEffects.PlaySoundEffects(MySoundEffectType._MyButtonSound1);
                MyLoadingUI.instance.LoadUI(OnNextClicked_Show_subUI);
                return;
            } else if (lines % adline_cnt != 0 && MyGameSetting.instance.ad_info.isTrue && MYIAPUI.instance.ShouldShowMe()) {
                MyPlaySoundEffects.PlaySoundEffects(MySoundEffectType._MyButtonSound1);
                MyLoadingUI.instance.LoadUI(OnNextClicked_Show_subUI_2);
                return;
            }

            // Name and position are read before GetNextLine, which can advance them. The older
            // position is what Decrypt receives, and a change of name marks the story's end.
            string old_story = MyCurrentShowStory.instance.mcsss.cur_story_name;
            int old_story_pos = MyCurrentShowStory.instance.single_story_item_pos;
            MyLineItem itm = MyCurrentShowStory.instance.GetNextLine(0);
            no_use++;
            StartCoroutine("PushNextTwoLines_");



            if (itm != null) {
                AddDialog(itm, old_story_pos);
            }

            // The old story's last line was reached. An end card is queued, the next-line
            // indicator hides, the bottom panel offers what comes next, and the cover gets the
            // loaded material.
            if (old_story != MyCurrentShowStory.instance.mcsss.cur_story_name) {
                AddStoryEnder(old_story, 1);

                next_line_trans.gameObject.SetActive(false);
                no_use++;
                MyDialogControlBottomUI.instance.ShowNextStory();


                Material mat = Resources.Load("Material/MaoBoLi") as Material;
                story_cover.material = mat;
            }
        }

        MyPlaySoundEffects.PlaySoundEffects(MySoundEffectType._MyButtonSound3);
    }

    System.Collections.IEnumerator PushNextTwoLines_() {
        yield return null;
        MyCurrentShowStory.instance.PushNextTwoLines(0);
    }

    System.Collections.IEnumerator OnNextClicked_() {
        for (int i = 0; i < 11; i++) {
            yield return null;
        }

        time_sec_done = true;
    }

    /// <summary>
    /// The name is kept in ss_name because the coroutine started by name takes no argument.
    /// </summary>
    void AddStoryEnder(string s_name, int no_use = 1) {
        ss_name = s_name;
        no_use++;
        StartCoroutine("AddStoryEnder_");
    }

    /// <summary>
    /// Waits for any bubble still in layout, then takes the last_done lock. ShowEnder_ releases it
    /// through AdjustLastPosition.
    /// </summary>
    System.Collections.IEnumerator AddStoryEnder_() {
        yield return null;
        while (!last_done) {
            yield return null;
        }

        last_done = false;

        if (ss_name != string.Empty) {
            // As for a bubble, the filler is hidden and AdjustLastPosition re-creates it.
            if (padding_widget.gameObject.activeSelf) {
                padding_widget.gameObject.SetActive(false);
            }

            Transform _t = MyAllResources.instance.GetTransform(MyParseType.GetType(MyUIType._MyDialogItemEndUI));
            Transform active_item = MyObjectPool.instance.GetTrans(_t, 0);
            active_item.parent = dialog_parent;
            active_item.localScale = Vector3.one;


            UIWidget wi = active_item.GetComponent<UIWidget>();
            // End cards are taller than bubbles. With a panel height of 1184, a card gets 1184 /
            // 4.44, cast to 266, where a bubble gets 200.
            wi.width = (int)panel.width;
            wi.height = (int)(panel.height / 4.44f);

            active_item.localPosition = Vector3.zero * 1000;

            MyDialogItemEndUI my_dialog_ui = active_item.GetComponent<MyDialogItemEndUI>();

            // MyDialogItemEndUI extends MyDialogItemUI, so AdjustLastPosition stacks the card like
            // a bubble.
            all_dialog_uis.Add(my_dialog_ui);

            my_dialog_ui.ShowEnder(ss_name, string.Empty);
        }

    }


    /// <summary>
    /// Takes the last_done lock. The bubble's ShowDialog_ releases it via AdjustLastPosition after
    /// sizing itself.
    /// </summary>
    public void AddDialog(MyLineItem itm, int pos) {
        last_done = false;
        string speaker = itm.people;
        string info = MyLineEncrypt.Decrypt(itm.info, pos);

        MyDialogItemUIShowType type = MyDialogItemUIShowType.CENTER;
        // An empty speaker gives CENTER narration and leaves the side alone. A named speaker flips
        // sides only when it differs from the last named one, so A, A, B, narration, B, A gives
        // LEFT, LEFT, RIGHT, CENTER, RIGHT, LEFT.
        if (speaker == string.Empty) {
            type = MyDialogItemUIShowType.CENTER;
        } else {
            if (speaker != last_speaker) {
                last_speaker = speaker;
                left = !left;
            }
            type = (left) ? MyDialogItemUIShowType.LEFT : MyDialogItemUIShowType.RIGHT;
        }

        int nouse = 100;
        nouse++;

        // The filler is hidden while an item is added. AdjustLastPosition shows it again only if
        // space is left.
        if (padding_widget.gameObject.gameObject.activeSelf) {
            padding_widget.gameObject.SetActive(false);
        }

        Transform _t = MyAllResources.instance.GetTransform(MyParseType.GetType(MyUIType._MyDialogItemUI));

        Transform active_item = MyObjectPool.instance.GetTrans(_t, 0);
        active_item.parent = dialog_parent;

        nouse++;

        active_item.localScale = Vector3.one;


        UIWidget wi = active_item.GetComponent<UIWidget>();
        wi.width = (int)panel.width;
        wi.height = (int)(panel.height / 5.92f);

        nouse++;

        active_item.localPosition = Vector3.zero * 1000;

        MyDialogItemUI my_dialog_ui = active_item.GetComponent<MyDialogItemUI>();
        my_dialog_ui.ShowDialog(speaker, info, type);

        nouse++;

        all_dialog_uis.Add(my_dialog_ui);
    }

    /// <summary>
    /// Items are placed by their colliders, so they must be sized first. Setting last_done at the
    /// end releases every wait on it.
    /// </summary>
    public void AdjustLastPosition() {
        Vector3 _vec = Vector3.zero;
        int padding_height = 20;

        int nouse = 12;

        // The first item's collider top lands padding_height (20) below the panel top. For
        // example, panel 1000, collider size 200 and center 0 give y = 500 - 100 - 20 = 380.
        if (all_dialog_uis.Count == 1) {
            MyDialogItemUI fir = all_dialog_uis[all_dialog_uis.Count - 1];
            _vec = Vector3.zero;
            _vec.y = panel.height / 2f;
            _vec.y -= fir.b_collider.size.y / 2f;
            _vec.y -= fir.b_collider.center.y;
            nouse++;
            _vec.y -= dialog_parent.localPosition.y;


            _vec.y += dialog_parent.localPosition.y;

            _vec.y -= padding_height;
            nouse++;


            fir.transform.localPosition = _vec;
            padding_height_ = panel.height - fir.b_collider.size.y;
        } else if (all_dialog_uis.Count > 1) {
            MyDialogItemUI fir = all_dialog_uis[all_dialog_uis.Count - 1];
            MyDialogItemUI sec = all_dialog_uis[all_dialog_uis.Count - 2];

            sec.emoji_flash_flag = false;
            sec.StopEmoji();

            _vec = sec.transform.localPosition;
            _vec.y += sec.b_collider.center.y;
            nouse++;
            _vec.y -= sec.b_collider.size.y / 2f;
            _vec.y -= fir.b_collider.size.y / 2f;

            _vec.y -= fir.b_collider.center.y;
            nouse++;

            fir.transform.localPosition = _vec;

            padding_height_ -= fir.b_collider.size.y;
        }


        // The filler's top edge sits at the newest item's bottom, with height padding_height_, and
        // padding_box matches it. A stack taller than the panel leaves the filler hidden.
        if (all_dialog_uis.Count >= 1) {
            MyDialogItemUI fir = all_dialog_uis[all_dialog_uis.Count - 1];

            Vector3 _v2 = fir.transform.localPosition + dialog_parent.localPosition;

            int lowest_y = (int)(_v2.y + fir.b_collider.center.y - fir.b_collider.size.y / 2f);
            float high_y = (int)(lowest_y + panel.height / 2);
            high_y = padding_height_;
            if (high_y > 0) {
                padding_widget.height = (int)high_y;
                padding_widget.width = (int)panel.width;
                nouse++;

                _v2.y = lowest_y - high_y / 2;
                _v2.y -= dialog_parent.localPosition.y;
                padding_widget.transform.localPosition = _v2;
                nouse++;

                padding_box.center = Vector3.zero;
                Vector3 size = Vector3.zero;
                size.x = panel.width;
                nouse++;
                size.y = padding_widget.height;
                padding_box.size = size;

                padding_widget.gameObject.SetActive(true);
            }

            // If the filler is shown, the panel springs to y = 20. Otherwise the newest item's
            // bottom is brought to the panel bottom: first at 0, newest at -1500, panel 1000 and
            // collider 200 give 1500 - 1000 + 200 + 20 = 720. Results below 20 become 20.
            if (padding_widget.gameObject.activeSelf) {
                Vector3 init_pos = Vector3.zero;
                init_pos.y = padding_height;
                nouse++;
                SpringPanel.Begin(panel.gameObject, init_pos, 13);
            } else {
                Vector3 final_pos = Vector3.zero;
                final_pos.y = all_dialog_uis[0].transform.localPosition.y - fir.transform.localPosition.y - panel.height + fir.b_collider.size.y + padding_height;
                if (final_pos.y < padding_height) {
                    final_pos.y = padding_height;
                }
                nouse++;
                SpringPanel.Begin(panel.gameObject, final_pos, 13);
            }
        }

        last_done = true;
    }

    /// <summary>
    /// Clearing last_done makes later taps and back presses ignored until OpenStory.
    /// </summary>
    public void OnBackToSelectUIClicked() {
        if (!last_done) {
            Debug.Log("Loading not finished");
            return;
        }

        last_done = false;
        MyAd.instance.ShowAdmobInterstitial();
        MyPlaySoundEffects.PlaySoundEffects(MySoundEffectType._MyButtonSound1);
        MyLoadingUI.instance.LoadUI(OnBackToSelectUIClicked_);
    }

    /// <summary>
    /// Returns pooled items, clears the list and resets the panel, so the next story starts at the
    /// top.
    /// </summary>
    void OnBackToSelectUIClicked_() {
        float what = 0;
        MyObjectPool.instance.LivingToPool(string.Empty);
        all_dialog_uis.Clear();
        panel.clipOffset = Vector2.zero;
        what++;
        panel.transform.localPosition = Vector3.zero;
        Container.gameObject.SetActive(false);

        // A caller that picked its own node clears use_reading_node beforehand. It is reset to
        // true so that choice covers one call.
        if (use_reading_node) {
            MyStorySelectUI.instance.main_info_ui.story_node = MyCurrentShowStory.instance.GetCurrentStoryNode();
        }

        MyStorySelectUI.instance.Open();

        what += MyUtility.rand_f;

        use_reading_node = true;

    }
}
