/*
 * Handles one clickable letter tile in a guess-the-picture puzzle. A click hides the tile and
 * sends its letter to the first empty answer slot held by MyGuessThePics_RealNamesUI.instance. A
 * correct full answer plays a sound, may show an interstitial and moves to the next picture. A
 * full but wrong answer plays an error sound and returns every placed letter. CanPickAgain brings
 * the tile back when its letter is returned.
 */
using UnityEngine;

public class MyGuessThePics_PickableItemUI : MyObjectBase
{
	//others
	public Transform container;
	public UILabel l;
	string real_name;
    bool can_click = true;

	public MyGuessThePics_PickableItemUI()
	{

	}

	public bool CanClick_
	{
		get { return can_click; }
	}

	public string Zimu
	{
		get { return l.text; }
	}


	protected override void InitObject_()
	{
        can_click = true;
        live_time = -1;
	}

    public void InitItem(string s, string real_name_)
    {
        l.text = s;
        real_name = real_name_;
    }

    public void OnClicked()
    {
        if(can_click)
        {
            // Cleared before anything else so that repeated clicks are ignored until CanPickAgain
            // sets the flag back to true.
            can_click = false;

            bool b = MyGuessThePics_RealNamesUI.instance.FillFirstUnfilled(l.text, real_name);
            // hide the picked item
            gameObject.SetActive(false);

            // play pick sound
            MyPlaySoundEffects.PlaySoundEffects(MySoundEffectType.Guess_The_Pic_Click_sound);

            if(b)
            {
                // show ad
                if (MyGuessThePicsLoader.instance.maxUnlockPicsPos() % 5 == 0)
                {
                    MyAd.instance.ShowAdmobInterstitial();
                }
                // guess right sound
                MyPlaySoundEffects.PlaySoundEffects(MySoundEffectType.Guess_right_sound);

                MyGuessThePicsUI.instance.ShowNext();
            }
            else
            {
                // all items filled but the name does not match
                if (MyGuessThePics_RealNamesUI.instance.hasANotFilled())
                {
                    // guess error sound
                    MyPlaySoundEffects.PlaySoundEffects(MySoundEffectType.Guess_error_sound);

                    // unfill all
                    MyGuessThePics_RealNamesUI.instance.Reset();
                }
            }
        }
    }

    public void CanPickAgain()
    {
        gameObject.SetActive(true);
        can_click = true;
    }
}
