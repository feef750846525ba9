using UnityEngine;

/// <summary>
/// Local notifications; each kind keeps its id in MyGameSetting and replaces the one before.
/// </summary>
public class MyPushNotification : MonoBehaviour
{
    public static MyPushNotification instance = null;

    private const int ONE_DAY = 24 * 60 * 60;

    void Awake()
    {
        instance = this;
    }

    private void Schedule(MyIntStorage id, string title, string message, int seconds)
    {
        if (id.Value != -1)
        {
            AndroidNotificationManager.Instance.CancelLocalNotification(id.Value);
        }
        id.Value = AndroidNotificationManager.Instance.ScheduleLocalNotification(title, message, seconds);
    }

    public void RequestDayHint()
    {
        Schedule(MyGameSetting.instance.notification_1_id, "New stories", "Your next scary story is waiting.", ONE_DAY);
    }

    public void NextGuessNotification(string text)
    {
        Schedule(MyGameSetting.instance.guess_noti_id, "Guess the pictures", text, ONE_DAY);
    }

    public void AskNotiPer()
    {
        AndroidNotificationManager.Instance.RequestPermission();
    }

    /// <summary>
    /// Due when the reading lock ends while it is on, else after a day.
    /// </summary>
    public void NextStoryNotification(string text)
    {
        int seconds = ONE_DAY;
        if (MYIAPUI.instance.ShouldShowMe())
        {
            seconds = (int)(MyGameSetting.instance.latest_lock_date.Date - System.DateTime.Now).TotalSeconds;
        }
        Schedule(MyGameSetting.instance.notification_2_id, MyCurrentShowStory.instance.mcsss.cur_story_name, text, seconds);
    }
}
