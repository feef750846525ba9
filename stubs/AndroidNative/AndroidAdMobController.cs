// Stand-in for the Android Native plugin's AdMob controller: a service with no fill, so nothing loads by itself.
using System;
using SA.Common.Pattern;

public class AndroidAdMobController : Singleton<AndroidAdMobController>
{
	public event Action OnInterstitialLoaded;
	public event Action<int> OnInterstitialFailedLoading;
	public event Action OnInterstitialClosed;
	public event Action OnRewardedVideoLoaded;
	public event Action<int> OnRewardedVideoAdFailedToLoad;
	public event Action<string, int> OnRewarded;
	public event Action OnRewardedVideoAdClosed;

	public int interstitial_loads_requested { get; private set; }
	public int rewarded_video_loads_requested { get; private set; }
	public int interstitials_shown { get; private set; }
	public int rewarded_videos_shown { get; private set; }

	/// <summary>
	/// These do nothing in this stub, unlike the plugin, which passes the unit ids on to AdMob.
	/// </summary>
	public void Init(string banners_unit_id, string interstitials_unit_id) { }
	public void SetBannersUnitID(string unit_id) { }
	public void SetInterstisialsUnitID(string unit_id) { }
	public void SetRewardedVideoAdUnitID(string unit_id) { }

	/// <summary>
	/// Only counts the request here; no loaded event follows, while the plugin asks AdMob for an
	/// ad.
	/// </summary>
	public void LoadInterstitialAd()
	{
		interstitial_loads_requested++;
	}

	public void LoadRewardedVideo()
	{
		rewarded_video_loads_requested++;
	}

	public void ShowInterstitialAd()
	{
		interstitials_shown++;
		Console.WriteLine("[ad] interstitial");
		if (OnInterstitialClosed != null) OnInterstitialClosed();
	}

	// Watched to the end: the reward comes before the close.
	public void ShowRewardedVideo()
	{
		rewarded_videos_shown++;
		Console.WriteLine("[ad] rewarded video");
		if (OnRewarded != null) OnRewarded("reward", 1);
		if (OnRewardedVideoAdClosed != null) OnRewardedVideoAdClosed();
	}

	public void TestLoadInterstitial()
	{
		if (OnInterstitialLoaded != null) OnInterstitialLoaded();
	}

	public void TestLoadRewardedVideo()
	{
		if (OnRewardedVideoLoaded != null) OnRewardedVideoLoaded();
	}
}
