/*
 * One chat bubble. ShowDialog stores the text and side; ShowDialog_ lays them out over several
 * frames, then calls MyDialogControl.AdjustLastPosition to stack the bubble. Labels are measured
 * at frame ends, after new text has sized them. The collider and background follow those heights,
 * and three emojis flash under the text until a newer bubble stops them. Pooled reuse is handled
 * by InitObject_ and beforeDestroyMe.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class MyDialogItemUI : MyObjectBase {

    public UILabel dialog_info;
    public UILabel speaker_info;
    public BoxCollider b_collider;

    public UIWidget widget;
    public UISprite item_bck;

    public UISprite[] emojis;

    private string speaker;
    private string info;
    private MyDialogItemUIShowType show_type;

    private int nouse_;
    public bool emoji_flash_flag = true;

    /// <summary>
    /// Height of an empty dialog_info line, measured once by the first RIGHT bubble; -1 means not
    /// measured yet.
    /// </summary>
    int info_font_min_height = -1;

    Color _green = new Color(1.000f, 0.808f, 0f, 1f);
    Color _green_bck = new Color(0.388f, 0.082f, 0.306f, 0.902f);

    Color _blue = new Color(0f, 0.875f, 1f, 0f);
    Color _blue_bck = new Color(0.133f, 0.498f, 0.620f, 0.902f);
    Color _black = new Color(0.063f, 0.039f, 0.138f);
    Color _white = new Color(1, 1, 1);

    /// <summary>
    /// Resets live_time to -1 and re-enables emoji flashing, which an earlier use may have turned
    /// off.
    /// </summary>
    protected override void InitObject_() {
        live_time = -1;
        emoji_flash_flag = true;
    }

    public void ShowDialog(string speaker_, string info_, MyDialogItemUIShowType show_type_) {
        this.speaker = speaker_;
        this.info = info_;
        this.show_type = show_type_;
        StartCoroutine("ShowDialog_");
    }

    /// <summary>
    /// Side bubbles put the text below the speaker, leaving info_speaker_blank speaker heights.
    /// With speaker height 40 and text height 100, the text centre is 28 + 50 = 78 below the
    /// speaker's.
    /// </summary>
    System.Collections.IEnumerator ShowDialog_() {
        int nouse = 0;
        yield return new WaitForEndOfFrame();

        int actual_font_size = speaker_info.fontSize;

        float dialog_x_bili = 0.97f;

        float dialog_x_shiji_bili = 1;

        float info_speaker_blank = 1.4f;

        if (show_type == MyDialogItemUIShowType.LEFT) {
            speaker_info.color = _green;
        } else if (show_type == MyDialogItemUIShowType.RIGHT) {
            speaker_info.color = _blue;
        }

        nouse++;

        if (show_type == MyDialogItemUIShowType.LEFT) {
            speaker_info.alignment = NGUIText.Alignment.Left;
            speaker_info.text = speaker;

            yield return new WaitForEndOfFrame();

            // finalFontSize is read a frame after the text is set; the dialog text is 7 larger.
            actual_font_size = speaker_info.finalFontSize;

            nouse++;

            dialog_info.fontSize = actual_font_size + 7;
            // dialog_x_shiji_bili is 1, so the text matches the speaker width and the x shift is
            // zero.
            dialog_info.width = (int)(speaker_info.width * dialog_x_shiji_bili);

            Vector3 pos = speaker_info.transform.localPosition;
            pos.x = speaker_info.transform.localPosition.x - (speaker_info.width - dialog_info.width) / 2;


            dialog_info.text = info;
            nouse++;
            dialog_info.alignment = NGUIText.Alignment.Left;


            pos.y = speaker_info.transform.localPosition.y - (speaker_info.height * info_speaker_blank + dialog_info.height) / 2;
            dialog_info.transform.localPosition = pos;
            nouse++;
        } else if (show_type == MyDialogItemUIShowType.RIGHT) {
            speaker_info.alignment = NGUIText.Alignment.Left;
            speaker_info.text = speaker;

            yield return new WaitForEndOfFrame();

            actual_font_size = speaker_info.finalFontSize;

            nouse++;

            dialog_info.fontSize = actual_font_size + 7;
            dialog_info.width = (int)(speaker_info.width * dialog_x_shiji_bili);

            Vector3 pos = speaker_info.transform.localPosition;
            pos.x = speaker_info.transform.localPosition.x + (speaker_info.width - dialog_info.width) / 2;

            if (info_font_min_height == -1) {
                dialog_info.text = string.Empty;
                yield return null;
                info_font_min_height = dialog_info.height;
            }

            dialog_info.text = info;
            nouse++;
            dialog_info.alignment = NGUIText.Alignment.Left;


            yield return null;

            int lines = dialog_info.height / info_font_min_height;

            pos.y = speaker_info.transform.localPosition.y - (speaker_info.height * info_speaker_blank + dialog_info.height) / 2;
            dialog_info.transform.localPosition = pos;
            nouse++;
        } else {
            //得到一行字高度
            speaker_info.text = "1";
            yield return new WaitForEndOfFrame();
            actual_font_size = speaker_info.finalFontSize;
            speaker_info.text = string.Empty;
            nouse++;


            dialog_info.fontSize = actual_font_size + 7;
            // Narration spans 0.97 of the speaker width. With heights 40 and 100, its centre sits
            // 30 below the cleared speaker line.
            dialog_info.width = (int)(speaker_info.width * dialog_x_bili);

            Vector3 pos = speaker_info.transform.localPosition;
            pos.x = speaker_info.transform.localPosition.x;




            dialog_info.text = info;
            nouse++;
            dialog_info.alignment = NGUIText.Alignment.Left;

            pos.y = speaker_info.transform.localPosition.y - (speaker_info.height * -1 + dialog_info.height) / 2;
            dialog_info.transform.localPosition = pos;
        }

        //得到中心点
        Vector3 center_pos = b_collider.center;
        // The center moves by half of how far the text, plus the speaker block for side bubbles,
        // exceeds the widget. Sizes are 3.6 speaker heights plus text for side bubbles and 2.4 for
        // narration: 244 and 196 with 40 and 100.
        if (show_type == MyDialogItemUIShowType.CENTER) {
            center_pos.y = -((dialog_info.height - widget.height) / 2);
        } else {
            center_pos.y = 0 - (speaker_info.height * info_speaker_blank + dialog_info.height - widget.height) / 2;
        }



        b_collider.center = center_pos;

        Vector3 size = b_collider.size;
        if (show_type == MyDialogItemUIShowType.CENTER) {
            size.y = speaker_info.height * 2.4f + dialog_info.height;
        } else {
            size.y = speaker_info.height * 3.6f + dialog_info.height;
        }

        b_collider.size = size;

        // The background sits 0.1 speaker heights above the collider centre. Its height is 228 for
        // a side bubble with the numbers above and 180 for narration.
        Vector3 item_bck_pos = b_collider.center;
        if (show_type == MyDialogItemUIShowType.CENTER) {
            item_bck_pos.y += speaker_info.height * 0.1f;
        } else {
            item_bck_pos.y += speaker_info.height * 0.1f;
        }
        item_bck.transform.localPosition = item_bck_pos;
        item_bck.width = (int)(widget.width * 0.93f);
        if (show_type == MyDialogItemUIShowType.LEFT) {
            item_bck.color = _green_bck;
        } else if (show_type == MyDialogItemUIShowType.RIGHT) {
            item_bck.color = _blue_bck;
        } else {
            item_bck.color = new Color(0.957f, 0.537f, 0.008f, 0.902f);
        }
        if (show_type == MyDialogItemUIShowType.CENTER) {
            item_bck.height = (int)(speaker_info.height * 2 + dialog_info.height);
        } else {
            item_bck.height = (int)(speaker_info.height * 3.2f + dialog_info.height);
        }



        // Must follow the collider setup, since AdjustLastPosition stacks by collider size and
        // centre; it also releases the controller's lock.
        MyDialogControl.instance.AdjustLastPosition();

        if (show_type != MyDialogItemUIShowType.CENTER) {
            speaker_info.gameObject.SetActive(false);
            nouse++;
            speaker_info.gameObject.SetActive(true);
        }


        speaker_info.alpha = 1;
        dialog_info.alpha = 1;

        if (MyGameSetting.instance.nightmode_on.isTrue) {
            dialog_info.color = _white;
        } else {
            dialog_info.color = _white;
        }

        float nouse_1 = MyUtility.rand_f + nouse;
        nouse_ += (int)nouse_1;

        // Runs only with exactly three emojis. Each is a quarter of the background height not used
        // by the text (and speaker), such as (228 - 100 - 40) / 4 = 22. They sit that far below
        // the text at -1/20, 0 and +1/20 of the background width.
        if (emojis.Length == 3) {
            if (show_type == MyDialogItemUIShowType.CENTER) {
                emojis[0].height = (item_bck.height - dialog_info.height) / 4;
                emojis[1].height = (item_bck.height - dialog_info.height) / 4;
                emojis[2].height = (item_bck.height - dialog_info.height) / 4;
            } else {
                emojis[0].height = (item_bck.height - dialog_info.height - speaker_info.height) / 4;
                emojis[1].height = (item_bck.height - dialog_info.height - speaker_info.height) / 4;
                emojis[2].height = (item_bck.height - dialog_info.height - speaker_info.height) / 4;
            }

            Vector3 temp = dialog_info.transform.localPosition;
            if (show_type == MyDialogItemUIShowType.CENTER) {
                temp.y -= dialog_info.height / 2;
                temp.y -= (item_bck.height - dialog_info.height) / 4;
            } else {
                temp.y -= dialog_info.height / 2;
                temp.y -= (item_bck.height - dialog_info.height - speaker_info.height) / 4;
            }


            temp.x = -item_bck.width / 20;
            emojis[0].transform.localPosition = temp;
            temp.x = 0;
            emojis[1].transform.localPosition = temp;
            temp.x = item_bck.width / 20;
            emojis[2].transform.localPosition = temp;


            StartCoroutine("emoji_flash");
        }
    }

    /// <summary>
    /// AdjustLastPosition also clears emoji_flash_flag on the older bubble before calling this.
    /// </summary>
    public void StopEmoji() {
        StopCoroutine("emoji_flash");

        for (int i = 0; i < emojis.Length; i++) {
            emojis[i].alpha = 0;
        }
    }


    /// <summary>
    /// Each two-second half is split evenly among the emojis: they fade in one after another, then
    /// fade out in the same order, while emoji_flash_flag holds. With three at t = 1.0, the first
    /// is full, the second half and the third hidden.
    /// </summary>
    System.Collections.IEnumerator emoji_flash() {
        yield return null;
        float time = 2f;
        float one_time = time / emojis.Length;
        float bck_speed = 1f / time;

        while (emoji_flash_flag) {
            for (float t = 0; t < time; t += Time.deltaTime) {
                yield return null;
                int t_num = (int)(t / one_time);
                float t_seg = t - t_num * one_time;

                for (int i = 0; i < emojis.Length; i++) {
                    if (i < t_num) {
                        emojis[i].alpha = 1;
                    } else if (i == t_num) {
                        emojis[i].alpha = t_seg / one_time;
                    } else {
                        emojis[i].alpha = 0;
                    }
                }
            }

            for (int i = 0; i < emojis.Length; i++) {
                emojis[i].alpha = 1;
            }

            for (float t = 0; t < time; t += Time.deltaTime) {
                yield return null;
                int t_num = (int)(t / one_time);
                float t_seg = t - t_num * one_time;

                for (int i = 0; i < emojis.Length; i++) {
                    if (i < t_num) {
                        emojis[i].alpha = 0;
                    } else if (i == t_num) {
                        emojis[i].alpha = 1 - t_seg / one_time;
                    } else {
                        emojis[i].alpha = 1;
                    }
                }
            }

            for (int i = 0; i < emojis.Length; i++) {
                emojis[i].alpha = 0;
            }
        }
    }

    /// <summary>
    /// Hides every visual part, so a reused bubble shows nothing stale before its next layout.
    /// </summary>
    protected override void beforeDestroyMe() {
        item_bck.alpha = 0;
        speaker_info.alpha = 0;
        dialog_info.alpha = 0;

        for (int i = 0; i < emojis.Length; i++) {
            emojis[i].alpha = 0;
        }
    }
}
