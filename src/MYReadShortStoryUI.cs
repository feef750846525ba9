/*
 * Shows one short story in a scrolling text list and keeps the reader's scroll position saved
 * through MyShortItemUI's PlayerPrefs helpers. ShowStory fills the list and starts show_jindu,
 * which redraws a progress bar from the scroll value each frame and saves the value when it
 * changes. Close stops that coroutine, and behind the loading fade it clears the list and asks the
 * originating list item to refresh its percentage.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MYReadShortStoryUI : MonoBehaviour
{
    public static MYReadShortStoryUI instance = null;

    public Transform Container;
    public UITextList text_list;
    public UILabel content_label;
    public UILabel story_name_label;
    public UISprite jindu_sprite;
    public UIWidget content_panel;

    private MyShortItemUI short_item;



    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        Container.gameObject.SetActive(false);
    }

    public string s_name;
    private int cnt_ad;
    public void ShowStory(string story_name,MyShortItemUI s_item)
    {
        s_name = story_name;
        short_item = s_item;

        Container.gameObject.SetActive(true);
        content_label.supportEncoding = false;



        story_name_label.text = story_name;
        // Font size scales with screen width, 18 at 457 px wide, so a 914 px screen gives 36.
        content_label.fontSize = (int)(Screen.width / 457f * 18f);
        string story_text = MyShortScaryStoryAssetsObj.Instance.GetShortStory(story_name);
        Debug.Log(story_text);

        text_list.Add(string.Empty);
        // Substring(4) drops the first four characters of the name, the same part MyShortItemUI
        // strips for its title, so story names need at least four characters.
        text_list.Add("[FF9900FF][b]" + story_name.Substring(4) + "[/b][-]");
        text_list.Add(string.Empty);
        text_list.Add(string.Empty);
        text_list.Add(story_text);

        StartCoroutine("show_jindu");

        

        content_label.supportEncoding = true;


        // Restores the saved scroll value right away; show_jindu sets it again after one frame.
        text_list.scrollValue = MyShortItemUI.getStoryJindu(story_name);
    }

    IEnumerator show_jindu()
    {
        yield return null;
        text_list.scrollValue = MyShortItemUI.getStoryJindu(s_name);
        float old_jindu = text_list.scrollValue;
        // Bar height is the scroll value times the label height; 0.25 of an 800-high label gives
        // 200.
        jindu_sprite.height = (int)(text_list.scrollValue * content_label.height);
        while (true)
        {
            yield return null;
            // The threshold skips work while the scroll value is unchanged, so PlayerPrefs is
            // written only when the reader scrolls.
            if (Mathf.Abs(old_jindu - text_list.scrollValue) > 0.00001f)
            {
                old_jindu = text_list.scrollValue;
                float height = (text_list.scrollValue ) * content_label.height;
                jindu_sprite.height = (int)height;
               
                // Saved under story_name_label.text, which ShowStory set to the same full name it
                // loaded the story by.
                MyShortItemUI.setStoryJindu(story_name_label.text, text_list.scrollValue);
            }

        }
    }

    public void Close()
    {
        StopCoroutine("show_jindu");
        MyPlaySoundEffects.PlaySoundEffects(MySoundEffectType._MyButtonSound1);
        MyLoadingUI.instance.LoadUI(Close_);


    }

    /// <summary>
    /// Resets the scroll to zero, then refreshes the item so its percentage matches the value
    /// show_jindu saved.
    /// </summary>
    private void Close_()
    {
        text_list.Clear();
        text_list.scrollValue = 0f;

        Container.gameObject.SetActive(false);

        if (short_item != null)
        {
            short_item.updateJindu();
        }


    }

}
