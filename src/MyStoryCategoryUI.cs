/*
 * Runs a category menu panel. Open shows the container and syncs the music sprite. Each button
 * handler plays a click sound, then either acts at once or passes a continuation to MyLoadingUI,
 * and that callback hides this panel and opens the next screen. The scary-story and
 * picture-guessing paths also start a loader on MyAppManager, then poll its ready flag in a
 * coroutine before opening their screen. A static instance set in Awake lets other screens reach
 * this panel.
 */
using UnityEngine;
using System.Collections;

public class MyStoryCategoryUI : MonoBehaviour
{
    public Transform Container;
    public UISprite music_sprite;

    /// <summary>
    /// Assigned in Awake, so if several of these components exist the one whose Awake runs last is
    /// kept.
    /// </summary>
    public static MyStoryCategoryUI instance = null;

    void Awake()
    {
        instance = this;
    }

    void Close()
    {
        Container.gameObject.SetActive(false);
    }

    public void Open()
    {
        Container.gameObject.SetActive(true);
        AdjustMusicSprite();
    }

    /// <summary>
    /// Shows "start" while music is on and "pause" while it is off, so call it after any change to
    /// music_info.isTrue.
    /// </summary>
    public void AdjustMusicSprite()
    {
        if (MyGameSetting.instance.music_info.isTrue)
        {
            music_sprite.spriteName = "start";
        }
        else
        {
            music_sprite.spriteName = "pause";
        }
    }

    /// <summary>
    /// Both flags take the opposite of the music flag, so after a click music and sound effects are
    /// equal even if they differed before.
    /// </summary>
    public void OnMusicClicked()
    {
        if (MyGameSetting.instance.music_info.isTrue)
        {
            MyGameSetting.instance.music_info.isTrue = false;
            MyGameSetting.instance.sound_effects_info.isTrue = false;
        }
        else
        {
            MyGameSetting.instance.music_info.isTrue = true;
            MyGameSetting.instance.sound_effects_info.isTrue = true;
        }
        
        // The sprite and the music player are refreshed after the flags change so they reflect the
        // new values.
        AdjustMusicSprite();
        MyMusic.instance.AdjustMusic();
        MyPlaySoundEffects.PlaySoundEffects(MySoundEffectType._MyButtonSound1);
    }

    public void OnEmailClicked()
    {
        MyPlaySoundEffects.PlaySoundEffects(MySoundEffectType._MyButtonSound1);
        MyDebugSettings.instance.OnEmailClicked();
    }

    public void OnRateClicked()
    {
        MyPlaySoundEffects.PlaySoundEffects(MySoundEffectType._MyButtonSound1);
        MyDebugSettings.instance.NormalRate();
    }

    public void OnChatClicked()
    {
        MyPlaySoundEffects.PlaySoundEffects(MySoundEffectType._MyButtonSound1);
        // The panel switch happens in the callback that LoadUI runs, not here.
        MyLoadingUI.instance.LoadUI(OnChatClicked_);
    }

    void OnChatClicked_()
    {
        Close();
        MyStorySelectUI.instance.Open();
    }

    public void OnScaryClicked()
    {
        MyPlaySoundEffects.PlaySoundEffects(MySoundEffectType._MyButtonSound1);
        MyLoadingUI.instance.LoadUI_(OnScaryClicked_);
    }

    void OnScaryClicked_()
    {
        Close();
        MyAppManager.instance.InitShortStoryLoader();
        // The loader is started first, and the coroutine then opens the select screen only once
        // MyAppManager reports it ready.
        StartCoroutine("_OnScaryClicked_");
    }

    IEnumerator _OnScaryClicked_()
    {
        // Yields one frame per check; if the flag never becomes true the screen never opens.
        while (!MyAppManager.instance.short_horror_stories_init_flag)
        {
            yield return null;
        }
        MyShortStorySelectUI.instance.Open();
    }

    void OnScaryClicked_IAP()
    {
        MYIAPUI.instance.OpenLess();
    }

    public void OnWriteClicked()
    {
        MyPlaySoundEffects.PlaySoundEffects(MySoundEffectType._MyButtonSound1);
        MyLoadingUI.instance.LoadUI(OnWriteClicked_);
    }

    void OnWriteClicked_()
    {
        Close();
        MyWriteStoryUI.instance.Open();
    }

    public void OnVipClicked()
    {
        MyPlaySoundEffects.PlaySoundEffects(MySoundEffectType._MyButtonSound1);
        MyLoadingUI.instance.LoadUI(OnVipClicked_);
    }

    /// <summary>
    /// Unlike the other continuations, this one does not close the category panel.
    /// </summary>
    void OnVipClicked_()
    {
        MYIAPUI.instance.OpenLess();
    }

    public void OnGuessThePicsClicked()
    {
        MyPlaySoundEffects.PlaySoundEffects(MySoundEffectType._MyButtonSound1);
        MyLoadingUI.instance.LoadUI_(OnGuessThePicsClicked_);
    }

    void OnGuessThePicsClicked_()
    {
        Close();
        MyAppManager.instance.InitGuessThePicsLoader();
        StartCoroutine("_OnGuessThePicsClicked_");
    }

    IEnumerator _OnGuessThePicsClicked_()
    {
        while (!MyAppManager.instance.guess_loader_init_flag)
        {
            yield return null;
        }
        MyGuessThePicsUI.instance.Open();
    }
}
