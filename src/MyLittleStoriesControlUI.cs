/*
 * Drives the story reading screen. ShowStory opens the container, and a coroutine turns each
 * non-empty line of the story into a pooled dialog item, stacked top-down in the scroll panel. It
 * then appends an ending item and restores the saved reading progress. Loading relies on a
 * handshake on last_done: AddDialog clears it, AdjustLastPosition sets it once an item is laid
 * out, and the loader waits for it before the next line. After loading, a coroutine saves progress
 * whenever the panel scrolls, and Close tears everything down behind the loading screen.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MyLittleStoriesControlUI : MonoBehaviour {

	public static MyLittleStoriesControlUI instance = null;

	// Use this for initialization
	void Awake () {
		instance = this;
	}

	public Transform Container;
	public UIPanel panel;
	public Transform dialog_parent;
	public UIWidget padding_widget;
	public BoxCollider padding_box;
	public UILabel story_name_label;
	public UISprite jindu_sprite;

	/// <summary>
	/// Panel height still uncovered below the stacked items; it sizes the padding widget.
	/// </summary>
	private float padding_height_;

	private List<MyLittleStoryItemUI> all_dialog_uis = new List<MyLittleStoryItemUI>();

	/// <summary>
	/// False while an item waits to be laid out; true once AdjustLastPosition finishes.
	/// </summary>
	private bool last_done = true;
	public bool LAST_DONE {
		get {return last_done; }
	}
	private string story_name = string.Empty;
	private MyShortItemUI short_item;
	private bool older_load_done = false;
	/// <summary>
	/// Counts closes; every second close shows an interstitial.
	/// </summary>
	private int cnt_ad = 0;

	private int blank = 20;
	public void Close() {
		last_done = false;
		MyPlaySoundEffects.PlaySoundEffects (MySoundEffectType._MyButtonSound1);
		MyLoadingUI.instance.LoadUI (Close_);
		++cnt_ad;
		Debug.Log ("Close");
		if (cnt_ad % 2 == 0) {
			MyAd.instance.ShowAdmobInterstitial();
		}
	}

	private void Close_() {
		// Stops progress tracking before the items it reads are destroyed.
		StopCoroutine ("showJindu_");
		for (int i = 0; i < all_dialog_uis.Count; ++i) {
			all_dialog_uis[i].DestroyMe();
		}
		all_dialog_uis.Clear ();
		// Resets the scroll, so the next story starts at the top.
		panel.clipOffset = Vector2.zero;
		panel.transform.localPosition = Vector3.zero;
		Container.gameObject.SetActive (false);
		if (short_item != null) {
			short_item.updateJindu ();
		}
		MyShortStorySelectUI.instance.OpenWithoutLoad ();
	}

	public void ShowStory(string story_name_, MyShortItemUI s_item) {
		story_name_label.text = story_name_;
		Container.gameObject.SetActive (true);
		// Stops any earlier load that is still running before starting the new one.
		StopCoroutine ("OpenStory_");
		story_name = story_name_;
		short_item = s_item;
		older_load_done = false;
		StartCoroutine ("OpenStory_");
	}

	private IEnumerator OpenStory_() {
		yield return null;

		string cont = MyShortScaryStoryAssetsObj.Instance.GetShortStory (story_name);

		// Each non-empty line becomes one item. The loop waits for that item's layout because each
		// item is placed under the previous one.
		string[] contents = cont.Split ('\n');

		for (int i = 0 ; i < contents.Length; ++i) {
			if (contents[i] == string.Empty) {
				continue;
			}
			AddDialog(contents[i]);
			while (!last_done) {
				yield return null;
			}
		}
		older_load_done = true;

		Transform TRANS = MyAllResources.instance.GetTransform (MyParseType.GetType (MyUIType._MyLittleStoryEnderItemUI));

		Transform trans = MyObjectPool.instance.GetTrans (TRANS);
		trans.parent = dialog_parent;
		trans.localScale = Vector3.one;
		UIWidget widget = trans.GetComponent<UIWidget> ();
		widget.width = (int)panel.width;
		widget.height = (int)(panel.height / 4.44f);
		trans.localPosition = Vector3.zero * 1000;
		MyLittleStoryEnderItemUI item = trans.GetComponent<MyLittleStoryEnderItemUI> ();
		// The ender joins the list before it calls AdjustLastPosition, so it is stacked as the
		// last item.
		all_dialog_uis.Add (item);

		item.ShowEnder (story_name);

		while (!last_done) {
			yield return null;		}
		StartCoroutine("showJindu_");


	}

	private float padding_init_height_ = 0;
	/// <summary>
	/// Places the newest item: the first goes just below the panel top, less blank, and each later
	/// one directly below the previous item's bottom edge. Remaining space is tracked, and while it
	/// is positive the padding widget and its collider fill it under the last item. E.g. a
	/// 1000-high panel with items of 300, 400 and 400 leaves padding of 700, then 300, then none.
	/// </summary>
	public void AdjustLastPosition() {
		int nouse = 12;
		if (all_dialog_uis.Count == 1) {
			MyLittleStoryItemUI last = all_dialog_uis[all_dialog_uis.Count - 1];
			Vector3 last_lp = Vector3.zero;
			last_lp.y = panel.height / 2;
			last_lp.y -= last.b_collider.size.y / 2;
			last_lp.y -= last.b_collider.center.y;
			++nouse;

			last_lp.y -= dialog_parent.localPosition.y;
			last_lp.y += dialog_parent.localPosition.y;

			last_lp.y -= blank;
			++nouse;
			last.transform.localPosition = last_lp;

			padding_height_ = panel.height - last.b_collider.size.y;
		} else if (all_dialog_uis.Count > 1) {
			MyLittleStoryItemUI last = all_dialog_uis[all_dialog_uis.Count - 1];
			MyLittleStoryItemUI last2 = all_dialog_uis[all_dialog_uis.Count - 2];
			Vector3 last2_lp = last2.transform.localPosition;

			last2_lp.y += last2.b_collider.center.y;
			++nouse;
			last2_lp.y -= last2.b_collider.size.y / 2;
			last2_lp.y -= last.b_collider.size.y / 2;
			last2_lp.y -= last.b_collider.center.y;
			++nouse;
			last.transform.localPosition = last2_lp;
			padding_height_ -= last.b_collider.size.y;
		}

		if (all_dialog_uis.Count >= 1) {
			MyLittleStoryItemUI last = all_dialog_uis[all_dialog_uis.Count - 1];
			Vector3 padding_lp = last.transform.localPosition + dialog_parent.localPosition;
			// Bottom edge of the last item, in the panel's frame.
			int last_down_dis = (int)(padding_lp.y + last.b_collider.center.y - last.b_collider.size.y / 2);

			float padding_height = (int)(last_down_dis + panel.height / 2);
			padding_height = padding_height_;
			if (padding_height > 0) {
				padding_widget.height = (int)(padding_height);
				padding_widget.width = (int)panel.width;
				++nouse;
				// Centres the padding half its height below that bottom edge, then removes the
				// dialog_parent offset.
				padding_lp.y = last_down_dis;
				padding_lp.y -= padding_height / 2;

				padding_lp.y -= dialog_parent.localPosition.y;

				padding_widget.transform.localPosition = padding_lp;
				++nouse;
				padding_box.center = Vector3.zero;
				Vector3 tsize = Vector3.zero;
				tsize.x = panel.width;
				++nouse;
				tsize.y = padding_widget.height;
				padding_box.size = tsize;
				padding_widget.gameObject.SetActive (true);
			}
		}
		last_done = true;
	}

	private IEnumerator showJindu_() {
		yield return null;
		int old_height = blank;
		Transform p_trans = panel.transform;
		float jindu_ = MyShortItemUI.getStoryJindu (story_name);
		// Scrollable range: the distance from the first item's top to the last item's bottom, less
		// the panel height, plus blank.
		float max_height_ = all_dialog_uis[0].widget.height / 2 + all_dialog_uis[all_dialog_uis.Count - 1].widget.height / 2 + all_dialog_uis[0].transform.localPosition.y
			- all_dialog_uis[all_dialog_uis.Count - 1].transform.localPosition.y - panel.height + blank;


		Vector3 p_lp = p_trans.localPosition;
		// Progress 0 maps to offset blank and 1 maps to blank + max_height_; e.g. progress 0.5
		// with max 2020 gives 1030.
		p_lp.y = blank + jindu_ * max_height_;
		p_trans.localPosition = p_lp;
		Vector2 off_set = Vector2.zero;
		off_set.y = -p_lp.y;
		// The clip offset is set to the negated position, so the clip region follows the restored
		// scroll.
		panel.clipOffset = off_set;
		yield return new WaitForEndOfFrame ();
		old_height = (int)(p_trans.localPosition.y - blank);

		jindu_sprite.height = (int)(jindu_ * panel.height);
		// Sets the loading UI's finished flag once the saved position is applied.
		MyLoadingUI.instance.cb_finished = true;
		// Runs until Close_ stops it. Progress is recomputed and saved only when the scroll
		// position changes. E.g. a range of 2000 with the panel 500 past blank gives 0.25, a bar
		// one quarter of the panel height.
		while (true) {
			yield return null;

			int real_height = (int)(p_trans.localPosition.y - blank);
			if (real_height != old_height) {

				float max_height = all_dialog_uis[0].widget.height / 2 + all_dialog_uis[all_dialog_uis.Count - 1].widget.height / 2 + all_dialog_uis[0].transform.localPosition.y
					- all_dialog_uis[all_dialog_uis.Count - 1].transform.localPosition.y - panel.height + blank;
				old_height = real_height;

				float jindu = (real_height ) / (max_height );
				if (jindu > 1) {
					jindu = 1;
				}
				jindu_sprite.height = (int)(jindu * panel.height);
				MyShortItemUI.setStoryJindu(story_name, jindu);
			}
		}
	}

	/// <summary>
	/// Hides the padding so it doesn't occupy the new item's place until AdjustLastPosition resizes
	/// it. The item gets the panel width and a height based on the panel height before its own
	/// coroutine lays it out.
	/// </summary>
	public void AddDialog(string content_) {
		last_done = false;

		if (padding_widget.gameObject.gameObject.activeSelf) {
			padding_widget.gameObject.SetActive(false);
		}
		

		Transform TRANS = MyAllResources.instance.GetTransform (MyParseType.GetType (MyUIType._MyLittleStoryItemUI));

		Transform trans = MyObjectPool.instance.GetTrans (TRANS);
		trans.parent = dialog_parent;
		trans.localScale = Vector3.one;
		UIWidget widget = trans.GetComponent<UIWidget> ();
		widget.width = (int)panel.width;
		widget.height = (int)(panel.height / 5.92f);
		trans.localPosition = Vector3.zero * 1000;
		MyLittleStoryItemUI item = trans.GetComponent<MyLittleStoryItemUI> ();

		// ShowDialog is called before the item joins the list; this works because the item's
		// coroutine waits for the end of the frame before calling AdjustLastPosition.
		item.ShowDialog (content_);
		all_dialog_uis.Add (item);
	}
}
