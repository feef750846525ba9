/*
 * Shows a scrollable list of short stories that can be switched between all, new, library and
 * favourite sets. Each filter button plays a click and starts MyLoadingUI.LoadUI_. Its callback
 * highlights the active label in red, returns pooled rows through Clear_, and starts
 * ShowAllParts_, which takes rows from MyObjectPool and sizes them to the panel. Each row's
 * InitStoryPart calls back into AdjustLastPosition, which stacks the row under the previous one
 * and sizes a padding widget to fill unused panel height. ShowAllParts_ or an empty filter result
 * sets cb_finished so the overlay can close.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MyShortStorySelectUI : MonoBehaviour
{
    public static MyShortStorySelectUI instance = null;

    public Transform Container;
    public UIPanel panel;
    public Transform items_parent;
    public UIWidget padding_widget;
    public BoxCollider padding_box;

    public UILabel all_label;
    public UILabel new_label;
    public UILabel library_label;
    public UILabel favourite_label;
    /// <summary>
    /// Panel height not yet covered by rows; set from the first row and reduced by each later one.
    /// </summary>
    private float padding_height_;

    /// <summary>
    /// Rows in display order; AdjustLastPosition reads the last two entries to place the newest
    /// row.
    /// </summary>
    List<MyShortItemUI> all_parts_uis = new List<MyShortItemUI>();
    /// <summary>
    /// ShowAllParts_ waits on this after each row; each filter sets it true before building, and
    /// AdjustLastPosition sets it true again.
    /// </summary>
    private bool last_done = true;
    List<string> story_list = new List<string>();



    void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    void Start()
    {

    }

    /// <summary>
    /// Loads the all-stories set directly, without the loading overlay.
    /// </summary>
    public void Open()
    {
        Container.gameObject.SetActive(true);
        OnOpenAllStoriesClicked_();
    }
    /// <summary>
    /// Shows the list again with the rows already built.
    /// </summary>
    public void OpenWithoutLoad()
    {
        Container.gameObject.SetActive(true);
        

    }

    public void CloseWithoutClear()
    {
        Container.gameObject.SetActive(false);
    }

    #region Story Category
    public void OnStoryCategoryClicked()
    {
        MyPlaySoundEffects.PlaySoundEffects(MySoundEffectType._MyButtonSound1);
        MyLoadingUI.instance.LoadUI(OnStoryCategoryClicked_);
    }

    /// <summary>
    /// Runs behind the LoadUI fade, so the list is cleared and hidden while the screen is covered.
    /// </summary>
    private void OnStoryCategoryClicked_()
    {
        Close_();
        MyStoryCategoryUI.instance.Open();
    }


    public void OnVipClicked()
    {
        MyPlaySoundEffects.PlaySoundEffects(MySoundEffectType._MyButtonSound1);
        MyLoadingUI.instance.LoadUI(OnVipClicked_);

    }

    private void OnVipClicked_()
    {
        MYIAPUI.instance.OpenLess();
    }

    #endregion


    #region Open option

    public void OnOpenAllStoriesClicked()
    {
        MyPlaySoundEffects.PlaySoundEffects(MySoundEffectType._MyButtonSound1);
        MyLoadingUI.instance.LoadUI_(OnOpenAllStoriesClicked_);
    }

    private void OnOpenAllStoriesClicked_()
    {
        MyMusic.instance.PlayScary();
        
        all_label.color = Color.red;
        new_label.color = Color.white;
        library_label.color = Color.white;
        favourite_label.color = Color.white;
        
        Clear_();

        last_done = true;
        story_list = MyShortScaryStoryAssetsObj.Instance.story_lists;
        StartCoroutine("ShowAllParts_");

    }

    public void OnNewStoriesClicked()
    {
        MyPlaySoundEffects.PlaySoundEffects(MySoundEffectType._MyButtonSound1);
        MyLoadingUI.instance.LoadUI_(OnNewStoriesClicked_);
    }

    /// <summary>
    /// An empty result leaves the current rows and highlighted label as they were, shows a message,
    /// and sets cb_finished so the overlay closes.
    /// </summary>
    private void OnNewStoriesClicked_()
    {
        story_list = MyShortScaryStoryAssetsObj.Instance.GetNewStories();
        if (story_list.Count == 0)
        {
           
            AndroidMessage.Create("No new Stories!", "No new Stories!");
            MyLoadingUI.instance.cb_finished = true;
            return;
        }

        all_label.color = Color.white;
        new_label.color = Color.red;
        library_label.color = Color.white;
        favourite_label.color = Color.white;

        Clear_();

        last_done = true;
        StartCoroutine("ShowAllParts_");
    }

    public void OnLibraryStoriesClicked()
    {
        MyPlaySoundEffects.PlaySoundEffects(MySoundEffectType._MyButtonSound1);
        MyLoadingUI.instance.LoadUI_(OnLibraryStoriesClicked_);
    }

    private void OnLibraryStoriesClicked_()
    {
        story_list = MyShortScaryStoryAssetsObj.Instance.GetLibraryStories();
        if (story_list.Count == 0)
        {
            AndroidMessage.Create("No library Stories!", "No library Stories!");
            MyLoadingUI.instance.cb_finished = true;
            return;
        }

        all_label.color = Color.white;
        new_label.color = Color.white;
        library_label.color = Color.red;
        favourite_label.color = Color.white;

        Clear_();

        last_done = true;
        StartCoroutine("ShowAllParts_");
    }

    public void OnFavouriteStoriesClicked()
    {
        MyPlaySoundEffects.PlaySoundEffects(MySoundEffectType._MyButtonSound1);
        MyLoadingUI.instance.LoadUI_(OnFavouriteStoriesClicked_);
    }

    private void OnFavouriteStoriesClicked_()
    {
        story_list = MyShortScaryStoryAssetsObj.Instance.GetFavouriteStories();
        if (story_list.Count == 0)
        {
            AndroidMessage.Create("No favourite Stories!", "No favourite Stories!");

            MyLoadingUI.instance.cb_finished = true;
            return;
        }

        all_label.color = Color.white;
        new_label.color = Color.white;
        library_label.color = Color.white;
        favourite_label.color = Color.red;
        

        Clear_();

        last_done = true;
        StartCoroutine("ShowAllParts_");
    }





 

    #endregion



    /// <summary>
    /// Resets the panel's clip offset and position so that a new list starts at the top.
    /// </summary>
    private void Clear_()
    {
        MyObjectPool.instance.LivingToPool();
        all_parts_uis.Clear();

        panel.clipOffset = Vector2.zero;
		panel.transform.localPosition = Vector3.zero;
    }

    private void Close_()
    {
        Clear_();
        

        Container.gameObject.SetActive(false);
    }



    /// <summary>
    /// After one frame, builds every row. The last_done wait yields only if a placement is still
    /// pending. Row i gets position i + 1, which MyShortItemUI uses for its gate past the tenth
    /// row.
    /// </summary>
    IEnumerator ShowAllParts_()
    {
        yield return null;
        for (int i = 0; i < story_list.Count; i++)
        {
            Transform TRANS = MyAllResources.instance.GetTransform(MyParseType.GetType(MyUIType._MyShortItemUI));
            Transform trans = MyObjectPool.instance.GetTrans(TRANS);
            trans.parent = items_parent;
            trans.localScale = Vector3.one;

            UIWidget widget = trans.GetComponent<UIWidget>();
            widget.width = (int)(panel.width);
            // Each row is a ninth of the panel height; a 900-high panel gives 100-high rows, so
            // nine fill the view.
            widget.height = (int)(panel.height / 9f);

            trans.localPosition = Vector3.zero * 1000f;

            MyShortItemUI item = trans.GetComponent<MyShortItemUI>();
            // Padding is hidden before each row is placed; AdjustLastPosition shows it again only
            // while rows leave part of the panel empty.
            padding_widget.gameObject.SetActive(false);

            
            all_parts_uis.Add(item);
            // Added to the list before InitStoryPart runs, because InitStoryPart calls
            // AdjustLastPosition, which places the last entry.
            item.InitStoryPart(i + 1, story_list[i]);

            while (!last_done)
            {
                yield return null;
            }

        }

        MyLoadingUI.instance.cb_finished = true;
    }

    /// <summary>
    /// The first row's centre goes at half the panel height minus half the row's height; each later
    /// row sits half of each row's height below the previous row's centre. With a 900-high panel
    /// and 100-high rows, row 1 is at y = 400 with 800 of padding left, and row 2 is at 300 with
    /// 700 left.
    /// </summary>
    public void AdjustLastPosition()
    {
        int blank = 0;
        if (all_parts_uis.Count == 1)
        {
            MyShortItemUI part_cur = all_parts_uis[all_parts_uis.Count - 1];
            Vector3 cur_pos = Vector3.zero;
            cur_pos.y = panel.height / 2;
            cur_pos.y -= part_cur.widget.height / 2;
            cur_pos.y -= blank;
            part_cur.transform.localPosition = cur_pos;

            padding_height_ = panel.height - part_cur.widget.height;

        }
        else if (all_parts_uis.Count > 1)
        {
            MyShortItemUI part_cur = all_parts_uis[all_parts_uis.Count - 1];
            MyShortItemUI part_cur_1 = all_parts_uis[all_parts_uis.Count - 2];
            Vector3 cur_pos = part_cur_1.transform.localPosition;
            cur_pos.y -= part_cur_1.widget.height / 2;
            cur_pos.y -= part_cur.widget.height / 2;
            part_cur.transform.localPosition = cur_pos;
            padding_height_ -= part_cur.widget.height;

        }



        if (all_parts_uis.Count >= 1)
        {
            MyShortItemUI part_cur = all_parts_uis[all_parts_uis.Count - 1];
            float padding_height = padding_height_;
            Vector3 padding_cur = Vector3.zero;
            // Centres the padding below the last row. With the row at 300, height 100 and 700 of
            // padding, it sits at 300 - 400 = -100 and spans -450 to 250, touching the row's
            // bottom edge.
            padding_cur.y = part_cur.transform.localPosition.y - (part_cur.widget.height + padding_height) / 2;
            if (padding_height > 0f)
            {
                padding_widget.height = (int)padding_height;
                padding_widget.width = (int)(panel.width);
                padding_widget.transform.localPosition = padding_cur;


                // The collider is resized to cover exactly the padding area.
                padding_box.center = Vector3.zero;
                Vector3 P_size = Vector3.zero;
                P_size.x = panel.width;
                P_size.y = padding_widget.height;
                padding_box.size = P_size;
                padding_widget.gameObject.SetActive(true);
            }


            // When the padding is showing, the rows are shorter than the panel, so the panel
            // springs back to the top.
            if (padding_widget.gameObject.activeSelf)
            {
                Vector3 init_pos = Vector3.zero;
                init_pos.y = blank;
                SpringPanel.Begin(panel.gameObject, init_pos, 13f);
            }
            else
            {
                Vector3 final_pos = Vector3.zero;
                final_pos.y = all_parts_uis[0].transform.localPosition.y - part_cur.transform.localPosition.y - panel.height + part_cur.widget.height + blank;
                if (final_pos.y < blank)
                {
                    final_pos.y = blank;
                }
            }
        }




        last_done = true;
    }
}
