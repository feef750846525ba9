/*
 * Each test drives the running game through typed command strings passed to Run (waits, public
 * handler calls, "set" and "screen"). It then checks the shared singletons: settings flags and
 * dates, which containers are active, the ad controllers' counters, and tagged output lines such
 * as "[store]", "[url]", "[ad]" and "[dialog]". Relaunch restarts the game so startup logic runs
 * again against dates the test has just edited. Each test starts with a three-second wait before
 * checking anything.
 */
using System;
using System.Threading;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class StartTests : GameTest
{
    static MyGameSetting Set { get { return MyGameSetting.instance; } }
    static AndroidAdMobController AdMob { get { return AndroidAdMobController.Instance; } }
    /// <summary>
    /// Reads activeSelf rather than activeInHierarchy, so a child panel counts as on even while its
    /// parent container is hidden.
    /// </summary>
    static bool On(Transform t) { return t.gameObject.activeSelf; }

    [Fact]
    public void FirstOpenRecordsTheDatesAndALaterDayAsksForARating()
    {
        Run("wait 3");
        // After the first launch the stored first_open flag is cleared, while MyAd keeps its own
        // first_open true for that session.
        Assert.False(Set.first_open.isTrue);
        Assert.True(MyAd.instance.first_open);
        Assert.Equal(DateTime.Today, Set.first_open_date.Date.Date);
        Assert.Equal(DateTime.Today, Set.last_open_date.Date.Date);
        Assert.False(On(MyRateUI.instance.Container));
        Assert.False(On(MyFirstUI.instance.Container));

        // Backdating gives a first open two days ago and a last open yesterday; the relaunch must
        // then stamp last_open_date with today and show the rating prompt.
        Set.first_open_date.Date = DateTime.Now.AddDays(-2);
        Set.last_open_date.Date = DateTime.Now.AddDays(-1);
        Relaunch();
        Run("wait 3");
        Assert.False(MyAd.instance.first_open);
        Assert.Equal(DateTime.Today, Set.last_open_date.Date.Date);
        Assert.True(On(MyRateUI.instance.Container));
    }

    // Each case: hours since the first open, days since the last open, already rated.
    [Theory]
    [InlineData(48, 0, false)]
    [InlineData(6, 1, false)]
    [InlineData(48, 1, true)]
    public void NoRatingPromptOnTheSameDaySoonAfterTheFirstOpenOrOnceRated(int hours, int days, bool rated)
    {
        Run("wait 3");
        Set.first_open_date.Date = DateTime.Now.AddHours(-hours);
        DateTime last = DateTime.Now.AddDays(-days);
        Set.last_open_date.Date = last;
        Set.rate_info.isTrue = rated;
        Relaunch();
        Run("wait 3");
        Assert.False(On(MyRateUI.instance.Container));
        // last_open_date is rewritten only when the day changed: with days 0 the stored value
        // still equals last, and with days 1 it was replaced by today.
        Assert.Equal(days == 0, Set.last_open_date.Date == last);
    }

    [Fact]
    public void CategoryButtonsWork()
    {
        Run("wait 3");
        // The music button toggles music and sound effects together, and the "screen" command
        // appends the sprite state to the returned output.
        string o = Run("MyStoryCategoryUI.OnMusicClicked", "screen");
        Assert.Contains("[music] stop", o);
        Assert.Contains("music_sprite: pause", o);
        Assert.False(Set.music_info.isTrue || Set.sound_effects_info.isTrue);
        o = Run("MyStoryCategoryUI.OnMusicClicked", "screen");
        Assert.Contains("music_sprite: start", o);
        Assert.True(Set.music_info.isTrue && Set.sound_effects_info.isTrue);

        // Run takes several commands in one call and returns their combined output, so both the
        // store link and the mail link appear in o.
        o = Run("MyStoryCategoryUI.OnEmailClicked", "MyStoryCategoryUI.OnRateClicked");
        Assert.Contains("[store] docs.example.app", o);
        Assert.Contains("[url] mailto:support@docs.example", o);
        Assert.True(Set.rate_info.isTrue);
        o = Run("MyTermAndHelpUI.OnPrivacyClicked", "MyTermAndHelpUI.OnHelpClicked");
        Assert.Contains("[url] http://docs.example/privacy.html", o);
        Assert.Contains("[url] http://docs.example/help.html", o);

        Run("MyTermAndHelpUI.SetSettingLabel Night");
        Assert.Equal("Night", MyTermAndHelpUI.instance.setting_label.text);

        Run("MyStoryCategoryUI.OnVipClicked", "wait 1");
        MYIAPUI iap = MYIAPUI.instance;
        Assert.True(On(iap.Container));
        Assert.False(On(iap.next_story_trans) || On(iap.ad_trans));
    }

    [Fact]
    public void TypedCommandsReachPublicHandlersAndValuesOnly()
    {
        Run("wait 3");
        // Run refuses private members: setting a private field throws MissingMemberException, and
        // calling a non-public handler throws MissingMethodException.
        Assert.Throws<MissingMemberException>(() => Run("set MyAd._RewardedVideoLoaded True"));
        Assert.Throws<MissingMethodException>(() => Run("MyAd.HandleShowResult Finished"));
    }

    [Fact]
    public void ScreenNamesTheShownScreensAndPanels()
    {
        string s = Run("wait 3", "MyStoryCategoryUI.OnVipClicked", "wait 1");
        // The trailing newline anchors the whole path, so the match cannot come from a longer line
        // such as the Buying_trans one.
        Assert.Contains("panel MYIAPUI/Container\n", s);
        Assert.DoesNotContain("Buying_trans", s);
        Assert.Contains("panel MYIAPUI/Container/Buying_trans\n", Run("MYIAPUI.OnWeekClicked", "screen"));
    }

    [Fact]
    public void RatingClosesOnlyAfterMoreThanFiveSecondsAway()
    {
        Run("wait 3", "MyRateUI.Open");
        // A Rate followed by only one second of game time leaves the prompt open and rate_info
        // unset.
        Assert.Contains("[store]", Run("MyRateUI.Rate", "wait 1"));
        Assert.True(On(MyRateUI.instance.Container));
        Assert.False(Set.rate_info.isTrue);

        Run("MyRateUI.Rate");
        // Thread.Sleep spends 5.5 seconds of real time, which crosses the five-second threshold
        // named in the test.
        Thread.Sleep(5500);
        Run("wait 1");
        Assert.False(On(MyRateUI.instance.Container));
        Assert.True(Set.rate_info.isTrue);
    }

    [Fact]
    public void PurchaseScreenShowsTheBuyingPanelAndClosesWithOneInterstitial()
    {
        Run("wait 3");
        MYIAPUI iap = MYIAPUI.instance;
        // Each purchase button shows Buying_trans, but only closing after Week requests one extra
        // interstitial load.
        foreach (string b in new[] { "Week", "Month", "Year", "Restore" })
        {
            Run("MYIAPUI.OpenLess");
            Assert.False(On(iap.Buying_trans) || On(iap.hint_trans));
            Run("MYIAPUI.On" + b + "Clicked");
            Assert.True(On(iap.Buying_trans));
            int loads = AdMob.interstitial_loads_requested;
            Run("MYIAPUI.Close", "wait 1");
            Assert.False(On(iap.Container) || On(iap.Buying_trans));
            Assert.Equal(b == "Week" ? loads + 1 : loads, AdMob.interstitial_loads_requested);
        }
        // Once purchased_once is set, OpenLess also shows hint_trans.
        Set.purchased_once.isTrue = true;
        Run("MYIAPUI.OpenLess");
        Assert.True(On(iap.hint_trans));
    }

    [Fact]
    public void LoadingCoversTheSwapAndLoadUI_WaitsForCbFinished()
    {
        // Timeline: at 0.2 s the cover and the category screen are both on, at 0.4 s the select
        // screen has replaced the category under the cover, and by 0.8 s the cover is gone.
        Run("wait 3", "MyStoryCategoryUI.OnChatClicked", "wait 0.2");
        Transform cover = MyLoadingUI.instance.Container;
        Assert.True(On(cover) && On(MyStoryCategoryUI.instance.Container));
        Run("wait 0.2");
        Assert.False(On(MyStoryCategoryUI.instance.Container));
        Assert.True(On(MyStorySelectUI.instance.Container) && On(cover));
        Run("wait 0.4");
        Assert.False(On(cover));

        int calls = 0;
        // LoadUI_ runs the callback exactly once, yet the cover stays up until cb_finished is set.
        MyLoadingUI.instance.LoadUI_(() => calls++);
        Run("wait 3");
        Assert.Equal(1, calls);
        Assert.True(On(cover));
        MyLoadingUI.instance.cb_finished = true;
        Run("wait 1");
        Assert.False(On(cover));
    }

    [Fact]
    public void InterstitialOnlyWhileAdInfoIsOnAndNoneAfterAnAdWasShown()
    {
        Run("wait 3");
        AdMob.TestLoadInterstitial();
        // The _2 variant shows nothing even though an interstitial is loaded.
        Run("MyAd.JudgeAndShowAdmobInterstitial_2");
        Assert.Equal(0, AdMob.interstitials_shown);
        // With ad_info off, ShowAdmobInterstitial neither shows an ad nor requests a new load.
        Set.ad_info.isTrue = false;
        int loads = AdMob.interstitial_loads_requested;
        Run("MyAd.ShowAdmobInterstitial");
        Assert.Equal(0, AdMob.interstitials_shown);
        Assert.Equal(loads, AdMob.interstitial_loads_requested);
        Set.ad_info.isTrue = true;
        // The interstitial loaded earlier is still unused, so this call shows it; the reload and
        // second call that follow leave the shown count at 1.
        Assert.Contains("[ad] interstitial", Run("MyAd.JudgeAndShowAdmobInterstitial"));
        AdMob.TestLoadInterstitial();
        Run("MyAd.JudgeAndShowAdmobInterstitial");
        Assert.Equal(1, AdMob.interstitials_shown);
    }

    [Fact]
    public void RewardedVideoAlternatesBetweenAdMobAndUnityAds()
    {
        Run("wait 3");
        int rewards = 0;
        // Trace: the count is 0 at the first show, so AdMob plays and Unity stays ready, and the
        // count becomes 1. With the count at 1, Unity plays and clears test_ready, AdMob's fresh
        // video stays loaded, and the count becomes 2.
        for (int i = 0; i < 2; i++)
        {
            AdMob.TestLoadRewardedVideo();
            Advertisement.test_ready = true;
            MyAd.instance.ShowRewardedAd(() => rewards++);
            Assert.Equal(i + 1, rewards);
            Assert.Equal(1, AdMob.rewarded_videos_shown);
            Assert.Equal(i == 0, Advertisement.test_ready);
            Assert.Equal(i + 1, Set.video_ads_cnt.Value);
        }
        // Odd: Unity Ads is not ready and the AdMob video left loaded stands in; even: the reverse.
        Set.video_ads_cnt.Value++;
        // The count is 3 here, and this show raises it to 4, so the next call takes the even
        // branch with only Unity ready.
        MyAd.instance.ShowRewardedAd(() => rewards++);
        Assert.Equal(2, AdMob.rewarded_videos_shown);
        Advertisement.test_ready = true;
        MyAd.instance.ShowRewardedAd(() => rewards++);
        Assert.False(Advertisement.test_ready);
        Assert.Equal(4, rewards);
        // Neither has one, with either count: the dialog and no reward.
        Assert.Contains("[dialog] Video Ad Not Ready", Run("MYIAPUI.OnAdClicked"));
        Set.video_ads_cnt.Value++;
        Assert.Contains("[dialog] Video Ad Not Ready", Run("MYIAPUI.OnAdClicked"));
        // Neither failed request moved latest_lock_date into the last year.
        Assert.True(Set.latest_lock_date.Date < DateTime.Now.AddYears(-1));
    }

    [Fact]
    public void TypedTapsOpenEveryScreenOfTheCategoryScreen()
    {
        // Each category button opens its screen. Relaunch returns to the category screen before
        // the next button, and the screen dump tags elements as label, texture or panel with their
        // paths.
        Run("wait 3", "MyStoryCategoryUI.OnChatClicked", "wait 1", "MyStorySelectUI.main_info_ui.OnClicked", "wait 2");
        Assert.Contains("label MyDialogControl/Container/dialog_parent", Run("MyDialogControl.OnNextClicked", "wait 1"));
        Relaunch();
        Assert.Contains("MyShortStorySelectUI/Container/items_parent", Run("wait 3", "MyStoryCategoryUI.OnScaryClicked", "wait 3"));
        Relaunch();
        Assert.Contains("label MyWriteStoryUI/Container", Run("wait 3", "MyStoryCategoryUI.OnWriteClicked", "wait 1"));
        Relaunch();
        Assert.Contains("texture MyGuessThePicsUI/Container/pic_texture", Run("wait 3", "MyStoryCategoryUI.OnGuessThePicsClicked", "wait 3"));
    }
}
