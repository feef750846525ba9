/*
 * Drives a singleton purchase and lock panel that counts down to a stored lock time and lets the
 * player clear the lock by watching a rewarded ad. Open shows the full panel and starts the
 * countdown coroutine. OpenLess shows the panel without the next-story and ad controls and without
 * the countdown. The countdown reads MyGameSetting.instance.latest_lock_date, the same value
 * ShouldShowMe compares with the clock and CloseCountDown moves an hour into the past. The week,
 * month, year and restore buttons reveal the buying sub-panel and play a click, and Close hides
 * the panel behind MyLoadingUI's fade.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class MYIAPUI : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; other screens reach this panel through it, for example MyShortItemUI and
    /// MyShortStorySelectUI call OpenLess.
    /// </summary>
    public static MYIAPUI instance = null;

    public Transform Container;
    public Transform Buying_trans;
    public UILabel week_label;
    public UILabel month_label;
    public UILabel year_label;

    public Transform count_down_trans;
    public UILabel count_down_label;

    public Transform next_story_trans;
    public Transform ad_trans;
    public Transform hint_trans;

    public UITexture bck_texture;

    /// <summary>
    /// Lets the first Close show one interstitial; Close clears it and nothing in this class sets
    /// it back, so later closes show no ad.
    /// </summary>
    public bool close_can_show_ad = true;

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Returns true while the current time is at or before the stored lock time, with equal ticks
    /// counting as still locked, and false once Now has passed it.
    /// </summary>
    public bool ShouldShowMe()
    {
        DateTime latest = MyGameSetting.instance.latest_lock_date.Date;
        if (DateTime.Now.Ticks > latest.Ticks)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Shows the story, ad and countdown controls and hides the buying sub-panel. The countdown is
    /// started by string name so that Close_ and CloseCountDown can stop it by the same name.
    /// </summary>
    public void Open(bool show_ad = true)
    {
        Material mater = Resources.Load("Material/MaoBoLi") as Material;
        bck_texture.material = mater;


        next_story_trans.gameObject.SetActive(true);
        ad_trans.gameObject.SetActive(true);
        Buying_trans.gameObject.SetActive(false);

        count_down_trans.gameObject.SetActive(true);
        Container.gameObject.SetActive(true);
        StartCoroutine("count_down");
        MyAd.instance.initial = false;
        open_();
    }



    /// <summary>
    /// Buying_trans and count_down_trans keep whatever active state they already had, because only
    /// the story and ad controls are switched off here.
    /// </summary>
    public void OpenLess()
    {
        next_story_trans.gameObject.SetActive(false);
        ad_trans.gameObject.SetActive(false);
        Container.gameObject.SetActive(true);
        open_();

        Material mater = Resources.Load("Material/MaoBoLi") as Material;
        bck_texture.material = mater;

    }

    /// <summary>
    /// hint_trans is visible only when the player has purchased before.
    /// </summary>
    private void open_()
    {
        if (MyGameSetting.instance.purchased_once.isTrue)
        {
            hint_trans.gameObject.SetActive(true);
        }
        else
        {
            hint_trans.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Once per second, writes the remaining time as MM:SS until the lock time passes, then shows
    /// READY. Ticks are 100 ns, so dividing by 1E7 gives whole seconds: 754 s left gives 12 minutes
    /// and 34 seconds, shown as 12:34. Minutes do not wrap into hours, so 3700 s shows 61:40.
    /// </summary>
    IEnumerator count_down()
    {
        WaitForSeconds wfs1 = new WaitForSeconds(1f);
        // The lock time is read once, so a later change made by CloseCountDown is not seen by this
        // loop; CloseCountDown stops the coroutine instead.
        DateTime locked_ = MyGameSetting.instance.latest_lock_date.Date;
        while (DateTime.Now.Ticks < locked_.Ticks)
        {
            long locked_time_left = locked_.Ticks - DateTime.Now.Ticks;
            string minute = ((int)((locked_time_left / (long)1E7) / 60)).ToString();
            string second = ((int)((locked_time_left / (long)1E7) % 60)).ToString();
            if (minute.Length == 1)
            {
                minute = "0" + minute;
            }
            if (second.Length == 1)
            {
                second = "0" + second;
            }
            count_down_label.text = minute + ":" + second;

            yield return wfs1;
        }
        count_down_label.text = "READY";
    }

    /// <summary>
    /// Used as the rewarded-ad callback. Setting the lock time an hour before now makes
    /// ShouldShowMe return false. The panel and countdown are then dropped at once, without the
    /// loading fade.
    /// </summary>
    public void CloseCountDown()
    {
        MyGameSetting.instance.latest_lock_date.Date = DateTime.Now.AddHours(-1);
        Container.gameObject.SetActive(false);
        StopCoroutine("count_down");
    }

    #region IAP
    public void OnWeekClicked()
    {
        ShowBuyingUI();
        MyPlaySoundEffects.PlaySoundEffects(MySoundEffectType._MyButtonSound1);
    }

    public void OnMonthClicked()
    {
        ShowBuyingUI();
        MyPlaySoundEffects.PlaySoundEffects(MySoundEffectType._MyButtonSound1);
    }

    public void OnYearClicked()
    {
        ShowBuyingUI();
        MyPlaySoundEffects.PlaySoundEffects(MySoundEffectType._MyButtonSound1);
    }
    public void OnRestoreClicked()
    {
        ShowBuyingUI();
        MyPlaySoundEffects.PlaySoundEffects(MySoundEffectType._MyButtonSound1);
    }
    #endregion

    /// <summary>
    /// Shows the interstitial only while close_can_show_ad is set. Close_ then runs at the midpoint
    /// of MyLoadingUI's fade, when its background is fully opaque.
    /// </summary>
    public void Close()
    {
        MyPlaySoundEffects.PlaySoundEffects(MySoundEffectType._MyButtonSound1);

        if (close_can_show_ad)
        {
            MyAd.instance.ShowAdmobInterstitial();
            close_can_show_ad = false;
        }
                
        MyLoadingUI.instance.LoadUI(Close_);
    }

    /// <summary>
    /// Also hides the buying sub-panel, so the next Open starts with it closed.
    /// </summary>
    private void Close_()
    {
        CloseBuyingUI();
        Container.gameObject.SetActive(false);
        StopCoroutine("count_down");
    }


    private void ShowBuyingUI()
    {

        Buying_trans.gameObject.SetActive(true);
    }

    public void CloseBuyingUI()
    {
        Buying_trans.gameObject.SetActive(false);
    }



    /// <summary>
    /// CloseCountDown is passed as the reward callback, so the lock is cleared only through MyAd's
    /// rewarded flow.
    /// </summary>
    public void OnAdClicked()
    {
        MyAd.instance.ShowRewardedAd(CloseCountDown);
        MyPlaySoundEffects.PlaySoundEffects(MySoundEffectType._MyButtonSound1);
    }


}
