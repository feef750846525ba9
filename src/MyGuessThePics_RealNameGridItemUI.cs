using UnityEngine;

/// <summary>
/// One answer slot; it is dim at 0.6 alpha when empty and full at 1.0 when filled.
/// </summary>
public class MyGuessThePics_RealNameGridItemUI : MyObjectBase
{
	// self vars
	bool filled = false;

	// other component
	public UISprite bck_sprite;
	public UILabel name_label;

	int pos = -1; // the position at table

	public MyGuessThePics_RealNameGridItemUI()
	{

	}

	protected override void InitObject_()
	{
		live_time = -1;
		filled = false;
		pos = -1;
	}

	public bool Filled
	{
		get { return filled; }
	}

	public string FilledChar()
	{
		return name_label.text;
	}

	public void InitItem(int pos_)
	{
		filled = false;
		pos = pos_;

		name_label.text = string.Empty;
		bck_sprite.alpha = 0.6f;
	}

	public void FillLetter(string c)
	{
		filled = true;
		name_label.text = c;
		bck_sprite.alpha = 1.0f;
	}

	/// <summary>
	/// Only filled item can be clicked
	/// execute recovery process when clicked
	/// </summary>
	public void OnClicked()
	{
		// filled -> unfilled
		if(filled)
		{
			// The state is cleared before the letter goes back, and the label is emptied only
			// after RecoverAPickable has read it.
			filled = false;
			bck_sprite.alpha = 0.6f;

			// token back to MyGuessThePic_PickableUI
			MyGuessThePic_PickableUI.instance.RecoverAPickable(name_label.text);

			name_label.text = string.Empty;

			MyPlaySoundEffects.PlaySoundEffects(MySoundEffectType.Guess_The_Pic_Click_sound);
		}
	}
}
