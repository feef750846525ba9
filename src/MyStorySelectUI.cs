/*
 * Drives a story picker with three cards: a centered main card, plus a card above and a card below
 * that show the main node's prev and next neighbours. A one-finger vertical drag scrolls the
 * cards, and a card that leaves the view wraps to the other end. Startup waits until the app
 * leaves the LOADING status. It then either opens the first story straight away or switches to the
 * category screen. The All, New and Reading buttons run inside a MyLoadingUI.LoadUI_ callback,
 * swap the main card's node, recenter through Main_story_ui_in_middle and then set cb_finished.
 * Open and Close toggle the Container and start or stop Handle_input, which also stays idle while
 * the term/help UI or slide_part_trans is showing.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class MyStorySelectUI : MonoBehaviour
{
  /// <summary>
  /// Assigned in Awake, so it only holds a value once this object has woken; a second instance
  /// would replace it.
  /// </summary>
  public static MyStorySelectUI instance = null;

  #region UI
  public Transform Container;

  public MyStoryInfoUI       main_info_ui;
  public UIPanel             main_info_panel;
  public UIWidget            main_widget_ui;
  public MyStoryInfoUI       slide_info_ui_top;
  public UIPanel             slide_info_panel_top;
  public MyStoryInfoUI       slide_info_ui_down;
  public UIPanel             slide_info_panel_down;
  public Transform           slide_part_trans;

  public UILabel all_label;
  public UILabel new_label;
  public UILabel reading_label;

  private int no_use_ = 0;

  private Vector3 SLIDE_ORI_POS = new Vector3(2000000, 0, 0);
  private float SLIDE_TIME = 0.3f;
  /// <summary>
  /// Gate for Handle_input: it is false while a drag is being tracked, so a new drag cannot begin
  /// until the current touch ends.
  /// </summary>
  private bool           slide_done = true;
  /// <summary>
  /// Gap between cards as a fraction of the panel height. With 0.1 and a 500-high panel, neighbour
  /// card centres sit (1 + 0.1) * 500 = 550 units from the main card.
  /// </summary>
  private float          blank_length_bili = 0.1f;

  #endregion


  #region enter & exit

  /// <summary>
  /// Plays the click sound and waits for the MyLoadingUI callback before closing this screen and
  /// opening the category screen.
  /// </summary>
  public void OnStoryCategoryClicked()
  {
    MyPlaySoundEffects.PlaySoundEffects(MySoundEffectType._MyButtonSound1);
    MyLoadingUI.instance.LoadUI(OnStoryCategoryClicked_);
  }

  void OnStoryCategoryClicked_()
  {
    Close();
    MyStoryCategoryUI.instance.Open();
  }
	
  public void OnVipClicked()
  {
    MyPlaySoundEffects.PlaySoundEffects(MySoundEffectType._MyButtonSound1);
    MyLoadingUI.instance.LoadUI(OnVipClicked_);
  }

  /// <summary>
  /// Opens the purchase UI on top of this screen; this screen is not closed.
  /// </summary>
  void OnVipClicked_()
  {
    MYIAPUI.instance.OpenLess();
  }


  void Awake()
  {
    instance = this;
  }

	void Start () 
  {
    StartCoroutine("Start_");
  }

  /// <summary>
  /// Marks All as the selected filter, then polls once per frame, so _Start__fun only runs after
  /// the app has left the LOADING status.
  /// </summary>
  System.Collections.IEnumerator Start_()
  {
    int no_use = 0;
    all_label.color = Color.red;
    while (MyAppManager.instance.status == AppStatus.LOADING)
    {
      yield return null;
    }

    MyLoadingUI.instance.LoadUI_(_Start__fun);
	}

  /// <summary>
  /// Decides the first screen. If a current story name is saved and a first node exists, the story
  /// opens directly; otherwise the category screen is shown and the callback is marked finished.
  /// </summary>
  void _Start__fun()
  {
    MyAllStoryLoader asl = MyAllStoryLoader.instance;

    if (asl.FIRST_NODE != null)
    {
      main_info_ui.story_node = asl.FIRST_NODE;
    }

    string cur_story_name = MyCurrentShowStory.instance.mcsss.cur_story_name;
    bool jump_read = false;
    // An empty saved name skips the jump, so the category screen is shown.
    if (cur_story_name != string.Empty && asl.FIRST_NODE != null)
    {
      MyDialogControlBottomUI.instance.current_node = asl.FIRST_NODE;
      // Quick-read stories always open at 1, whatever the saved name ends with.
      if (asl.FIRST_NODE.story.story_type == MyStoryType.QUICK_READ)
      {
        Close();
        MyDialogControl.instance.OpenStory(asl.FIRST_NODE, 1);
        jump_read = true;
      }
      else
      {
        // The last space-separated token of the saved name is passed to OpenStory; for "Story 12"
        // that is 12. A non-numeric token throws FormatException, leaves jump_read false and falls
        // through to the category screen.
        string[] sps = cur_story_name.Split(' ');
        try
        {
          int i = int.Parse(sps[sps.Length - 1].Trim());
          Close();
          MyDialogControl.instance.OpenStory(asl.FIRST_NODE, i);
          jump_read = true;
        }
        catch (FormatException)
        {
          jump_read = false;
        }
      }
    }

    // Only the width (z) and height (w) of the main panel are copied, so both side panels clip to
    // one main-panel size while keeping the top panel's centre (x, y).
    Vector4 region = slide_info_panel_top.baseClipRegion;
    region.w = main_info_panel.height;
    region.z = main_info_panel.width;
    slide_info_panel_top.baseClipRegion = region;
    slide_info_panel_down.baseClipRegion = region;

    Main_story_ui_in_middle();


    // In the jump path Close has already hidden the container, so input handling is not started.
    if (Container.gameObject.activeSelf)
    {
      StartCoroutine("Handle_input");
    }

    // In the jump path cb_finished is not set here.
    if (!jump_read)
    {
      MyLoadingUI.instance.cb_finished = true;

      Close();
      MyStoryCategoryUI.instance.Open();
    }
  }

  #endregion


  #region Story Category clicked

  /// <summary>
  /// Each filter button goes through LoadUI_ and sets cb_finished itself at the end of its
  /// callback.
  /// </summary>
  public void OnAllClicked()
  {
    MyPlaySoundEffects.PlaySoundEffects(MySoundEffectType._MyButtonSound1);
    MyLoadingUI.instance.LoadUI_(OnAllClicked_);
  }

  void OnAllClicked_()
  {
    all_label.color = Color.red;
    new_label.color = Color.white;
    reading_label.color = Color.white;

    // All always succeeds: it highlights All and replaces the main node with whatever
    // GetALLStoryNode returns.
    main_info_ui.story_node = MyAllStoryLoader.instance.GetALLStoryNode("a");

    Main_story_ui_in_middle();
    MyLoadingUI.instance.cb_finished = true;
  }

  public void OnNewClicked()
  {
    MyPlaySoundEffects.PlaySoundEffects(MySoundEffectType._MyButtonSound1);
    MyLoadingUI.instance.LoadUI_(OnNewClicked_);
  }

  void OnNewClicked_()
  {
    // On a null result the current node and label colours stay unchanged, and only a message is
    // shown.
    MyStoryNode sn = MyAllStoryLoader.instance.GetNew_StoryNode(0);
    if (sn != null)
    {
      all_label.color = Color.white;
      new_label.color = Color.red;
      reading_label.color = Color.white;

      main_info_ui.story_node = sn;
      Main_story_ui_in_middle();
    }
    else
    {
      Debug.Log("No New Stories!");
      AndroidMessage am = AndroidMessage.Create("No New Stories!", "No New Stories!");
    }

    // Set on both branches, so the callback always reports finished.
    MyLoadingUI.instance.cb_finished = true;
  }

  public void OnReadingClicked()
  {
    MyPlaySoundEffects.PlaySoundEffects(MySoundEffectType._MyButtonSound1);
    MyLoadingUI.instance.LoadUI_(OnReadingClicked_);
  }

  void OnReadingClicked_()
  {
    // Same flow as New, but the node comes from GetLIBRARY_StoryNode(0).
    MyStoryNode sn = MyAllStoryLoader.instance.GetLIBRARY_StoryNode(0);
    if (sn != null)
    {
      all_label.color = Color.white;
      new_label.color = Color.white;
      reading_label.color = Color.red;

      main_info_ui.story_node = sn;
      Main_story_ui_in_middle();
    }
    else
    {
      Debug.Log("No Reading Stories!");
      AndroidMessage am = AndroidMessage.Create("No Reading Stories!", "No Reading Stories!");
    }

    MyLoadingUI.instance.cb_finished = true;
  }

  #endregion

  /// <summary>
  /// Resets the layout: the main card goes to the origin, and the top and bottom cards sit one gap
  /// away, where gap = (1 + blank_length_bili) * panel height. A height of 500 gives y = 550 and
  /// -550. The side cards then receive the main node's prev and next.
  /// </summary>
  public void Main_story_ui_in_middle()
  {
    Debug.Log("here");
    main_info_panel.transform.localPosition = Vector3.zero;
    slide_info_panel_top.transform.localPosition  = main_info_panel.transform.localPosition + Vector3.up*((blank_length_bili + 1)*main_info_panel.height);
    slide_info_panel_down.transform.localPosition = main_info_panel.transform.localPosition - Vector3.up*((blank_length_bili + 1)*main_info_panel.height);
    //小UI start
    // With no story loaded there is no main node, and the side cards stay empty.
    if (main_info_ui.story_node != null)
    {
      slide_info_ui_top.story_node  = main_info_ui.story_node.prev;
      slide_info_ui_down.story_node = main_info_ui.story_node.next;
    }

    // Toggling each side panel off and on makes its components receive OnDisable and OnEnable
    // again after the node change.
    slide_info_panel_top.gameObject.SetActive(false);
    slide_info_panel_top.gameObject.SetActive(true);
    slide_info_panel_down.gameObject.SetActive(false);
    slide_info_panel_down.gameObject.SetActive(true);
    //小UI end
  }

  #region Open & Close & Input
  /// <summary>
  /// Recenters before showing, so the cards never reappear at a position left over from an earlier
  /// drag.
  /// </summary>
  public void Open()
  {
    Main_story_ui_in_middle();

    Container.gameObject.SetActive(true);
    StartCoroutine("Handle_input");
  }

  public void Close()
  {
    Container.gameObject.SetActive(false);
    // Stopping by name only affects coroutines started with the string overload, as Handle_input
    // is.
    StopCoroutine("Handle_input");
  }
    
  
  /// <summary>
  /// Waits two frames, then computes the drag scale and wrap limits once. Each frame it starts a
  /// drag when exactly one finger touches and nothing blocks input; while that finger stays down,
  /// all three cards follow its vertical travel. Cards stay where they are when the finger lifts.
  /// </summary>
  System.Collections.IEnumerator Handle_input()
  {
    yield return null;
    yield return null;
    int no_use = 1;

    Transform main_trans = main_info_ui.transform;
    Transform top_trans  = slide_info_ui_top.transform;
    Transform down_trans = slide_info_panel_down.transform;

    // Converts screen pixels to local units, taking the main widget as 80% of the screen width: a
    // 640-wide widget on a 1000-pixel screen gives 640 / 800 = 0.8.
    float xianshi_bili = main_widget_ui.width / (0.8f*Screen.width);
    // The wrap limits are half the screen height in local units plus half a card. Screen height
    // 1600, scale 0.8 and panel height 500 give top_Y = 800 * 0.8 + 250 = 890 and down_Y = -890.
    int top_Y  = (int)(Screen.height/2*xianshi_bili + main_info_panel.height/2);
    int down_Y = (int)(-Screen.height/2*xianshi_bili - main_info_panel.height/2);

    Debug.Log("ALL_DATA:" + main_widget_ui.width + ":" + main_widget_ui.height
              + ":" + Screen.width + ":" + Screen.height  + ":" + main_info_panel.width
              + ":" + main_info_panel.height + ":" + top_Y + ":" + down_Y
              + main_trans.localPosition + ":" + top_trans.localPosition + ":" + down_trans.localPosition);

    while (true)
    {
      yield return null;
      if (Input.touchCount == 1 && Container.gameObject.activeSelf && slide_done 
          && !MyTermAndHelpUI.instance.IsOpened() && !slide_part_trans.gameObject.activeSelf)
      {
        //Slide Behaivor_start
        slide_done = false;
        // Each card keeps its own touch anchor and start position. When a card wraps, only its own
        // pair is reset, so its later motion is measured from the wrap point.
        Vector3 main_original_p = Input.touches[0].position;
        Vector3 top_original_p  = Input.touches[0].position;
        Vector3 down_original_p = Input.touches[0].position;

        Vector3 main_original_lp = main_trans.localPosition;
        Vector3 top_original_lp  = top_trans.localPosition;
        Vector3 down_original_lp = down_trans.localPosition;

        yield return null;

        while (Input.touchCount == 1)
        {
          Vector3 now_p = Input.touches[0].position;

          // Positions are computed from the anchor rather than added frame by frame, so no drift
          // builds up over a long drag.
          main_trans.localPosition = main_original_lp + Vector3.up*(now_p.y - main_original_p.y)*xianshi_bili;
          top_trans.localPosition = top_original_lp + Vector3.up*(now_p.y - top_original_p.y)*xianshi_bili;
          down_trans.localPosition = down_original_lp + Vector3.up*(now_p.y - down_original_p.y)*xianshi_bili;

          //main_story_ui
          if (main_trans.localPosition.y > top_Y)
          { //goto next
            // The main card, pushed above top_Y, moves one gap below the top card, provided that
            // slot is above down_Y, and takes the node after the top card's. This keeps the three
            // cards showing consecutive nodes.
            if ((top_trans.localPosition - Vector3.up * (main_info_panel.height*(1 + blank_length_bili))).y > down_Y)
            {
              //need adjust main_info_ui and slide_top
              main_trans.localPosition = top_trans.localPosition - Vector3.up * (main_info_panel.height*(1 + blank_length_bili));
              main_info_ui.story_node  = slide_info_ui_top.story_node.next;

              main_original_lp = main_trans.localPosition;
              main_original_p = now_p;
              Debug.Log(1);
            }
          }
          else if (main_trans.localPosition.y < down_Y) //goto previous
            {
              // Mirror case: the main card, below down_Y, moves one gap above the bottom card and
              // takes the node before it.
              if ((down_trans.localPosition + Vector3.up * (main_info_panel.height*(1 + blank_length_bili))).y < top_Y)
            {
              main_trans.localPosition = down_trans.localPosition + Vector3.up * (main_info_panel.height*(1 + blank_length_bili));
              main_info_ui.story_node  = slide_info_ui_down.story_node.prev;

              main_original_lp = main_trans.localPosition;
              main_original_p = now_p;
              Debug.Log(2);
            }
          }
          //slide_top_ui
          if (top_trans.localPosition.y > top_Y)
          {
            // The top card, above top_Y, wraps to one gap below the bottom card and takes the
            // bottom card's next node.
            if ((down_trans.localPosition - Vector3.up * (main_info_panel.height*(1 + blank_length_bili))).y > down_Y)
            {
              top_trans.localPosition = down_trans.localPosition - Vector3.up * (main_info_panel.height*(1 + blank_length_bili));
              slide_info_ui_top.story_node = slide_info_ui_down.story_node.next;

              top_original_p = now_p;
              top_original_lp = top_trans.localPosition;
              Debug.Log(3);
            }
          }
          else if (top_trans.localPosition.y < down_Y)
            {
            // The top card, below down_Y, moves one gap above the main card and takes the main
            // node's prev.
            if ((main_trans.localPosition + Vector3.up * (main_info_panel.height*(1 + blank_length_bili))).y < top_Y)
            {
              top_trans.localPosition = main_trans.localPosition + Vector3.up * (main_info_panel.height*(1 + blank_length_bili));
              slide_info_ui_top.story_node = main_info_ui.story_node.prev;
              top_original_p = now_p;
              top_original_lp  = top_trans.localPosition;
              Debug.Log(4);
            }
          }
          //slide_down_ui
          if (down_trans.localPosition.y > top_Y)
          {
            // The bottom card, above top_Y, moves one gap below the main card and takes the main
            // node's next.
            if ((main_trans.localPosition - Vector3.up * (main_info_panel.height*(1 + blank_length_bili))).y > down_Y)
            {
              down_trans.localPosition = main_trans.localPosition - Vector3.up * (main_info_panel.height*(1 + blank_length_bili));
              slide_info_ui_down.story_node = main_info_ui.story_node.next;
              down_original_p = now_p;
              down_original_lp = down_trans.localPosition;
              Debug.Log(5);
            }
          }
          else if (down_trans.localPosition.y < down_Y)
            {
            // The bottom card, below down_Y, moves one gap above the top card and takes the top
            // card's prev node.
            if ((top_trans.localPosition + Vector3.up * (main_info_panel.height*(1 + blank_length_bili))).y < top_Y)
            {
              down_trans.localPosition = top_trans.localPosition + Vector3.up * (main_info_panel.height*(1 + blank_length_bili));
              slide_info_ui_down.story_node = slide_info_ui_top.story_node.prev;
              down_original_p = now_p;
              down_original_lp = down_trans.localPosition;
              Debug.Log(6);
            }
          }
          yield return null;
        }

        // Reached once the finger lifts or a second finger lands (touchCount no longer 1), which
        // lets the next single touch start a new drag.
        slide_done = true;
      }
    }
  }
  #endregion
}
