/*
 * Holds app options set in the inspector, plus rating helpers. NormalRate marks the app as rated
 * and opens its store page. RewardRate opens the store and, if the app is not yet rated, runs a
 * callback only when enough real time has passed by its delayed check.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class MyTimeYMD {
	public int year;
	public int month;
	public int day;
	public MyTimeYMD(int y, int m,int d) {
		year = y;
		month = m;
		day = d;
	}
}

public class MyDebugSettings : MonoBehaviour {
	// Use this for initialization
	void Awake () {
		instance = this;
	}
	public MyTimeYMD show_secret_time = new MyTimeYMD(2017, 2, 24);
	public bool ShowSecret() {
		// True once local time passes the configured day at 05:12:12.
		long t = new System.DateTime (show_secret_time.year, show_secret_time.month, show_secret_time.day, 5, 12, 12).Ticks;
		long tNow = System.DateTime.Now.Ticks;
		if (tNow > t) {
			return true;
		} else {
			return false;
		}
	}

	public MyLanguageType default_language_type = MyLanguageType.ENGLISH;
	public string app_id;
	public bool use_share_function = true;
	public int open_days_flag = 2;


	public void NormalRate() {
		MyGameSetting.instance.rate_info.isTrue = true;
		AndroidNative.OpenAppInStore (app_id);
	}
	public void RewardRate(RateCallBack rate_){
		// Stops any earlier pending check, so only the latest callback can fire.
		StopCoroutine ("OnRateClicked_");
		t1 = System.DateTime.Now.Ticks;
		AndroidNative.OpenAppInStore (app_id);
		if (!MyGameSetting.instance.rate_info.isTrue) {
			rate_call_back = rate_;
			StartCoroutine ("OnRateClicked_");
		}
	}

	private long t1;
	private long t2;
	private RateCallBack rate_call_back;
	private IEnumerator OnRateClicked_() {
		for (int i = 0; i < 30; ++i) {
			yield return null;
		}
		t2 = System.DateTime.Now.Ticks;

		// Ticks are 100 ns, so 50,000,000 ticks is five seconds. The rating counts, and the
		// callback runs, only if more than that passed between opening the store and this check
		// thirty frames later.
		if (t2 - t1 > 50000000) {
			MyGameSetting.instance.rate_info.isTrue = true;
			if (rate_call_back != null) {
				rate_call_back ();
			}
			rate_call_back = null;
		}

	}

	public void OnEmailClicked() {
		Application.OpenURL ("mailto:support@docs.example");
	}

	public static MyDebugSettings instance = null;
}
