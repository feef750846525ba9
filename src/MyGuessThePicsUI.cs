/*
 * Drives the picture-guessing screen. Opening it shows the picture at the loader's highest
 * unlocked position and passes that picture's answer to the letter-slot panel and the
 * pickable-letter panel. Two named coroutines run alongside: one pulses a row of emoji sprites,
 * and the other plays a click-through story whose chapter depends on how far the player has
 * unlocked. All progress comes from MyGuessThePicsLoader, and the story polls its maxUnlockPicsPos
 * every frame; ShowNext moves to the next picture once the loader agrees to unlock it. Close,
 * restart and VIP work is passed as callbacks to MyLoadingUI.LoadUI, and paid hints go through a
 * rewarded-ad callback; a restart ends by calling Open again so both coroutines start over from
 * the reset position.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The public On...Clicked methods only play sounds, toggle panels or call other singletons; no
/// method in this class calls any of them.
/// </summary>
public class MyGuessThePicsUI: MonoBehaviour
{
    /// <summary>
    /// Set in Awake and never cleared in this class, so other scripts reach the screen through it;
    /// with more than one instance in a scene, the last to wake overwrites it.
    /// </summary>
    public static MyGuessThePicsUI instance = null;
    /// <summary>
    /// Root object of the screen; Open activates it and Close_ deactivates it.
    /// </summary>
    public Transform Container;
    public UITexture pic_texture;
    /// <summary>
    /// Shows the "HINTS: ..." text; ShowCurrent blanks it for every new picture.
    /// </summary>
    public UILabel hint_label;
    /// <summary>
    /// Shows one dialogue line at a time from Save_info_run; its current text is also what gets
    /// passed to NextGuessNotification.
    /// </summary>
    public UILabel save_info_label;
    /// <summary>
    /// Confirmation panel for restarting progress; OnRestartClicked shows it and either answer
    /// hides it.
    /// </summary>
    public Transform restart_quren_trans;

    /// <summary>
    /// Panel holding the story dialogue; Save_info_run turns it on only while a chapter is being
    /// clicked through and off again between chapters.
    /// </summary>
    public Transform clicked_info_trans;
    /// <summary>
    /// Hint panel for the ad and VIP routes; OnHintInfoClicked opens it when ad_info.isTrue,
    /// OpenHintUI opens it unconditionally, and the close, ad and VIP paths hide it.
    /// </summary>
    public Transform show_hint_trans;


    /// <summary>
    /// Sprites whose alpha middle_flash animates; their count sets how long each sprite's fade slot
    /// is.
    /// </summary>
    public UISprite[] emojis;



    /// <summary>
    /// Open shows guess_ui and hides unlock_full_ui; nothing else in this class changes either
    /// panel.
    /// </summary>
    public Transform guess_ui;
    public Transform unlock_full_ui;

    /// <summary>
    /// Handshake between OnNextInfoClicked and Save_info_run: the coroutine sets this false after
    /// showing a line and waits until it is true again. Because the coroutine checks it only once
    /// per frame, several clicks in one frame still advance at most one line.
    /// </summary>
    public bool clicked = true;

    /// <summary>
    /// Item last loaded by ShowCurrent; only its texture and answer string are read here.
    /// </summary>
    private MyGuessThePicsItem showing_item = null; 

    void Awake ()
    {
        instance = this;
    }


    public void Open ()
    {
        MyMusic.instance.PlayScary();


        // Open is also the restart path, through OnRestartYesClicked_, so it resets which
        // sub-panel is visible and blanks the dialogue label instead of assuming a fresh screen.
        guess_ui.gameObject.SetActive (true);
        unlock_full_ui.gameObject.SetActive (false);
        save_info_label.text = string.Empty;
        

        // The coroutines are started by name because StopCoroutine with a string only stops
        // coroutines that were started with the string overload. Stopping them first keeps a
        // second Open from leaving two copies of the story and the emoji pulse running.
        StopCoroutine ("Save_info_run");
        StopCoroutine ("middle_flash");
        Container.gameObject.SetActive (true);
        // Open_ puts off ShowCurrent by a few frames; see there.
        StartCoroutine ("Open_");

        // Save_info_run yields one frame before its first position check.
        StartCoroutine ("Save_info_run");
        StartCoroutine ("middle_flash");

        // Reset here so a false left behind by a stopped story coroutine does not linger; the new
        // coroutine sets it false itself before each wait.
        clicked = true;
    }


    public void OnNextInfoClicked ()
    {
        // Only releases the current wait in Save_info_run; when no line is waiting, the coroutine
        // overwrites it with false before its next wait anyway.
        clicked = true;
    }


    IEnumerator Open_ ()
    {
        // Five empty frames pass after Open activated the container before the picture and letter
        // panels are built.
        for (int i = 0; i < 5; i++)
        {
            yield return null;
        }
        ShowCurrent ();
        // Set only after ShowCurrent, so cb_finished turns true once the first picture and its
        // letter panels are in place.
        MyLoadingUI.instance.cb_finished = true;
    }




    public void Close ()
    {
        // Stopping both named coroutines first means no further dialogue lines, sounds or emoji
        // fades run after Close is called.
        StopCoroutine ("Save_info_run");
        StopCoroutine ("middle_flash");
        MyPlaySoundEffects.PlaySoundEffects (MySoundEffectType._MyButtonSound1);
        // The actual teardown is in Close_, which is handed to MyLoadingUI.LoadUI as a callback;
        // this class never calls Close_ directly.
        MyLoadingUI.instance.LoadUI (Close_);
    }


    private void Close_ ()
    {
        // Both letter panels are cleared so the next Open starts from empty slots; then the
        // container is hidden and the story category screen is opened.
        MyGuessThePics_RealNamesUI.instance.Clear ();
        MyGuessThePic_PickableUI.instance.Clear ();
        Container.gameObject.SetActive (false);
        MyStoryCategoryUI.instance.Open ();
    }


    public void Rate ()
    {
        MyDebugSettings.instance.NormalRate ();
    }


    private void ShowCurrent ()
    {
        // Blanking the hint first keeps a hint for the previous picture from showing under the new
        // one.
        hint_label.text = string.Empty;

        // GetMaxPosItem supplies the picture at the highest unlocked position, so this screen
        // shows the furthest unlocked picture rather than one chosen here.
        showing_item = MyGuessThePicsLoader.instance.GetMaxPosItem ();
        pic_texture.mainTexture = showing_item.pic_texture;

        // The slot panel receives only the answer's length (for example 5 for a five-letter
        // answer), while the pickable panel receives the full string. ShowNext clears both panels
        // before this runs again.
        MyGuessThePics_RealNamesUI.instance.Init (showing_item.real_name.Length);
        MyGuessThePic_PickableUI.instance.Init (showing_item.real_name);
    }


    public void ShowNext ()
    {
        // UnlockNext both advances the loader and reports whether there was a next picture; on
        // false nothing on screen changes and only a log line is written.
        if (MyGuessThePicsLoader.instance.UnlockNext ())
        {
            // Both panels are cleared before ShowCurrent initialises them for the new answer.
            MyGuessThePics_RealNamesUI.instance.Clear ();
            MyGuessThePic_PickableUI.instance.Clear ();
            ShowCurrent ();
        }
        else
        {
            Debug.Log ("No Next Pic");
        }
    }


    public void OnHintInfoClicked ()
    {
        MyPlaySoundEffects.PlaySoundEffects (MySoundEffectType._MyButtonSound1);

        // When ad_info.isTrue is false, the hint is shown at once for free. When it is true, the
        // player goes through the hint panel, where OnAdShowHintClicked or OnVipClicked continue.
        if (!MyGameSetting.instance.ad_info.isTrue)
        {
            // The hint belongs to the highest unlocked position, the same one ShowCurrent
            // displays, and is upper-cased: "dark room" becomes "HINTS: DARK ROOM".
            hint_label.text = "HINTS: " + MyGuessThePicsLoader.instance.GetMaxPosHintString ().ToUpper ();
        }
        else
        {
            show_hint_trans.gameObject.SetActive (true);
        }
    }

    public void OpenHintUI ()
    {
        // Opens the hint panel without the click sound or the ad_info check that OnHintInfoClicked
        // applies.
        show_hint_trans.gameObject.SetActive (true);
    }


    public void OnCloseHintInfoClicked ()
    {
        MyPlaySoundEffects.PlaySoundEffects (MySoundEffectType._MyButtonSound1);
        show_hint_trans.gameObject.SetActive (false);
    }



    public void OnAdShowHintClicked ()
    {
        MyPlaySoundEffects.PlaySoundEffects (MySoundEffectType._MyButtonSound1);
        // The hint is not revealed here; it appears only when MyAd invokes OnAdShowHintClicked_.
        MyAd.instance.ShowRewardedAd (OnAdShowHintClicked_);
    }


    private void OnAdShowHintClicked_ ()
    {
        // Closes the panel and sets the same hint text the free path in OnHintInfoClicked sets.
        show_hint_trans.gameObject.SetActive (false);
        hint_label.text = "HINTS: " + MyGuessThePicsLoader.instance.GetMaxPosHintString ().ToUpper ();
    }


    public void OnVipClicked ()
    {
        MyPlaySoundEffects.PlaySoundEffects (MySoundEffectType._MyButtonSound1);
        // The work is deferred to OnVipClicked_, passed to MyLoadingUI.LoadUI as its callback.
        MyLoadingUI.instance.LoadUI (OnVipClicked_);
    }


    private void OnVipClicked_ ()
    {
        // Hides the hint panel before calling MYIAPUI.instance.OpenLess.
        show_hint_trans.gameObject.SetActive (false);
        MYIAPUI.instance.OpenLess ();
    }


    public void OnRestartClicked ()
    {
        MyPlaySoundEffects.PlaySoundEffects (MySoundEffectType._MyButtonSound1);
        // Only shows the confirmation; nothing is reset until OnRestartYesClicked_ runs.
        restart_quren_trans.gameObject.SetActive (true);
    }


    public void OnRestartNoClicked ()
    {
        MyPlaySoundEffects.PlaySoundEffects (MySoundEffectType._MyButtonSound1);
        restart_quren_trans.gameObject.SetActive (false);
    }


    public void OnRestartYesClicked ()
    {
        MyPlaySoundEffects.PlaySoundEffects (MySoundEffectType._MyButtonSound1);
        // The reset itself runs in OnRestartYesClicked_, passed to MyLoadingUI.LoadUI.
        MyLoadingUI.instance.LoadUI (OnRestartYesClicked_);
    }


    private void OnRestartYesClicked_ ()
    {
        restart_quren_trans.gameObject.SetActive (false);
        // The loader is reset before Open restarts the coroutines, so both the picture loaded by
        // Open_ and the chapter chosen by Save_info_run come from the reset position.
        MyGuessThePicsLoader.instance.ResetMaxUnlock ();
        // Open stops and restarts the story and emoji coroutines, so the dialogue begins again
        // from the chapter matching the reset position.
        Open ();
    }

    public void OnGamecenterClicked ()
    {
        MyPlaySoundEffects.PlaySoundEffects (MySoundEffectType._MyButtonSound1);
        YouXi_Zhongxin.instance.ShowTotalStarsLeaderBoard ();
    }



    public void OnFacebookClicked ()
    {
        MyPlaySoundEffects.PlaySoundEffects (MySoundEffectType._MyButtonSound1);
    }


	/// <summary>
	/// Endless two-phase pulse over emojis. Over 2 seconds the sprites fade in one after another,
	/// then over another 2 seconds they fade out in the same order, and this repeats until Open or
	/// Close stops the coroutine by name.
	/// </summary>
	IEnumerator middle_flash ()
    {
        // Length of each phase in seconds; each sprite gets an equal slice of it.
        float time = 2f;
        

        // Each sprite's slot is time divided by the sprite count: 0.5 s for four sprites. With an
        // empty array the division gives infinity, but the inner loops then do nothing and the
        // coroutine only yields every frame.
        float one_time = time / emojis.Length;
        float bck_speed = 1f / time;

        while (true)
        {
            {
                float t = 0f;
                while (t < time)
                {
                    // Yielding before the update means the first drawn frame uses t = 0, and
                    // deltaTime is added only afterwards.
                    yield return null;

                    // t_num is the sprite currently fading and t_seg is how far into its slot t
                    // has reached. With four sprites and t = 1.3, t_num = 2 and t_seg = 0.3, so
                    // sprites 0 and 1 are opaque, sprite 2 is at 0.6 and sprite 3 is hidden.
                    int t_num = (int)(t / one_time);
                    float t_seg = t - t_num * one_time;
                    for (int i = 0; i < emojis.Length; i++)
                    {
                        if (i < t_num)
                        {
                            emojis[i].alpha = 1f;
                        }
                        else if (i == t_num)
                        {
                            emojis[i].alpha = t_seg / one_time;
                        }
                        else
                        {
                            emojis[i].alpha = 0f;
                        }
                    }

                    t += Time.deltaTime;
                }
            }

            // The loop stops with t just under time, which can leave the last sprite partly faded,
            // so all sprites are forced fully opaque before the fade-out starts.
            for (int i = 0; i < emojis.Length; i++)
            {
                emojis[i].alpha = 1f;
            }

            {
                float t = 0f;
                while (t < time)
                {
                    yield return null;

                    // Same slicing in reverse: sprites before t_num are already gone, the current
                    // one drops from 1 to 0, and later ones stay opaque. At t = 1.3 with four
                    // sprites the alphas are 0, 0, 0.4 and 1.
                    int t_num = (int)(t / one_time);
                    float t_seg = t - t_num * one_time;
                    for (int i = 0; i < emojis.Length; i++)
                    {
                        if (i < t_num)
                        {
                            emojis[i].alpha = 0f;
                        }
                        else if(i == t_num)
                        {
                            emojis[i].alpha = 1f - (t_seg / one_time);
                        }
                        else
                        {
                            emojis[i].alpha = 1f;
                        }
                    }

                    t += Time.deltaTime;
                }
            }
            // Forced to zero for the same reason, so the next fade-in starts from fully hidden
            // sprites.
            for (int i = 0; i < emojis.Length; i++)
            {
                emojis[i].alpha = 0f;
            }
        }
        
    }


    /// <summary>
    /// Story dialogue paced by progress. Chapters are tried in order, each tied to a range of
    /// maxUnlockPicsPos; a chapter plays only if the position lies inside its range when the
    /// chapter is reached, and the coroutine then waits until the position leaves that range before
    /// trying the next one. Within a chapter, each line plays sound 3 and waits for a click through
    /// clicked, except the last line, which stays up for one second before the panel is hidden.
    /// </summary>
    IEnumerator Save_info_run ()
    {
        // One frame passes before the loader is first read.
        yield return null;
        Debug.Log(MyGuessThePicsLoader.instance.maxUnlockPicsPos());

        // Chapter 1 covers positions up to 1.
        if (MyGuessThePicsLoader.instance.maxUnlockPicsPos() <= 1)
        {
            clicked_info_trans.gameObject.SetActive (true);


            MyPlaySoundEffects.PlaySoundEffects (MySoundEffectType._MyButtonSound3);
            save_info_label.text = "Knock!";
            // Clearing the flag right after setting the text means only a click that comes after
            // this line appeared advances it.
            clicked = false;
            // Each wait spins one frame at a time; OnNextInfoClicked, or Open, setting clicked to
            // true ends it.
            while (!clicked) { yield return null; }

            MyPlaySoundEffects.PlaySoundEffects (MySoundEffectType._MyButtonSound3);
            save_info_label.text = "BANG! BANG!";
            clicked = false;
            while (!clicked) { yield return null; }

            MyPlaySoundEffects.PlaySoundEffects (MySoundEffectType._MyButtonSound3);
            save_info_label.text = "Finally you come!";
            clicked = false;
            while (!clicked) { yield return null; }

            MyPlaySoundEffects.PlaySoundEffects (MySoundEffectType._MyButtonSound3);
            save_info_label.text = "I was trapped in here!";
            clicked = false;
            while (!clicked) { yield return null; }

            MyPlaySoundEffects.PlaySoundEffects (MySoundEffectType._MyButtonSound3);
            save_info_label.text = "Solve the riddles to resume me!";
            // A chapter's last line is not click-gated; it stays up for one second, and then the
            // panel is hidden below.
            yield return new WaitForSeconds (1f);
        }

        // From here the pattern repeats: hide the panel, then spin one frame at a time while the
        // position stays in the chapter's range. If the position is already past it, for example
        // 10 on entry, this loop exits at once, the next few checks are false and their loops also
        // pass straight through, and play resumes at the chapter whose range holds 10 (9 to 12).
        clicked_info_trans.gameObject.SetActive (false);
        while (MyGuessThePicsLoader.instance.maxUnlockPicsPos() <= 1)
        {
            yield return null;
        }

        // Chapter 2 covers positions 2 to 3. The ranges from here on join up to 98 with no gaps,
        // so each whole-number position from 1 to 98 belongs to exactly one chapter.
        if (MyGuessThePicsLoader.instance.maxUnlockPicsPos() > 1 && MyGuessThePicsLoader.instance.maxUnlockPicsPos() <= 3)
        {
            clicked_info_trans.gameObject.SetActive (true);
            MyPlaySoundEffects.PlaySoundEffects (MySoundEffectType._MyButtonSound3);
            save_info_label.text = "I was captured by IT!";
            clicked = false;
            while (!clicked) { yield return null; }

            MyPlaySoundEffects.PlaySoundEffects (MySoundEffectType._MyButtonSound3);
            save_info_label.text = "IT trapped me in here for weeks!";
            clicked = false;
            while (!clicked) { yield return null; }

            MyPlaySoundEffects.PlaySoundEffects (MySoundEffectType._MyButtonSound3);
            save_info_label.text = "You are my last chance to get out of here!";
            clicked = false;
            while (!clicked) { yield return null; }

            MyPlaySoundEffects.PlaySoundEffects (MySoundEffectType._MyButtonSound3);
            save_info_label.text = "I'm counting on you!";
            clicked = false;
            while (!clicked) { yield return null; }

            MyPlaySoundEffects.PlaySoundEffects (MySoundEffectType._MyButtonSound3);
            save_info_label.text = "It's so dark here!";
            clicked = false;
            while (!clicked) { yield return null; }

            MyPlaySoundEffects.PlaySoundEffects (MySoundEffectType._MyButtonSound3);
            save_info_label.text = "Can you solve more riddles to light up this place?";
            yield return new WaitForSeconds (1f);
        }


        // AskNotiPer is reached once per run of the coroutine, after chapter 2's range has been
        // checked, and comes before the first NextGuessNotification call.
        MyPushNotification.instance.AskNotiPer ();
        // NextGuessNotification receives the label's current text: the chapter's last line if that
        // chapter just played, otherwise whatever the label already held. Every later chapter is
        // followed by the same call; chapter 1 and the final chapter are not.
        MyPushNotification.instance.NextGuessNotification (save_info_label.text);


        clicked_info_trans.gameObject.SetActive (false);
        // Waits while the position stays between 2 and 3.
        while (MyGuessThePicsLoader.instance.maxUnlockPicsPos()>1 && MyGuessThePicsLoader.instance.maxUnlockPicsPos() <= 3)
        {
            yield return null;
        }

        // Chapter 3 covers positions 4 to 8.
        if (MyGuessThePicsLoader.instance.maxUnlockPicsPos() > 3 && MyGuessThePicsLoader.instance.maxUnlockPicsPos() <= 8)
        {
            clicked_info_trans.gameObject.SetActive (true);
            MyPlaySoundEffects.PlaySoundEffects (MySoundEffectType._MyButtonSound3);
            save_info_label.text = "Wow, you are good at this!";
            clicked = false;
            while (!clicked) { yield return null; }

            MyPlaySoundEffects.PlaySoundEffects (MySoundEffectType._MyButtonSound3);
            save_info_label.text = "I really miss my family.";
            clicked = false;
            while (!clicked) { yield return null; }

            MyPlaySoundEffects.PlaySoundEffects (MySoundEffectType._MyButtonSound3);
            save_info_label.text = "I've no idea where is this place!";
            clicked = false;
            while (!clicked) { yield return null; }

            MyPlaySoundEffects.PlaySoundEffects (MySoundEffectType._MyButtonSound3);
            save_info_label.text = "PLEASE HELP ME FIND OUT WHERE I AM!!!";
            yield return new WaitForSeconds (1f);
        }
        MyPushNotification.instance.NextGuessNotification (save_info_label.text);



        clicked_info_trans.gameObject.SetActive (false);
        while (MyGuessThePicsLoader.instance.maxUnlockPicsPos() > 3 && MyGuessThePicsLoader.instance.maxUnlockPicsPos() <= 8)
        {
            yield return null;
        }

        // Chapter 4 covers positions 9 to 12.
        if (MyGuessThePicsLoader.instance.maxUnlockPicsPos() > 8 && MyGuessThePicsLoader.instance.maxUnlockPicsPos() <= 12)
        {
            clicked_info_trans.gameObject.SetActive (true);
            MyPlaySoundEffects.PlaySoundEffects (MySoundEffectType._MyButtonSound3);
            save_info_label.text = "So they trapped me in a basement.";
            clicked = false;
            while (!clicked) { yield return null; }

            MyPlaySoundEffects.PlaySoundEffects (MySoundEffectType._MyButtonSound3);
            save_info_label.text = "I need to get out of here!";
            clicked = false;
            while (!clicked) { yield return null; }

            MyPlaySoundEffects.PlaySoundEffects (MySoundEffectType._MyButtonSound3);
            save_info_label.text = "Do you think I should climb up the ladder?";
            clicked = false;
            while (!clicked) { yield return null; }

            MyPlaySoundEffects.PlaySoundEffects (MySoundEffectType._MyButtonSound3);
            save_info_label.text = "Hush... ...";
            clicked = false;
            while (!clicked) { yield return null; }

            MyPlaySoundEffects.PlaySoundEffects (MySoundEffectType._MyButtonSound3);
            save_info_label.text = "There's sound outside!";
            clicked = false;
            while (!clicked) { yield return null; }

            MyPlaySoundEffects.PlaySoundEffects (MySoundEffectType._MyButtonSound3);
            save_info_label.text = "I'll check who's out there... ...";
            yield return new WaitForSeconds (1f);
        }

        MyPushNotification.instance.NextGuessNotification (save_info_label.text);


        clicked_info_trans.gameObject.SetActive (false);
        while (MyGuessThePicsLoader.instance.maxUnlockPicsPos() > 8 && MyGuessThePicsLoader.instance.maxUnlockPicsPos() <= 12)
        {
            yield return null;
        }

        // Chapter 5 covers positions 13 to 17.
        if (MyGuessThePicsLoader.instance.maxUnlockPicsPos() > 12 && MyGuessThePicsLoader.instance.maxUnlockPicsPos() <= 17)
        {
            clicked_info_trans.gameObject.SetActive (true);
            MyPlaySoundEffects.PlaySoundEffects (MySoundEffectType._MyButtonSound3);
            save_info_label.text = "I'd better be quiet.";
            clicked = false;
            while (!clicked) { yield return null; }

            MyPlaySoundEffects.PlaySoundEffects (MySoundEffectType._MyButtonSound3);
            save_info_label.text = "I can't escape from the door.";
            clicked = false;
            while (!clicked) { yield return null; }

            MyPlaySoundEffects.PlaySoundEffects (MySoundEffectType._MyButtonSound3);
            save_info_label.text = "Maybe I should find another way to get out of here!";
            clicked = false;
            while (!clicked) { yield return null; }

            MyPlaySoundEffects.PlaySoundEffects (MySoundEffectType._MyButtonSound3);
            save_info_label.text = "I'll see what I can find in here";
            yield return new WaitForSeconds (1f);
        }
        MyPushNotification.instance.NextGuessNotification (save_info_label.text);



        clicked_info_trans.gameObject.SetActive (false);
        while (MyGuessThePicsLoader.instance.maxUnlockPicsPos() > 12 && MyGuessThePicsLoader.instance.maxUnlockPicsPos() <= 17)
        {
            yield return null;
        }

        // Chapter 6 covers positions 18 to 24.
        if (MyGuessThePicsLoader.instance.maxUnlockPicsPos() > 17 && MyGuessThePicsLoader.instance.maxUnlockPicsPos() <= 24)
        {
            clicked_info_trans.gameObject.SetActive (true);
            MyPlaySoundEffects.PlaySoundEffects (MySoundEffectType._MyButtonSound3);
            save_info_label.text = "There's a hole on the wall.";
            clicked = false;
            while (!clicked) { yield return null; }

            MyPlaySoundEffects.PlaySoundEffects (MySoundEffectType._MyButtonSound3);
            save_info_label.text = "Maybe I could use the shovel to widen the hold on that wall and escape from there.";
            clicked = false;
            while (!clicked) { yield return null; }

            MyPlaySoundEffects.PlaySoundEffects (MySoundEffectType._MyButtonSound3);
            save_info_label.text = "This place smells so bad.";
            clicked = false;
            while (!clicked) { yield return null; }

            MyPlaySoundEffects.PlaySoundEffects (MySoundEffectType._MyButtonSound3);
            save_info_label.text = "I don't want to stay here anymore!";
            clicked = false;
            while (!clicked) { yield return null; }

            MyPlaySoundEffects.PlaySoundEffects (MySoundEffectType._MyButtonSound3);
            save_info_label.text = "I'll talk to you later!";
            yield return new WaitForSeconds (1f);
        }
        MyPushNotification.instance.NextGuessNotification (save_info_label.text);



        clicked_info_trans.gameObject.SetActive (false);
        while (MyGuessThePicsLoader.instance.maxUnlockPicsPos() > 17 && MyGuessThePicsLoader.instance.maxUnlockPicsPos() <= 24)
        {
            yield return null;
        }

        // Chapter 7 covers positions 25 to 31.
        if (MyGuessThePicsLoader.instance.maxUnlockPicsPos() > 24 && MyGuessThePicsLoader.instance.maxUnlockPicsPos() <= 31)
        {
            clicked_info_trans.gameObject.SetActive (true);
            MyPlaySoundEffects.PlaySoundEffects (MySoundEffectType._MyButtonSound3);
            save_info_label.text = "I see the moon!";
            clicked = false;
            while (!clicked) { yield return null; }

            MyPlaySoundEffects.PlaySoundEffects (MySoundEffectType._MyButtonSound3);
            save_info_label.text = "It's good to be outside.";
            clicked = false;
            while (!clicked) { yield return null; }

            MyPlaySoundEffects.PlaySoundEffects (MySoundEffectType._MyButtonSound3);
            save_info_label.text = "Thank you for helping me.";
            clicked = false;
            while (!clicked) { yield return null; }

            MyPlaySoundEffects.PlaySoundEffects (MySoundEffectType._MyButtonSound3);
            save_info_label.text = "Oh my god, look at that.";
            clicked = false;
            while (!clicked) { yield return null; }

            MyPlaySoundEffects.PlaySoundEffects (MySoundEffectType._MyButtonSound3);
            save_info_label.text = "IT did experiments on these poor guys.";
            clicked = false;
            while (!clicked) { yield return null; }

            MyPlaySoundEffects.PlaySoundEffects (MySoundEffectType._MyButtonSound3);
            save_info_label.text = "They never came back";
            clicked = false;
            while (!clicked) { yield return null; }

            MyPlaySoundEffects.PlaySoundEffects (MySoundEffectType._MyButtonSound3);
            save_info_label.text = "I don't know they were already dead!";
            yield return new WaitForSeconds (1f);
        }
        MyPushNotification.instance.NextGuessNotification (save_info_label.text);



        clicked_info_trans.gameObject.SetActive (false);
        while (MyGuessThePicsLoader.instance.maxUnlockPicsPos() > 24 && MyGuessThePicsLoader.instance.maxUnlockPicsPos() <= 31)
        {
            yield return null;
        }

        // Chapter 8 covers positions 32 to 37.
        if (MyGuessThePicsLoader.instance.maxUnlockPicsPos() > 31 && MyGuessThePicsLoader.instance.maxUnlockPicsPos() <= 37)
        {
            clicked_info_trans.gameObject.SetActive (true);
            MyPlaySoundEffects.PlaySoundEffects (MySoundEffectType._MyButtonSound3);
            save_info_label.text = "There's light from that basement.";
            clicked = false;
            while (!clicked) { yield return null; }

            MyPlaySoundEffects.PlaySoundEffects (MySoundEffectType._MyButtonSound3);
            save_info_label.text = "OH GOD, IT FOUND ME!!!";
            clicked = false;
            while (!clicked) { yield return null; }

            MyPlaySoundEffects.PlaySoundEffects (MySoundEffectType._MyButtonSound3);
            save_info_label.text = "IT is coming, IT will eat me alive if it catches me.";
            clicked = false;
            while (!clicked) { yield return null; }

            MyPlaySoundEffects.PlaySoundEffects (MySoundEffectType._MyButtonSound3);
            save_info_label.text = "Solve more riddles to help me!";
            clicked = false;
            while (!clicked) { yield return null; }

            MyPlaySoundEffects.PlaySoundEffects (MySoundEffectType._MyButtonSound3);
            save_info_label.text = "PLEASE!!!";
            yield return new WaitForSeconds (1f);
        }
        MyPushNotification.instance.NextGuessNotification (save_info_label.text);


        clicked_info_trans.gameObject.SetActive (false);
        // After chapter 8, the story also halts for as long as ad_info.isTrue, the same flag that
        // routes hints through the hint panel; only once it is false does the usual wait over
        // positions 32 to 37 follow.
        while (MyGameSetting.instance.ad_info.isTrue)
        {
            yield return null;
        }

        while (MyGuessThePicsLoader.instance.maxUnlockPicsPos() > 31 && MyGuessThePicsLoader.instance.maxUnlockPicsPos() <= 37)
        {
            yield return null;
        }

        // Chapter 9 covers positions 38 to 42.
        if (MyGuessThePicsLoader.instance.maxUnlockPicsPos() > 37 && MyGuessThePicsLoader.instance.maxUnlockPicsPos() <= 42)
        {
            clicked_info_trans.gameObject.SetActive (true);
            MyPlaySoundEffects.PlaySoundEffects (MySoundEffectType._MyButtonSound3);
            save_info_label.text = "I'm running for hours.";
            clicked = false;
            while (!clicked) { yield return null; }

            MyPlaySoundEffects.PlaySoundEffects (MySoundEffectType._MyButtonSound3);
            save_info_label.text = "I'm really tired!";
            clicked = false;
            while (!clicked) { yield return null; }

            MyPlaySoundEffects.PlaySoundEffects (MySoundEffectType._MyButtonSound3);
            save_info_label.text = "There's a forest in front of me.";
            clicked = false;
            while (!clicked) { yield return null; }

            MyPlaySoundEffects.PlaySoundEffects (MySoundEffectType._MyButtonSound3);
            save_info_label.text = "Should I get into the forest?";
            yield return new WaitForSeconds (1f);
        }
        MyPushNotification.instance.NextGuessNotification (save_info_label.text);


        clicked_info_trans.gameObject.SetActive (false);
        while (MyGuessThePicsLoader.instance.maxUnlockPicsPos() > 37 && MyGuessThePicsLoader.instance.maxUnlockPicsPos() <= 42)
        {
            yield return null;
        }

        // Chapter 10 covers positions 43 to 50.
        if (MyGuessThePicsLoader.instance.maxUnlockPicsPos() > 42 && MyGuessThePicsLoader.instance.maxUnlockPicsPos() <= 50)
        {
            clicked_info_trans.gameObject.SetActive (true);
            MyPlaySoundEffects.PlaySoundEffects (MySoundEffectType._MyButtonSound3);
            save_info_label.text = "All right, I'm in the forest now.";
            clicked = false;
            while (!clicked) { yield return null; }

            MyPlaySoundEffects.PlaySoundEffects (MySoundEffectType._MyButtonSound3);
            save_info_label.text = "Maybe I'm safe in here.";
            clicked = false;
            while (!clicked) { yield return null; }

            MyPlaySoundEffects.PlaySoundEffects (MySoundEffectType._MyButtonSound3);
            save_info_label.text = "OH NO, I hear dogs barking.";
            clicked = false;
            while (!clicked) { yield return null; }

            MyPlaySoundEffects.PlaySoundEffects (MySoundEffectType._MyButtonSound3);
            save_info_label.text = "IT is still hunting me!";
            clicked = false;
            while (!clicked) { yield return null; }

            MyPlaySoundEffects.PlaySoundEffects (MySoundEffectType._MyButtonSound3);
            save_info_label.text = "Please solve more riddles to make me run faster!!!";
            yield return new WaitForSeconds (1f);
        }
        MyPushNotification.instance.NextGuessNotification (save_info_label.text);


        clicked_info_trans.gameObject.SetActive (false);
        while (MyGuessThePicsLoader.instance.maxUnlockPicsPos() > 42 && MyGuessThePicsLoader.instance.maxUnlockPicsPos() <= 50)
        {
            yield return null;
        }

        // Chapter 11 covers positions 51 to 57.
        if (MyGuessThePicsLoader.instance.maxUnlockPicsPos() > 50 && MyGuessThePicsLoader.instance.maxUnlockPicsPos() <= 57)
        {
            clicked_info_trans.gameObject.SetActive (true);
            MyPlaySoundEffects.PlaySoundEffects (MySoundEffectType._MyButtonSound3);
            save_info_label.text = "There's a river in front of me!";
            clicked = false;
            while (!clicked) { yield return null; }

            MyPlaySoundEffects.PlaySoundEffects (MySoundEffectType._MyButtonSound3);
            save_info_label.text = "I have no place to hide!";
            clicked = false;
            while (!clicked) { yield return null; }

            MyPlaySoundEffects.PlaySoundEffects (MySoundEffectType._MyButtonSound3);
            save_info_label.text = "Please solve more riddles to build a boat for me!";
            clicked = false;
            while (!clicked) { yield return null; }

            MyPlaySoundEffects.PlaySoundEffects (MySoundEffectType._MyButtonSound3);
            save_info_label.text = "PLEASE HURRY!";
            clicked = false;
            while (!clicked) { yield return null; }

            MyPlaySoundEffects.PlaySoundEffects (MySoundEffectType._MyButtonSound3);
            save_info_label.text = "I don't have much time.";
            yield return new WaitForSeconds (1f);
        }
        MyPushNotification.instance.NextGuessNotification (save_info_label.text);


        clicked_info_trans.gameObject.SetActive (false);
        while (MyGuessThePicsLoader.instance.maxUnlockPicsPos() > 50 && MyGuessThePicsLoader.instance.maxUnlockPicsPos() <= 57)
        {
            yield return null;
        }

        // Chapter 12 covers positions 58 to 63.
        if (MyGuessThePicsLoader.instance.maxUnlockPicsPos() > 57 && MyGuessThePicsLoader.instance.maxUnlockPicsPos() <= 63)
        {
            clicked_info_trans.gameObject.SetActive (true);
            MyPlaySoundEffects.PlaySoundEffects (MySoundEffectType._MyButtonSound3);
            save_info_label.text = "Wow, that was a close one!";
            clicked = false;
            while (!clicked) { yield return null; }

            MyPlaySoundEffects.PlaySoundEffects (MySoundEffectType._MyButtonSound3);
            save_info_label.text = "Thank you for building that boat for me.";
            clicked = false;
            while (!clicked) { yield return null; }

            MyPlaySoundEffects.PlaySoundEffects (MySoundEffectType._MyButtonSound3);
            save_info_label.text = "IT almost got me!";
            clicked = false;
            while (!clicked) { yield return null; }

            MyPlaySoundEffects.PlaySoundEffects (MySoundEffectType._MyButtonSound3);
            save_info_label.text = "OH NO!";
            clicked = false;
            while (!clicked) { yield return null; }

            MyPlaySoundEffects.PlaySoundEffects (MySoundEffectType._MyButtonSound3);
            save_info_label.text = "IT can swim, it's in the river now!!!";
            clicked = false;
            while (!clicked) { yield return null; }

            MyPlaySoundEffects.PlaySoundEffects (MySoundEffectType._MyButtonSound3);
            save_info_label.text = "Solve more riddles to help me faster!!!";
            yield return new WaitForSeconds (1f);
        }
        MyPushNotification.instance.NextGuessNotification (save_info_label.text);


        clicked_info_trans.gameObject.SetActive (false);
        while (MyGuessThePicsLoader.instance.maxUnlockPicsPos() > 57 && MyGuessThePicsLoader.instance.maxUnlockPicsPos() <= 63)
        {
            yield return null;
        }

        // Chapter 13 covers positions 64 to 72.
        if (MyGuessThePicsLoader.instance.maxUnlockPicsPos() > 63 && MyGuessThePicsLoader.instance.maxUnlockPicsPos() <= 72)
        {
            clicked_info_trans.gameObject.SetActive (true);
            MyPlaySoundEffects.PlaySoundEffects (MySoundEffectType._MyButtonSound3);
            save_info_label.text = "Thank you for the help!";
            clicked = false;
            while (!clicked) { yield return null; }

            MyPlaySoundEffects.PlaySoundEffects (MySoundEffectType._MyButtonSound3);
            save_info_label.text = "I'm still alive!";
            clicked = false;
            while (!clicked) { yield return null; }

            MyPlaySoundEffects.PlaySoundEffects (MySoundEffectType._MyButtonSound3);
            save_info_label.text = "But IT just vanished!";
            clicked = false;
            while (!clicked) { yield return null; }

            MyPlaySoundEffects.PlaySoundEffects (MySoundEffectType._MyButtonSound3);
            save_info_label.text = "OH MY GOD, IT could be anywhere!";
            clicked = false;
            while (!clicked) { yield return null; }

            MyPlaySoundEffects.PlaySoundEffects (MySoundEffectType._MyButtonSound3);
            save_info_label.text = "I just saw footprints appeared on the dirt.";
            clicked = false;
            while (!clicked) { yield return null; }

            MyPlaySoundEffects.PlaySoundEffects (MySoundEffectType._MyButtonSound3);
            save_info_label.text = "IT BLONGS TO IT!";
            clicked = false;
            while (!clicked) { yield return null; }

            MyPlaySoundEffects.PlaySoundEffects (MySoundEffectType._MyButtonSound3);
            save_info_label.text = "I must RUN!!";
            yield return new WaitForSeconds (1f);
        }
        MyPushNotification.instance.NextGuessNotification (save_info_label.text);



        clicked_info_trans.gameObject.SetActive (false);
        while (MyGuessThePicsLoader.instance.maxUnlockPicsPos() > 63 && MyGuessThePicsLoader.instance.maxUnlockPicsPos() <= 72)
        {
            yield return null;
        }

        // Chapter 14 covers positions 73 to 77.
        if (MyGuessThePicsLoader.instance.maxUnlockPicsPos() > 72 && MyGuessThePicsLoader.instance.maxUnlockPicsPos() <= 77)
        {
            clicked_info_trans.gameObject.SetActive (true);
            MyPlaySoundEffects.PlaySoundEffects (MySoundEffectType._MyButtonSound3);
            save_info_label.text = "I ran for a long time!";
            clicked = false;
            while (!clicked) { yield return null; }

            MyPlaySoundEffects.PlaySoundEffects (MySoundEffectType._MyButtonSound3);
            save_info_label.text = "I don't think IT is still following me.";
            clicked = false;
            while (!clicked) { yield return null; }

            MyPlaySoundEffects.PlaySoundEffects (MySoundEffectType._MyButtonSound3);
            save_info_label.text = "I'm a little lost";
            clicked = false;
            while (!clicked) { yield return null; }

            MyPlaySoundEffects.PlaySoundEffects (MySoundEffectType._MyButtonSound3);
            save_info_label.text = "WHERE AM I?";
            clicked = false;
            while (!clicked) { yield return null; }

            MyPlaySoundEffects.PlaySoundEffects (MySoundEffectType._MyButtonSound3);
            save_info_label.text = "I just saw people not far from here.";
            clicked = false;
            while (!clicked) { yield return null; }

            MyPlaySoundEffects.PlaySoundEffects (MySoundEffectType._MyButtonSound3);
            save_info_label.text = "Should I talk to them?";
            yield return new WaitForSeconds (1f);
        }
        MyPushNotification.instance.NextGuessNotification (save_info_label.text);


        clicked_info_trans.gameObject.SetActive (false);
        while (MyGuessThePicsLoader.instance.maxUnlockPicsPos() > 72 && MyGuessThePicsLoader.instance.maxUnlockPicsPos() <= 77)
        {
            yield return null;
        }

        // Chapter 15 covers positions 78 to 81.
        if (MyGuessThePicsLoader.instance.maxUnlockPicsPos() > 77 && MyGuessThePicsLoader.instance.maxUnlockPicsPos() <= 81)
        {
            clicked_info_trans.gameObject.SetActive (true);
            MyPlaySoundEffects.PlaySoundEffects (MySoundEffectType._MyButtonSound3);
            save_info_label.text = "They're not humans anymore.";
            clicked = false;
            while (!clicked) { yield return null; }

            MyPlaySoundEffects.PlaySoundEffects (MySoundEffectType._MyButtonSound3);
            save_info_label.text = "What happened during the last few weeks?";
            clicked = false;
            while (!clicked) { yield return null; }

            MyPlaySoundEffects.PlaySoundEffects (MySoundEffectType._MyButtonSound3);
            save_info_label.text = "My home's not far from here.";
            clicked = false;
            while (!clicked) { yield return null; }

            MyPlaySoundEffects.PlaySoundEffects (MySoundEffectType._MyButtonSound3);
            save_info_label.text = "I need to check on my families.";
            clicked = false;
            while (!clicked) { yield return null; }

            MyPlaySoundEffects.PlaySoundEffects (MySoundEffectType._MyButtonSound3);
            save_info_label.text = "I need to make sure they're still alive.";
            clicked = false;
            while (!clicked) { yield return null; }

            MyPlaySoundEffects.PlaySoundEffects (MySoundEffectType._MyButtonSound3);
            save_info_label.text = "I'll talk to you later.";
            yield return new WaitForSeconds (1f);
        }
        MyPushNotification.instance.NextGuessNotification (save_info_label.text);


        clicked_info_trans.gameObject.SetActive (false);
        while (MyGuessThePicsLoader.instance.maxUnlockPicsPos() > 77 && MyGuessThePicsLoader.instance.maxUnlockPicsPos() <= 81)
        {
            yield return null;
        }

        // Chapter 16 covers positions 82 to 85.
        if (MyGuessThePicsLoader.instance.maxUnlockPicsPos() > 81 && MyGuessThePicsLoader.instance.maxUnlockPicsPos() <= 85)
        {
            clicked_info_trans.gameObject.SetActive (true);
            MyPlaySoundEffects.PlaySoundEffects (MySoundEffectType._MyButtonSound3);
            save_info_label.text = "I'm in my house now.";
            clicked = false;
            while (!clicked) { yield return null; }

            MyPlaySoundEffects.PlaySoundEffects (MySoundEffectType._MyButtonSound3);
            save_info_label.text = "But my families are gone.";
            clicked = false;
            while (!clicked) { yield return null; }

            MyPlaySoundEffects.PlaySoundEffects (MySoundEffectType._MyButtonSound3);
            save_info_label.text = "OH GOSH";
            clicked = false;
            while (!clicked) { yield return null; }

            MyPlaySoundEffects.PlaySoundEffects (MySoundEffectType._MyButtonSound3);
            save_info_label.text = "There's blood in the kitchen.";
            clicked = false;
            while (!clicked) { yield return null; }

            MyPlaySoundEffects.PlaySoundEffects (MySoundEffectType._MyButtonSound3);
            save_info_label.text = "I hear sound form the second floor.";
            clicked = false;
            while (!clicked) { yield return null; }

            MyPlaySoundEffects.PlaySoundEffects (MySoundEffectType._MyButtonSound3);
            save_info_label.text = "I need to check on it.";
            yield return new WaitForSeconds (1f);
        }
        MyPushNotification.instance.NextGuessNotification (save_info_label.text);


        clicked_info_trans.gameObject.SetActive (false);
        while (MyGuessThePicsLoader.instance.maxUnlockPicsPos() > 81 && MyGuessThePicsLoader.instance.maxUnlockPicsPos() <= 85)
        {
            yield return null;
        }

        // Chapter 17 covers positions 86 to 88.
        if (MyGuessThePicsLoader.instance.maxUnlockPicsPos() > 85 && MyGuessThePicsLoader.instance.maxUnlockPicsPos() <= 88)
        {
            clicked_info_trans.gameObject.SetActive (true);
            MyPlaySoundEffects.PlaySoundEffects (MySoundEffectType._MyButtonSound3);
            save_info_label.text = "I find my daughter in the closet.";
            clicked = false;
            while (!clicked) { yield return null; }

            MyPlaySoundEffects.PlaySoundEffects (MySoundEffectType._MyButtonSound3);
            save_info_label.text = "But she's acting strange.";
            clicked = false;
            while (!clicked) { yield return null; }

            MyPlaySoundEffects.PlaySoundEffects (MySoundEffectType._MyButtonSound3);
            save_info_label.text = "Her eyes are dark and her mouth is full of blood.";
            clicked = false;
            while (!clicked) { yield return null; }

            MyPlaySoundEffects.PlaySoundEffects (MySoundEffectType._MyButtonSound3);
            save_info_label.text = "OH MY GOD";
            clicked = false;
            while (!clicked) { yield return null; }

            MyPlaySoundEffects.PlaySoundEffects (MySoundEffectType._MyButtonSound3);
            save_info_label.text = "My daughter's a zombie now.";
            clicked = false;
            while (!clicked) { yield return null; }

            MyPlaySoundEffects.PlaySoundEffects (MySoundEffectType._MyButtonSound3);
            save_info_label.text = "I must get out of here NOW!!!";
            yield return new WaitForSeconds (1f);
        }
        MyPushNotification.instance.NextGuessNotification (save_info_label.text);


        clicked_info_trans.gameObject.SetActive (false);
        while (MyGuessThePicsLoader.instance.maxUnlockPicsPos() > 85 && MyGuessThePicsLoader.instance.maxUnlockPicsPos() <= 88)
        {
            yield return null;
        }

        // Chapter 18 covers positions 89 to 93.
        if (MyGuessThePicsLoader.instance.maxUnlockPicsPos() > 88 && MyGuessThePicsLoader.instance.maxUnlockPicsPos() <= 93)
        {
            clicked_info_trans.gameObject.SetActive (true);
            MyPlaySoundEffects.PlaySoundEffects (MySoundEffectType._MyButtonSound3);
            save_info_label.text = "IT is in my house too.";
            clicked = false;
            while (!clicked) { yield return null; }

            MyPlaySoundEffects.PlaySoundEffects (MySoundEffectType._MyButtonSound3);
            save_info_label.text = "I got no place to run anymore.";
            clicked = false;
            while (!clicked) { yield return null; }

            MyPlaySoundEffects.PlaySoundEffects (MySoundEffectType._MyButtonSound3);
            save_info_label.text = "IT catches me and offers me to my zombie daughter.";
            clicked = false;
            while (!clicked) { yield return null; }

            MyPlaySoundEffects.PlaySoundEffects (MySoundEffectType._MyButtonSound3);
            save_info_label.text = "Will she eat me alive?";
            clicked = false;
            while (!clicked) { yield return null; }

            MyPlaySoundEffects.PlaySoundEffects (MySoundEffectType._MyButtonSound3);
            save_info_label.text = "Maybe I won't survive this night.";
            clicked = false;
            while (!clicked) { yield return null; }

            MyPlaySoundEffects.PlaySoundEffects (MySoundEffectType._MyButtonSound3);
            save_info_label.text = "My daughter's feasting on my fingers now.";
            clicked = false;
            while (!clicked) { yield return null; }

            MyPlaySoundEffects.PlaySoundEffects (MySoundEffectType._MyButtonSound3);
            save_info_label.text = "IT is so powerful, I can't escape!";
            clicked = false;
            while (!clicked) { yield return null; }

            MyPlaySoundEffects.PlaySoundEffects (MySoundEffectType._MyButtonSound3);
            save_info_label.text = "IT is feasting on my legs now!";
            clicked = false;
            while (!clicked) { yield return null; }

            MyPlaySoundEffects.PlaySoundEffects (MySoundEffectType._MyButtonSound3);
            save_info_label.text = "I'll be dead in minutes!";
            yield return new WaitForSeconds (1f);
        }
        MyPushNotification.instance.NextGuessNotification (save_info_label.text);


        clicked_info_trans.gameObject.SetActive (false);
        while (MyGuessThePicsLoader.instance.maxUnlockPicsPos() > 88 && MyGuessThePicsLoader.instance.maxUnlockPicsPos() <= 93)
        {
            yield return null;
        }

        // Chapter 19 covers positions 94 to 97.
        if (MyGuessThePicsLoader.instance.maxUnlockPicsPos() > 93 && MyGuessThePicsLoader.instance.maxUnlockPicsPos() <= 97)
        {
            clicked_info_trans.gameObject.SetActive (true);
            MyPlaySoundEffects.PlaySoundEffects (MySoundEffectType._MyButtonSound3);
            save_info_label.text = "TICK! TICK";
            clicked = false;
            while (!clicked) { yield return null; }

            MyPlaySoundEffects.PlaySoundEffects (MySoundEffectType._MyButtonSound3);
            save_info_label.text = "TICK! TICK!";
            clicked = false;
            while (!clicked) { yield return null; }

            MyPlaySoundEffects.PlaySoundEffects (MySoundEffectType._MyButtonSound3);
            save_info_label.text = "The alarm clock.";
            clicked = false;
            while (!clicked) { yield return null; }

            MyPlaySoundEffects.PlaySoundEffects (MySoundEffectType._MyButtonSound3);
            save_info_label.text = "I'm still alive?";
            clicked = false;
            while (!clicked) { yield return null; }

            MyPlaySoundEffects.PlaySoundEffects (MySoundEffectType._MyButtonSound3);
            save_info_label.text = "Thank god it's a dream.";
            clicked = false;
            while (!clicked) { yield return null; }

            MyPlaySoundEffects.PlaySoundEffects (MySoundEffectType._MyButtonSound3);
            save_info_label.text = "But this place is so dark.";
            clicked = false;
            while (!clicked) { yield return null; }

            MyPlaySoundEffects.PlaySoundEffects (MySoundEffectType._MyButtonSound3);
            save_info_label.text = "My hands are tied by the chains.";
            clicked = false;
            while (!clicked) { yield return null; }

            MyPlaySoundEffects.PlaySoundEffects (MySoundEffectType._MyButtonSound3);
            save_info_label.text = "I'm still stuck in that basement?";
            yield return new WaitForSeconds (1f);
        }
        MyPushNotification.instance.NextGuessNotification (save_info_label.text);


        clicked_info_trans.gameObject.SetActive (false);
        while (MyGuessThePicsLoader.instance.maxUnlockPicsPos() > 93 && MyGuessThePicsLoader.instance.maxUnlockPicsPos() <= 97)
        {
            yield return null;
        }

        // The final chapter covers only position 98, being above 97 and at most 98.
        if (MyGuessThePicsLoader.instance.maxUnlockPicsPos() > 97 && MyGuessThePicsLoader.instance.maxUnlockPicsPos() <= 98)
        {
            clicked_info_trans.gameObject.SetActive (true);
            MyPlaySoundEffects.PlaySoundEffects (MySoundEffectType._MyButtonSound3);
            save_info_label.text = "DEATH?";
            clicked = false;
            while (!clicked) { yield return null; }

            MyPlaySoundEffects.PlaySoundEffects (MySoundEffectType._MyButtonSound3);
            save_info_label.text = "Maybe that is my fate!";
            clicked = false;
            while (!clicked) { yield return null; }

            MyPlaySoundEffects.PlaySoundEffects (MySoundEffectType._MyButtonSound3);
            save_info_label.text = "IT comes and also my zombie daughter.";
            clicked = false;
            while (!clicked) { yield return null; }

            MyPlaySoundEffects.PlaySoundEffects (MySoundEffectType._MyButtonSound3);
            save_info_label.text = "They're ... ...";
            clicked = false;
            while (!clicked) { yield return null; }

            MyPlaySoundEffects.PlaySoundEffects (MySoundEffectType._MyButtonSound3);
            save_info_label.text = "salivating!";
            clicked = false;
            while (!clicked) { yield return null; }

            MyPlaySoundEffects.PlaySoundEffects (MySoundEffectType._MyButtonSound3);
            save_info_label.text = "THE END!";
            yield return new WaitForSeconds (1f);
        }
        // No notification call follows the final chapter.
        clicked_info_trans.gameObject.SetActive (false);

        // Once the position leaves 98, the coroutine ends, and positions above 98 have no chapter.
        // A position that drops below the current chapter's range makes every later check false,
        // so the coroutine also runs to its end; the dialogue resumes only after Open restarts it,
        // as OnRestartYesClicked_ does.
        while (MyGuessThePicsLoader.instance.maxUnlockPicsPos() > 97 && MyGuessThePicsLoader.instance.maxUnlockPicsPos() <= 98)
        {
            yield return null;
        }
    }



}
