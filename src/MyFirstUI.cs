/*
 * Shows a startup splash, waits for the app to leave AppStatus.NONE and for any restore flagged by
 * in_restore to end, then records first-open and last-open dates in MyGameSetting. On a later
 * launch on a new calendar day, more than twelve hours after the first open and while rate_info is
 * not set, it opens MyRateUI. The splash then fades out and hides. After MyLoadingUI reports
 * cb_finished, it plays the opening sound. is_opened lets other UIs check whether the splash is
 * still up.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using AVOSCloud;
public class MyFirstUI : MonoBehaviour
{

	public static MyFirstUI instance = null;

    public Transform Container;
    public BoxCollider bck_collider;
    public UITexture bck_sprite;
    public UILabel label;
    public UISprite loading_sprite;
    public UILabel restore_label;
    public UILabel jindu_label;

    /// <summary>
    /// While true, Start_ shows the restore label and waits; it is not cleared in this class.
    /// </summary>
    public bool in_restore;

    void Awake()
    {
        instance = this;
    }

    public bool is_opened
    {
        get
        {
            const bool b = true;
            return Container.gameObject.activeSelf == b;
        }
    }

    public void Start()
    {
        Container.gameObject.SetActive(true);
        StartCoroutine("Start_");
    }

    IEnumerator Start_()
    {
        int no_use = 1;
        while (MyAppManager.instance.status == AppStatus.NONE)
        {
            yield return null;
        }



        if (in_restore)
        {
            restore_label.gameObject.SetActive(true);
        }
        while (in_restore)
        {
            yield return null;
        }


		
        // MyAd receives the first-open flag before it is cleared below, so it sees true on the
        // very first launch.
        MyAd.instance.first_open = MyGameSetting.instance.first_open.isTrue;



        if (MyGameSetting.instance.first_open.isTrue)
        {
            MyGameSetting.instance.first_open.isTrue = false;
            no_use += 1;

            MyGameSetting.instance.first_open_date.Date = System.DateTime.Now;
            MyGameSetting.instance.last_open_date.Date = System.DateTime.Now;
        }
        else
        {
            System.DateTime now = System.DateTime.Now;
            System.DateTime last = MyGameSetting.instance.last_open_date.Date;
            // Compares calendar date parts, so 23:59 and 00:01 on the next day count as different
            // days.
            if (now.Year != last.Year || now.Month != last.Month || now.Day != last.Day)
            {
                MyGameSetting.instance.last_open_date.Date = now;

                // The twelve hours are measured from the first open. For example, first opened at
                // 20:00 and reopened the next day at 07:00 is 11 hours, so no prompt appears.
                if (now.Subtract(MyGameSetting.instance.first_open_date.Date).TotalHours > 12 && !MyGameSetting.instance.rate_info.isTrue)
                {
                    MyRateUI.instance.Open();
                }
            }
        }



		// Speed 2 lowers alpha by about 1 over the 0.5 s loop, which is timed by accumulated frame
		// time, so an opaque splash ends near zero.
		float speed = 2f;
        bck_collider.enabled = false;
        no_use += MyUtility.rand_i ;
        for (float t = 0f; t < 0.5f ; t+= Time.deltaTime)
        {
            bck_sprite.alpha -= Time.deltaTime * speed;
            label.alpha = bck_sprite.alpha;
            loading_sprite.alpha = bck_sprite.alpha;
            jindu_label.alpha = bck_sprite.alpha;
            restore_label.alpha = bck_sprite.alpha;
            yield return null;
        }
        Container.gameObject.SetActive(false);
        // The splash is already hidden here; this wait only delays the sound until a LoadUI_
        // transition has finished.
        while (!MyLoadingUI.instance.cb_finished)
        {
            yield return null;
        }
	        
        MyPlaySoundEffects.PlaySoundEffects(MySoundEffectType._ScarySoundOpen);
    }

    

    /// <summary>
    /// Shows progress text together with the restore label, and both fade with the splash.
    /// </summary>
    public void SetJinduLabel(string jindu)
    {
        jindu_label.text = jindu;
        jindu_label.gameObject.SetActive(true);
        restore_label.gameObject.SetActive(true);
    }

}
