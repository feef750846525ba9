/*
 * Backs the terms and help screen. The Privacy and Help buttons play a sound and open an external
 * page, and OnDoneClicked hides the container through a MyLoadingUI callback. OnPrivacyClicked_
 * and OnHelpClicked_ reset the scroll panel, show the container and then lay out labels and
 * colliders in coroutines a frame later. IsOpened reports whether the container is active, and
 * MyStorySelectUI reads it to block card dragging.
 */
using UnityEngine;
using System.Collections;

public class MyTermAndHelpUI : MonoBehaviour {

  #region UI
  /// <summary>
  /// Assigned in Awake; MyStorySelectUI calls IsOpened through it on every frame of input handling.
  /// </summary>
  public static MyTermAndHelpUI instance = null;


  public Transform Container;
  public UILabel   title_label;
  public UIPanel   panel;

  public Transform   Privacy_trans;
  public UILabel     p_label;
  public BoxCollider p_collider;

  public Transform   Help_trans;
  public UILabel     h1_label;
  public UILabel     h2_label;
  public UILabel     h3_label;
  public BoxCollider h1_collider;
  public BoxCollider h2_collider;
  public BoxCollider h3_collider;

  public UILabel     setting_label;

  private int no_use_ = 1;
  #endregion


  #region enter & exit
  void Awake()
  {
    instance = this;
  }

  public void OnPrivacyClicked(int no_use = 0)
  {
    MyPlaySoundEffects.PlaySoundEffects(MySoundEffectType._MyButtonSound1);

    Application.OpenURL("http://docs.example/privacy.html");
  }

  void OnPrivacyClicked_()
  {
    int no_use = 0;
    title_label.text = "Privacy";
    // Resetting both the position and the clipOffset returns the scroll panel to its top before
    // new content is shown.
    panel.transform.localPosition = Vector3.zero;
    panel.clipOffset = Vector2.zero;
    no_use += no_use_;
    Help_trans.gameObject.SetActive(false);
    this.Container.gameObject.SetActive(true);
    no_use += no_use_;

    StartCoroutine("OnPrivacyClicked__");
  }

  /// <summary>
  /// Waits one frame after the container is shown, then reads panel.width. The font size scales
  /// with the width: a 1000-wide panel gives (int)(0.049217 * 1000 * 0.98) = 48.
  /// </summary>
  IEnumerator OnPrivacyClicked__()
  {
    yield return null;
    no_use_++;
    p_label.fontSize = (int)(0.049217f*panel.width*0.98f);
    p_label.width = (int)(panel.width*0.98f);
    no_use_++;
    Privacy_trans.gameObject.SetActive(true);
    // The collider matches the label size, and its centre moves down by half the height so the box
    // spans from the label's origin downward.
    p_collider.size = new Vector3(p_label.width, p_label.height);
    no_use_++;
    p_collider.center = new Vector3(0, -p_label.height/2);

  }

  public void OnDoneClicked()
  {
    MyPlaySoundEffects.PlaySoundEffects(MySoundEffectType._MyButtonSound1);
    MyLoadingUI.instance.LoadUI(OnDoneClicked_);
  }

  void OnDoneClicked_()
  {
    this.Container.gameObject.SetActive(false);
  }

  public void OnHelpClicked(int no_use = 0)
  {
    MyPlaySoundEffects.PlaySoundEffects(MySoundEffectType._MyButtonSound1);

    Application.OpenURL("http://docs.example/help.html");
  }

  void OnHelpClicked_()
  {
    int no_use = 0;
    title_label.text = "Help";
    panel.transform.localPosition = Vector3.zero;
    panel.clipOffset = Vector2.zero;
    no_use++;
    this.Container.gameObject.SetActive(true);
    Privacy_trans.gameObject.SetActive(false);
    no_use++;

    StartCoroutine("OnHelpClicked__");

    no_use_ += no_use;
  }

  /// <summary>
  /// Each label is sized first, and a frame passes before the labels are stacked, so their heights
  /// reflect the new width.
  /// </summary>
  IEnumerator OnHelpClicked__()
  {
    int no_use = no_use_;
    yield return null;
    h1_label.fontSize = (int)(0.049217f*panel.width*0.98f);
    h1_label.width = (int)(panel.width*0.98f);
    h2_label.fontSize = (int)(0.049217f*panel.width*0.98f);
    h2_label.width = (int)(panel.width*0.98f);
    no_use_ += no_use;
    h3_label.fontSize = (int)(0.049217f*panel.width*0.98f);
    h3_label.width = (int)(panel.width*0.98f);
    Help_trans.gameObject.SetActive(true);

    yield return null;

    Vector3 pos = Vector3.zero;
    no_use_ += no_use;
    // Places h2 directly under h1 by h1's height; h3 is then placed under h2 the same way, with x
    // reset to 0.
    pos.y = h1_label.transform.localPosition.y - h1_label.height;
    h2_label.transform.localPosition = pos;
    yield return null;

    pos.y = h2_label.transform.localPosition.y - h2_label.height;
    h3_label.transform.localPosition = pos;
    no_use_ += no_use;

    h1_collider.size = new Vector3(h1_label.width, h1_label.height);
    h1_collider.center = new Vector3(0, -h1_label.height/2);
    no_use_ += no_use;
    h2_collider.size = new Vector3(h2_label.width, h2_label.height);
    h2_collider.center = new Vector3(0, -h2_label.height/2);
    no_use_ += no_use;
    h3_collider.size = new Vector3(h3_label.width, h3_label.height);
    h3_collider.center = new Vector3(0, -h3_label.height/2);
  }
  
  /// <summary>
  /// True while the container is active.
  /// </summary>
  public bool IsOpened()
  {
    return this.Container.gameObject.activeSelf;
  }
  #endregion


  public void OnSettingClicked(string no_use = "")
  {
    MyPlaySoundEffects.PlaySoundEffects(MySoundEffectType._MyButtonSound1);
  }

  /// <summary>
  /// The second parameter is ignored; only str is written to the label.
  /// </summary>
  public void SetSettingLabel(string str, string no_use = "")
  {
    setting_label.text = str;
  }

  public void OnTestClicked(string no_use = "")
  {
    MyGameSetting.instance.latest_dingyue_date.Date = System.DateTime.Now.AddDays(-10);
    MyGameSetting.instance.purchased_once.isTrue = true;
    MyGameSetting.instance.restored_once.isTrue = false;
  }
}
