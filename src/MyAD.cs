/*
 * Wraps two ad networks: AdMob through AndroidAdMobController for interstitial and rewarded video,
 * and Unity Ads for rewarded video. Start sets the unit IDs, attaches handlers and preloads both
 * AdMob formats. A failed load retries after five seconds, a closed ad triggers a new load, and
 * the loaded flags record what is ready to show. ShowRewardedAd holds the caller's callback until
 * a completed view from either network runs it once. It then raises the persisted video counter,
 * which decides the network tried first next time. Interstitials are gated by the stored ad
 * setting and, in the Judge variants, by what has already been shown.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SA.Common.Pattern;
using UnityEngine.Advertisements;

public class MyAd : MonoBehaviour {

	/// <summary>
	/// Set in Awake so other scripts can reach the component; if more than one instance wakes, the
	/// last one wins.
	/// </summary>
	public static MyAd instance = null;

	/// <summary>
	/// Pending reward action from ShowRewardedAd; it is run and cleared on the first completed
	/// view, so one request rewards at most once.
	/// </summary>
	private MYAD_CALLBACK ad_callback;

	// Use this for initialization
	void Awake () {
		instance = this;
	}
	
	public string admob_banner_id_android;
	public string admob_chaye_id_android;
	public string admob_video_id_android;
	private GoogleMobileAdBanner Banner;

	private bool _RewardedVideoLoaded = false;
	private bool _InterstitialLoaded = false;

	public bool initial = true;
	/// <summary>
	/// These two flags are only ever set to true here, so once either is set,
	/// JudgeAndShowAdmobInterstitial shows nothing more while this component lives.
	/// </summary>
	private bool showed_chaye_ad = false;
	private bool showed_video_ad = false;
	public bool first_open;

	// Use this for initialization
	void Start () {
		Advertisement.IsReady ("rewardedVideo");
		AndroidAdMobController.Instance.Init( admob_banner_id_android , admob_chaye_id_android);
		AndroidAdMobController.Instance.SetBannersUnitID(admob_banner_id_android);

		AndroidAdMobController.Instance.SetInterstisialsUnitID(admob_chaye_id_android);
		AndroidAdMobController.Instance.SetRewardedVideoAdUnitID(admob_video_id_android);

		// Handlers are attached before the first loads are requested, so the results of those
		// loads reach them.
		AndroidAdMobController.Instance.OnInterstitialClosed +=	OnInterstitialClosed;
		AndroidAdMobController.Instance.OnInterstitialLoaded += OnInterstitialLoaded;
		AndroidAdMobController.Instance.OnInterstitialFailedLoading += OnInterstitialFailedLoading;


		AndroidAdMobController.Instance.OnRewarded += OnRewarded;
		AndroidAdMobController.Instance.OnRewardedVideoAdFailedToLoad += OnRewardedVideoAdFailedToLoad;
		AndroidAdMobController.Instance.OnRewardedVideoLoaded += OnRewardedVideoLoaded;
		AndroidAdMobController.Instance.OnRewardedVideoAdClosed += OnRewardedVideoAdClosed;

		AndroidAdMobController.Instance.LoadInterstitialAd ();
		AndroidAdMobController.Instance.LoadRewardedVideo ();
	}

	private void OnInterstitialFailedLoading(int t){
		Debug.Log ("OnInterstitialFailedLoading");
		// Retries through a coroutine after five seconds; each failed retry schedules another, so
		// loading keeps retrying every five seconds.
		StartCoroutine ("OnInterstitialFailedLoading_");
	}

	private IEnumerator OnInterstitialFailedLoading_(){
		yield return new WaitForSeconds (5f);
		AndroidAdMobController.Instance.LoadInterstitialAd ();
	}

	void OnInterstitialLoaded () {
		_InterstitialLoaded = true;
		Debug.Log ("OnInterstitialLoaded");
	}

	private void OnInterstitialClosed() {
		showed_chaye_ad = true;
		AndroidAdMobController.Instance.LoadInterstitialAd ();
	}

	void OnRewarded (string str, int i) {
		Debug.Log ("OnRewarded");
		if (ad_callback != null) {
			ad_callback ();
			ad_callback = null;
		}
		showed_video_ad = true;
		// Each completed AdMob reward increments the persisted count, which flips the network
		// ShowRewardedAd tries first.
		MyGameSetting.instance.video_ads_cnt.Value++;
		AndroidAdMobController.Instance.LoadRewardedVideo();
	}

	void OnRewardedVideoAdFailedToLoad (int i) {
		Debug.Log ("OnRewardedVideoAdFailedToLoad:" + i);
		StartCoroutine ("OnRewardedVideoAdFailedToLoad_");
	}

	private IEnumerator OnRewardedVideoAdFailedToLoad_(){
		yield return new WaitForSeconds (5f);
		AndroidAdMobController.Instance.LoadRewardedVideo();
	}

	void OnRewardedVideoLoaded () {
		Debug.Log ("OnRewardedVideoLoaded");
		_RewardedVideoLoaded = true;
	}

	void OnRewardedVideoAdClosed () {
		Debug.Log ("OnRewardedVideoAdClosed");
		AndroidAdMobController.Instance.LoadRewardedVideo();
	}

	/// <summary>
	/// Does nothing when the stored ad_info flag is false. The loaded flag is cleared right after
	/// showing, so a second call waits for OnInterstitialLoaded. A load is requested either way, so
	/// a call made before the ad is ready still starts one.
	/// </summary>
	public void ShowAdmobInterstitial() {
		if (MyGameSetting.instance.ad_info.isTrue) {
			if (_InterstitialLoaded) {
				AndroidAdMobController.Instance.ShowInterstitialAd ();
				_InterstitialLoaded = false;
			}

			AndroidAdMobController.Instance.LoadInterstitialAd ();
		}
	}

	public void JudgeAndShowAdmobInterstitial() {
		if (!showed_chaye_ad && !showed_video_ad) {
			ShowAdmobInterstitial ();
		}
	}

	/// <summary>
	/// Adds a check on the public first_open field before the session checks in
	/// JudgeAndShowAdmobInterstitial.
	/// </summary>
	public void JudgeAndShowAdmobInterstitial_2() {
		if (!first_open) {
			JudgeAndShowAdmobInterstitial();
		}
	}

	/// <summary>
	/// The network choice alternates with the persisted count: an even count tries AdMob and falls
	/// back to Unity Ads, and an odd count does the reverse. E.g. with count 0 and no AdMob video
	/// loaded, a video is requested and Unity Ads plays if ready; a finished view makes the count
	/// 1, so the next call prefers Unity Ads.
	/// </summary>
	public void ShowRewardedAd(MYAD_CALLBACK ad_cbk){

		ad_callback = ad_cbk;

		if (MyGameSetting.instance.video_ads_cnt.Value % 2 == 0) {//admob
			if (_RewardedVideoLoaded) {
				AndroidAdMobController.Instance.ShowRewardedVideo();
				_RewardedVideoLoaded = false;
			} else {
				// Requests an AdMob video for a later call before falling back to Unity Ads.
				AndroidAdMobController.Instance.LoadRewardedVideo();
				if (Advertisement.IsReady ("rewardedVideo")) {
					var options = new ShowOptions { resultCallback = HandleShowResult };
					Advertisement.Show("rewardedVideo", options);
				}  else {
					AndroidMessage message = AndroidMessage.Create("Video Ad Not Ready", "Please try again later.");
				}
			}
		} else {//unity
			if (Advertisement.IsReady ("rewardedVideo")) {
				var options = new ShowOptions { resultCallback = HandleShowResult };
				Advertisement.Show("rewardedVideo", options);
			}  else if (_RewardedVideoLoaded) {
				AndroidAdMobController.Instance.ShowRewardedVideo();
				_RewardedVideoLoaded = false;
			} else {
				AndroidAdMobController.Instance.LoadRewardedVideo();
				AndroidMessage message = AndroidMessage.Create("Video Ad Not Ready", "Please try again later.");
			}
		}
	}

	/// <summary>
	/// Only Finished grants the reward: the callback runs once, is cleared and the counter rises.
	/// Skipped and Failed leave the callback stored, so a later completed view from either network
	/// can still run it.
	/// </summary>
	private void HandleShowResult(ShowResult result)
	{
		switch (result)
		{
		case ShowResult.Finished:
			Debug.Log("The ad was successfully shown.");
			showed_video_ad = true;
			if (ad_callback != null) {
				ad_callback();
			}
			ad_callback = null;
			MyGameSetting.instance.video_ads_cnt.Value++;
			break;
		case ShowResult.Skipped:
			Debug.Log("The ad was skipped before reaching the end.");
			break;
		case ShowResult.Failed:
			Debug.LogError("The ad failed to be shown.");
			break;
		}
	}

	/// <summary>
	/// Returns 100 only when the first and last open dates fall on the same calendar day, at most
	/// two stories are finished and initial is true; every other case returns 50. E.g. first and
	/// last open today with one story finished gives 100, or 50 once initial is false.
	/// </summary>
	public int GetLinesCnt() {
		System.DateTime first_date = MyGameSetting.instance.first_open_date.Date;
		System.DateTime last_date = MyGameSetting.instance.last_open_date.Date;
		if (first_date.Year == last_date.Year && first_date.Month == last_date.Month && first_date.Day == last_date.Day) {
			if (MyGameSetting.instance.story_finished_cnt.Value <= 2) {
				if (initial) {
					return 100;
				} else {
					return 50;
				}
			}
		}
		return 50;
	}

}
