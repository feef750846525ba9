/*
 * The last item of a story, offering favourite, mark-as-read and rate actions. It is laid out
 * through the same AdjustLastPosition handshake as the dialog items.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MyLittleStoryEnderItemUI : MyLittleStoryItemUI {
	public UILabel is_favourite_label;
	private string story_name;
	private int FAKE_NUM = 350;

	protected override void InitObject_() {
		base.InitObject_ ();


	}

	public void ShowEnder(string story, string no_use = "") {
		story_name = story;
		AdjustFavouriteLabel ();
		StartCoroutine ("ShowEnder_");
	}

	/// <summary>
	/// Waits for the end of the frame, then stacks itself; toggling the object off and on makes
	/// Unity run its disable and enable handlers again.
	/// </summary>
	private IEnumerator ShowEnder_() {
		yield return new WaitForEndOfFrame ();
		MyLittleStoriesControlUI.instance.AdjustLastPosition ();
		this.transform.gameObject.SetActive (false);
		this.transform.gameObject.SetActive (true);
	}

	public void OnRateClicked() {
		MyDebugSettings.instance.NormalRate ();
	}

	/// <summary>
	/// Left empty so the base reset doesn't run, since the ender never calls ShowDialog and so
	/// never records the originals that reset would restore.
	/// </summary>
	protected override void beforeDestroyMe () {
		
	}

	private void AdjustFavouriteLabel() {
		if (MyShortItemUI.getStoryIsFavourite(story_name)) {
			is_favourite_label.text = "Remove from Favorites";
		} else {
			is_favourite_label.text = "Add to Favorites";
		}
	}

	public void OnMarkClicked() {
		MyPlaySoundEffects.PlaySoundEffects (MySoundEffectType._MyButtonSound1);
		// Setting progress to full marks the story as read before closing.
		MyShortItemUI.setStoryJindu (story_name, 1f);
		MyLittleStoriesControlUI.instance.Close ();
	}

	public void OnFavouritClicked() {
		MyPlaySoundEffects.PlaySoundEffects (MySoundEffectType._MyButtonSound1);
		bool old_isfavourite = MyShortItemUI.getStoryIsFavourite(story_name);
		MyShortItemUI.setStoryFavourite (story_name, !old_isfavourite);
		AdjustFavouriteLabel ();
	}
}
