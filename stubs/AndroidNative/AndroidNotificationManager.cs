// Stand-in for the Android Native plugin's local notification manager: notifications are kept in a list and printed.
using System;
using System.Collections.Generic;
using SA.Common.Pattern;
using UnityEngine;

public class AndroidNotificationManager : Singleton<AndroidNotificationManager>
{
	public class ScheduledNotification
	{
		public int id;
		public string title;
		public string message;
		public int seconds;
	}

	private const string LAST_ID_KEY = "AndroidNotificationManager.last_id";
	private const string PERMISSION_ASKED_KEY = "AndroidNotificationManager.permission_asked";

	public List<ScheduledNotification> scheduled = new List<ScheduledNotification>();

	// Ids come from a device-wide counter kept in PlayerPrefs, so they stay unique across runs.
	public int ScheduleLocalNotification(string title, string message, int seconds)
	{
		int id = PlayerPrefs.GetInt(LAST_ID_KEY, 0) + 1;
		PlayerPrefs.SetInt(LAST_ID_KEY, id);
		scheduled.Add(new ScheduledNotification { id = id, title = title, message = message, seconds = seconds });
		Console.WriteLine("[notification] " + title + ": " + message + " (in " + seconds + " s)");
		return id;
	}

	public void CancelLocalNotification(int id)
	{
		scheduled.RemoveAll(n => n.id == id);
	}

	// The system asks only once per device.
	public void RequestPermission()
	{
		if (PlayerPrefs.GetInt(PERMISSION_ASKED_KEY, 0) == 1) return;
		PlayerPrefs.SetInt(PERMISSION_ASKED_KEY, 1);
		Console.WriteLine("[dialog] Notifications: Allow notifications?");
	}
}
