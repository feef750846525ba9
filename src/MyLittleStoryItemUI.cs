/*
 * Dialog item for one story line. ShowDialog waits a frame, measures the rendered speaker font,
 * sizes the dialog label to its text and grows the widget and collider to fit. It then asks the
 * controller to stack the item. beforeDestroyMe restores the label positions and height recorded
 * before that growth.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MyLittleStoryItemUI : MyObjectBase {
	public UILabel dialog_info;
	public UILabel speaker_info;
	public BoxCollider b_collider;
	public UIWidget widget;
	private int original_widget_height;
	private Vector3 original_dialog_info_lp;
	private Vector3 original_speaker_info_lp;
	private int info_font_min_height = -1;
	private string content_ = string.Empty;
	private Color _white = new Color(1,1,1);

	protected override void InitObject_ ()
	{
		live_time = -1;
	}


	public void ShowDialog(string c) {
		content_ = c;
		StartCoroutine ("ShowDialog_");
	}
	
	private IEnumerator ShowDialog_() {
		yield return new WaitForEndOfFrame ();

		int actual_font_size = speaker_info.fontSize;
		float dialog_x_bili = 0.97f;
		float dialog_x_shiji_bili = 0.90f;
		float info_speaker_blank = 1.4f;

		// A one-character text yields finalFontSize, the size actually rendered, after a frame;
		// the dialog uses that size plus 7.
		speaker_info.text = "1";
		yield return new WaitForEndOfFrame ();
		actual_font_size = speaker_info.finalFontSize;
		speaker_info.text = string.Empty;
		dialog_info.fontSize = actual_font_size + 7;

		dialog_info.width = (int)(speaker_info.width * dialog_x_bili);

		Vector3 pos = speaker_info.transform.localPosition;
		pos.x = speaker_info.transform.localPosition.x;
		dialog_info.text = content_;
		dialog_info.alignment = NGUIText.Alignment.Left;
		// Offsets the dialog by half the height difference; e.g. a speaker at y 0 with height 40
		// and a dialog of height 200 gives y -80.
		pos.y = (speaker_info.transform.localPosition.y - (speaker_info.height * -1 + dialog_info.height) / 2);
		dialog_info.transform.localPosition = pos;
		original_widget_height = widget.height;
		original_dialog_info_lp = dialog_info.transform.localPosition;
		original_speaker_info_lp = speaker_info.transform.localPosition;
		// The labels are moved to the parent while this transform shifts and resizes, so the shift
		// doesn't carry them, and are then moved back.
		dialog_info.transform.parent = this.transform.parent;
		speaker_info.transform.parent = this.transform.parent;
		Vector3 lp = this.transform.localPosition;
		lp.y += -((dialog_info.height - widget.height) / 2);
		this.transform.localPosition = lp;
		// The height fits the speaker line plus the dialog text; e.g. 40 and 200 give 296.
		widget.height = (int)(speaker_info.height * 2.4f + dialog_info.height);
		Vector3 size = b_collider.size; 
		size.y = speaker_info.height * 2.4f + dialog_info.height;
		size.x = dialog_info.width;
		b_collider.size = size;

		dialog_info.transform.parent = this.transform;
		speaker_info.transform.parent = this.transform;
		Vector3 item_bck_pos = b_collider.center;

		// Layout is finished at this point, so the controller can place this item and let the
		// loader continue.
		MyLittleStoriesControlUI.instance.AdjustLastPosition ();
		speaker_info.alpha = 1;
		dialog_info.alpha = 1;
		dialog_info.color = _white;
	}

	protected override void beforeDestroyMe ()
	{
		speaker_info.alpha = 0;
		dialog_info.alpha = 0;
		dialog_info.transform.localPosition = original_dialog_info_lp;
		speaker_info.transform.localPosition = original_speaker_info_lp;
		widget.height = original_widget_height;
	}
}
