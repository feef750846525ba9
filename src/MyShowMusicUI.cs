/*
 * Asks whether music should play, stores the answer in MyGameSetting.music_info and applies it
 * through MyMusic.AdjustMusic. Awake captures the first-open flag, so MyFirstUI clearing it during
 * startup does not affect this prompt. On a first launch, Start answers yes automatically and
 * hides the prompt.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MyShowMusicUI : MonoBehaviour
{

    public Transform Container;
    bool first_open;
    // Use this for initialization
    void Awake()
    {

        first_open = MyGameSetting.instance.first_open.isTrue;

    }

    void Start()
    {
        if (first_open)
        {
            OnYesClicked();
        }
    }

    /// <summary>
    /// Waits while MyFirstUI's splash is up, then shows the prompt.
    /// </summary>
    IEnumerator Start_()
    {
        while (MyFirstUI.instance.is_opened)
        {
            yield return null;
        };

        Container.gameObject.SetActive(true);
    }

    /// <summary>
    /// Both answers save the setting, apply it and hide the prompt.
    /// </summary>
    public void OnYesClicked()
    {
        MyGameSetting.instance.music_info.isTrue = true;
        MyMusic.instance.AdjustMusic();
        MyPlaySoundEffects.PlaySoundEffects(MySoundEffectType._MyButtonSound1);
        Container.gameObject.SetActive(false);
    }
    public void OnNoClicked()
    {
        MyGameSetting.instance.music_info.isTrue = false;
        MyMusic.instance.AdjustMusic();
        MyPlaySoundEffects.PlaySoundEffects(MySoundEffectType._MyButtonSound1);
        Container.gameObject.SetActive(false);
    }

}
