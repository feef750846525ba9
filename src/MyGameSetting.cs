/*
 * Persistent game settings kept in PlayerPrefs. A lazily created singleton holds one typed wrapper
 * per key. Every read or write of a wrapper goes straight to PlayerPrefs, so values survive
 * restarts and the wrappers cache nothing. The defaults passed to the constructors apply only
 * while a key has never been written.
 */
using UnityEngine;


public class MyGameSetting {
	public MyDateStorage leancloud_download_assetbundle_date = new MyDateStorage("download_assetbundle_date");
	public MyDateStorage leancloud_getall_read_cnt_date = new MyDateStorage("getall_read_cnt_date");
	public MyDateStorage leancloud_get_settings_and_info_date = new MyDateStorage("get_settings_and_info_date");
	public MyDateStorage latest_lock_date = new MyDateStorage("latest_lock_date");

	public MyBoolStorage rate_info = new MyBoolStorage("rate_info", false);
	public MyBoolStorage share_info = new MyBoolStorage("share_info", false);
	public MyBoolStorage ad_info = new MyBoolStorage("ad_info", true);
	public MyBoolStorage music_info = new MyBoolStorage("music_info", false);
	public MyBoolStorage sound_effects_info = new MyBoolStorage("sound_effects_info", true);

	public MyIntStorage notification_1_id = new MyIntStorage ("notification_1_id", -1);
	public MyIntStorage notification_2_id = new MyIntStorage("notification_2_id", -1);
	public MyIntStorage guess_noti_id = new MyIntStorage("guess_noti_id", -1);

	public MyDateStorage first_open_date = new MyDateStorage("first_open_date");
	public MyDateStorage last_open_date = new MyDateStorage("last_open_date");

	public MyBoolStorage first_open = new MyBoolStorage("first_open", true);
	public MyDateStorage latest_dingyue_date = new MyDateStorage("latest_dingyue_date");

	public MyBoolStorage restored_once = new MyBoolStorage("restored_once", false);
	public MyBoolStorage purchased_once = new MyBoolStorage("purchased_once", false);
	public MyIntStorage story_finished_cnt = new MyIntStorage("story_finished_cnt", 0);

	public MyBoolStorage nightmode_on = new MyBoolStorage("nightmode", true);

	/// <summary>
	/// Counts completed rewarded videos; its parity picks which ad network is tried first.
	/// </summary>
	public MyIntStorage video_ads_cnt = new MyIntStorage("video_ads_cnt", 0);
	public MyIntStorage guess_level_cnt = new MyIntStorage("guess_level_cnt", 0);


	private static MyGameSetting instance_ = null;
	public static MyGameSetting instance {
		get {
			if (instance_ == null) {
				instance_ = new MyGameSetting();
			}
			return instance_;
		}
	}
}

/// <summary>
/// Stores a DateTime as its Ticks count, written as a decimal string.
/// </summary>
public class MyDateStorage {
	public System.DateTime Date {
		get {
			string date_str = PlayerPrefs.GetString (date_key, "-1");
			// A missing key reads as two years before now, which never falls on the current day,
			// so an unset date behaves as long past.
			if (date_str == "-1") {
				return System.DateTime.Now.AddYears(-2);
			}
			try {
				long a = long.Parse(date_str);
				System.DateTime date = new System.DateTime(a);
				return date;
			} catch (System.Exception) {
				PlayerPrefs.SetString(date_key, "-1");
				return System.DateTime.Now.AddYears(-2);
			}
		}
		set {
			long time = value.Ticks;
			string date_str = time.ToString();
			PlayerPrefs.SetString(date_key, date_str);
		}
	}

	private string date_key;
	public MyDateStorage(string key) {
		date_key = key;
	}
}

/// <summary>
/// Stored as the int 1 or 0; any other stored int reads as false.
/// </summary>
public class MyBoolStorage {
	public bool isTrue {
		get {
			int a = PlayerPrefs.GetInt(bool_key, default_value ? 1 : 0);
			if (a == 1) {
				return true;
			} else {
				return false;
			}
		}
		set {
			PlayerPrefs.SetInt(bool_key, value ? 1 : 0);
		}
	}

	private string bool_key;
	private bool default_value;
	public MyBoolStorage(string key, bool default_v) {
		bool_key = key;
		default_value = default_v;
	}
}

public class MyIntStorage {
	public int Value {
		get {
			return PlayerPrefs.GetInt(int_key, default_value);
		}
		// An increment such as Value++ reads the stored key and then writes it back.
		set {
			PlayerPrefs.SetInt(int_key, value);
		}
	}

	private string int_key;
	private int default_value;
	public MyIntStorage(string key, int default_v) {
		int_key = key;
		default_value = default_v;
	}
}
