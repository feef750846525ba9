/*
 * Edits a single draft story. The title and content inputs write through to
 * MyWriteLittleStory_Cunchu on every change, and opening reloads the saved draft or shows
 * placeholders. Content edits shift the clipped content panel when the text outgrows it. Open
 * shows, hides and shows again across frames, Close resets the panel scroll, and the delete
 * confirmation clears the draft before reopening.
 */
using UnityEngine;
using System.Collections;

public class MyWriteStoryUI : MonoBehaviour
{
  public static MyWriteStoryUI instance = null;

  public Transform Container;
  public UIInput   title_input;
  public UIInput   content_input;
  public UIPanel   content_panel;
  public UILabel   content_label;

  public Transform delete_queren_ui;


  void Awake()
  {
    instance = this;
    // Handlers are registered once here, and Start then hides the screen.
    title_input.selectAllTextOnFocus = false;
    content_input.selectAllTextOnFocus = false;

    title_input.onChange.Add(new EventDelegate(OnTitleChange));
    content_input.onChange.Add(new EventDelegate(OnContentChange));
  }

  void Start()
  {
    Close();
  }

  void OnTitleChange()
  {
    MyWriteLittleStory_Cunchu.SetStoryTitle(title_input.value);
  }

  void OnContentChange()
  {
    MyWriteLittleStory_Cunchu.SetStoryContent(content_input.value, false);

    // If the label is taller than the panel, the panel moves up by the overflow plus 20, and the
    // opposite clipOffset keeps the clip area in place while the content shifts. A 900 label in a
    // 600 panel gives y = 320 and clipOffset.y = -320. Otherwise both use the fixed 20.
    int i1 = content_label.height;
    int i2 = (int)content_panel.height;
    if (i1 > i2)
    {
      Vector3 pos = content_panel.transform.localPosition;
      pos.y = (i1 - i2 + 20);
      content_panel.transform.localPosition = pos;

      Vector2 clipOffset = Vector2.zero;
      clipOffset.y = -pos.y;
      content_panel.clipOffset = clipOffset;
    }
    else 
    {
      Vector3 pos = content_panel.transform.localPosition;
      pos.y = 20;
      content_panel.transform.localPosition = pos;

      Vector2 clipOffset = Vector2.zero;
      clipOffset.y = -pos.y;
      content_panel.clipOffset = clipOffset;
    }
  }

  public void Open()
  {
    StartCoroutine("Open_");
  }

  /// <summary>
  /// An invalid draft blanks both inputs and writes placeholder text into the labels. The label
  /// width then matches the panel, anchored at its top-left edge and 20 units below the top.
  /// </summary>
  void _Open()
  {
    WriteLittleStoriesObjCunchu wlsoc = MyWriteLittleStory_Cunchu.GetCurrentWritingStory();
    if (wlsoc.valid)
    {
      title_input.value   = wlsoc.title;
      content_input.value = wlsoc.content;
    }
    else
    {
      title_input.value   = string.Empty;
      content_input.value  = string.Empty;
      title_input.label.text = "Story Name";
      content_label.text  = "Story Content";
    }

    this.Container.gameObject.SetActive(true);
    content_label.width = (int)content_panel.width;
    Vector3 v3 = Vector3.zero;
    v3.y = content_panel.height/2.0f - 20;
    v3.x = -content_panel.width/2.0f;
    content_label.transform.localPosition = v3;
  }

  /// <summary>
  /// Runs _Open, closes one frame later and runs _Open again on the freshly re-enabled container a
  /// frame after that.
  /// </summary>
  System.Collections.IEnumerator Open_()
  {
    _Open();
    yield return null;

    Close();    
    yield return null;

    _Open();    
  }

  void Close()
  {
    // Close also clears the scroll offset, so each open starts at the top.
    content_panel.clipOffset = Vector2.zero;
    content_panel.transform.localPosition = Vector3.zero;
    this.Container.gameObject.SetActive(false);
  }

  public void OnBackClicked()
  {
    MyPlaySoundEffects.PlaySoundEffects(MySoundEffectType._MyButtonSound1);
    MyLoadingUI.instance.LoadUI(OnBackClicked_);
  }

  void OnBackClicked_()
  {
    Close();
    MyStoryCategoryUI.instance.Open();
  }
  
  public void OnSendStoryClicked()
  {
    MyPlaySoundEffects.PlaySoundEffects(MySoundEffectType._MyButtonSound1);
    MyWriteLittleStory_Cunchu.SendStory();
  }

  public void OnDeleteStoriesClicked()
  {
    MyPlaySoundEffects.PlaySoundEffects(MySoundEffectType._MyButtonSound1);
    delete_queren_ui.gameObject.SetActive(true);
  }

  public void OnQuerenDeleteStories()
  {
    MyPlaySoundEffects.PlaySoundEffects(MySoundEffectType._MyButtonSound1);
    
    // Clears both stored fields; the Open below then reloads the draft, and whether placeholders
    // appear depends on its valid flag.
    MyWriteLittleStory_Cunchu.SetStoryTitle(string.Empty);
    MyWriteLittleStory_Cunchu.SetStoryContent(string.Empty, false);
    
    delete_queren_ui.gameObject.SetActive(false);

    Open();
  }

  public void OnCloseDeleteStories()
  {
    MyPlaySoundEffects.PlaySoundEffects(MySoundEffectType._MyButtonSound1);
    delete_queren_ui.gameObject.SetActive(false);
  }
}
