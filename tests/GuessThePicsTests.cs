/*
 * Drives the picture-guessing puzzle through the command host and checks both what the host prints
 * and the state left behind. The helpers open the puzzle from the category screen, tap letter
 * tiles by the letter they show, read the answer slots as a string, and step through story lines.
 * The static properties look up the screen singletons on every access, so they still point at live
 * objects after the base constructor or a relaunch rebuilds the scene. Progress comes straight
 * from the saved integer under the puzzle key, which defaults to 0 before anything is saved.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GuessThePicsTests : GameTest
{
    static readonly string[] words = { "BAT", "OWL", "SKULL", "GHOST", "GRAVE", "WITCH" };
    static MyGuessThePicsUI ui { get { return MyGuessThePicsUI.instance; } }
    static MyGuessThePics_RealNamesUI slots { get { return MyGuessThePics_RealNamesUI.instance; } }
    static MyGuessThePic_PickableUI tiles { get { return MyGuessThePic_PickableUI.instance; } }
    /// <summary>
    /// This is the saved index of the current picture. The tests below expect 0 on the first
    /// picture and never more than 5, which is the sixth.
    /// </summary>
    static int level { get { return PlayerPrefs.GetInt("guess_the_pics_key", 0); } }

    static string Open()
    {
        // Waits out the launch, taps the puzzle button, then waits for its bundle to load. The
        // first test shows the puzzle screen is still hidden before that last wait.
        return Run("wait 3", "MyStoryCategoryUI.OnGuessThePicsClicked", "wait 2");
    }

    // Taps the first unused tile that shows the letter.
    static string Tap(char c)
    {
        // Only a tile that is still clickable can match, so a repeated letter takes a different
        // tile on each tap. The index goes into the command path, so it must be the tile's
        // position in the same items list the host resolves.
        int i = tiles.items.FindIndex(t => t.CanClick_ && t.Zimu == c.ToString());
        Assert.True(i >= 0, "no tile " + c);
        return Run("MyGuessThePic_PickableUI.items[" + i + "].OnClicked");
    }

    static string Spell(string word)
    {
        // Taps each letter in order and joins what every tap printed. Callers can then search the
        // whole word's output, for example for the right or error sound that follows the last
        // letter.
        return string.Concat(word.Select(Tap));
    }

    static string Slots()
    {
        // Filled slots show their letter and empty slots show an underscore, in slot order. For
        // BAT with only T and then B tapped, this gives "TB_".
        return string.Concat(slots.real_name_items.Select(s => s.Filled ? s.FilledChar() : "_"));
    }

    static string Next(int n)
    {
        string o = "";
        // Each tap is followed by 0.1 s of simulated time. The outputs are joined so a caller can
        // search every line that was shown.
        for (int i = 0; i < n; i++) o += Run("MyGuessThePicsUI.OnNextInfoClicked", "wait 0.1");
        return o;
    }

    [Fact]
    public void CategoryOpensThePuzzleOnceTheBundleIsLoaded()
    {
        // Right after the button tap the puzzle container is still hidden. Only after two more
        // seconds is the loader flag set and the first picture and story line shown.
        Run("wait 3", "MyStoryCategoryUI.OnGuessThePicsClicked");
        Assert.False(ui.Container.gameObject.activeSelf);
        string screen = Run("wait 2");
        Assert.True(MyAppManager.instance.guess_loader_init_flag);
        Assert.True(ui.Container.gameObject.activeSelf);
        Assert.False(MyStoryCategoryUI.instance.Container.gameObject.activeSelf);
        Assert.Contains("pic_texture: 01_bat", screen);
        Assert.Contains("save_info_label: Knock!", screen);
    }

    [Fact]
    public void PictureHasOneSlotAndOneTilePerLetter()
    {
        Open();
        Assert.Equal("01_bat", ui.pic_texture.mainTexture.name);
        Assert.Equal("___", Slots());
        // Sorting the letters makes the check independent of the order the tiles sit in.
        Assert.Equal("ABT", string.Concat(tiles.items.Select(t => t.Zimu).OrderBy(z => z)));
        Assert.All(tiles.items, t => Assert.True(t.gameObject.activeSelf && t.CanClick_));
    }

    [Fact]
    public void TileFillsFirstEmptySlotAndFilledSlotGivesItBack()
    {
        Open();
        // T lands in the first slot even though it is the last letter of BAT, and its tile is
        // hidden. After two taps only one tile is still active.
        Assert.Contains("[sound] Guess_The_Pic_Click_sound", Tap('T'));
        Tap('B');
        Assert.Equal("TB_", Slots());
        Assert.Equal(1, tiles.items.Count(t => t.gameObject.activeSelf));
        // Tapping a filled slot empties it and makes its tile clickable again. The gap stays at
        // index 0, so the next tile fills it instead of slot 2.
        Run("MyGuessThePics_RealNamesUI.real_name_items[0].OnClicked");
        Assert.Equal("_B_", Slots());
        Assert.True(tiles.items.Single(t => t.Zimu == "T").CanClick_);
        Tap('A');
        Assert.Equal("AB_", Slots());
        // Slot 2 is empty, so tapping it changes nothing.
        Run("MyGuessThePics_RealNamesUI.real_name_items[2].OnClicked");
        Assert.Equal("AB_", Slots());
    }

    [Fact]
    public void RightWordUnlocksNextPictureWithInterstitialOnEveryFifthLevel()
    {
        Open();
        AndroidAdMobController ads = AndroidAdMobController.Instance;
        // Loads an interstitial so that solving can show one. The request counter is read
        // afterwards to see whether solving asks for another load.
        ads.TestLoadInterstitial();
        int loads = ads.interstitial_loads_requested;
        string o = Spell("BAT");
        Assert.Contains("[ad] interstitial", o);
        Assert.Contains("[sound] Guess_right_sound", o);
        // Solving at level 0 saves level 1. The next picture appears only after a further short
        // wait.
        Assert.Equal(1, level);
        Assert.Contains("pic_texture: 02_owl", Run("wait 0.2"));
        Assert.Equal("___", Slots());
        Assert.Equal("LOW", string.Concat(tiles.items.Select(t => t.Zimu).OrderBy(z => z)));
        Assert.True(ads.interstitial_loads_requested > loads);
        loads = ads.interstitial_loads_requested;
        // Solving OWL requests no further load, and the interstitial shown on the first solve
        // stays the only one.
        Spell("OWL");
        Assert.Equal(2, level);
        Assert.Equal(loads, ads.interstitial_loads_requested);
        Assert.Equal(1, ads.interstitials_shown);
    }

    [Fact]
    public void ProgressSurvivesARelaunch()
    {
        Open();
        Spell("BAT");
        // Relaunch rebuilds the scene on the same save folder, so the saved level makes Open show
        // the second picture.
        Relaunch();
        Assert.Contains("pic_texture: 02_owl", Open());
    }

    [Fact]
    public void LastPictureStaysSolvedAndATooHighLevelIsClamped()
    {
        // 40 is past the last index. Opening clamps it to 5, the sixth picture, and the clamped
        // value is what is saved.
        PlayerPrefs.SetInt("guess_the_pics_key", 40);
        Assert.Contains("pic_texture: 06_witch", Open());
        Assert.Equal(5, level);
        // Solving the last picture still plays the right sound, but the level stays at 5 and the
        // letters stay in their slots.
        Assert.Contains("[sound] Guess_right_sound", Spell("WITCH"));
        Assert.Equal(5, level);
        Assert.Equal("WITCH", Slots());
    }

    [Fact]
    public void WrongWordEmptiesSlotsAndEverySecondMissOpensHint()
    {
        Open();
        // TAB has the right letters in the wrong order, so it counts as a miss. The slots empty
        // and every tile becomes clickable again.
        Assert.Contains("[sound] Guess_error_sound", Spell("TAB"));
        Assert.Equal("___", Slots());
        Assert.All(tiles.items, t => Assert.True(t.gameObject.activeSelf && t.CanClick_));
        Assert.False(ui.show_hint_trans.gameObject.activeSelf);
        // The second miss opens the hint panel. After it is closed, the third miss does not open
        // it and the fourth miss does.
        Spell("TAB");
        Assert.True(ui.show_hint_trans.gameObject.activeSelf);
        Run("MyGuessThePicsUI.OnCloseHintInfoClicked");
        Spell("TAB");
        Assert.False(ui.show_hint_trans.gameObject.activeSelf);
        Spell("TAB");
        Assert.True(ui.show_hint_trans.gameObject.activeSelf);
    }

    [Fact]
    public void HintIsFreeWhileAdsAreOff()
    {
        // With ads off, the hint button reveals the first letter straight away and never opens the
        // panel. The later letters stay masked as asterisks.
        MyGameSetting.instance.ad_info.isTrue = false;
        Open();
        Assert.Contains("hint_label: HINTS: B**", Run("MyGuessThePicsUI.OnHintInfoClicked", "screen"));
        Assert.False(ui.show_hint_trans.gameObject.activeSelf);
    }

    [Fact]
    public void HintWithAdsOnNeedsTheRewardedAd()
    {
        Open();
        Run("MyGuessThePicsUI.OnHintInfoClicked");
        Assert.True(ui.show_hint_trans.gameObject.activeSelf);
        // Ads are on by default here. The hint label stays empty until a rewarded video has been
        // loaded and shown.
        Assert.Equal("", ui.hint_label.text);
        Assert.Contains("[dialog] Video Ad Not Ready", Run("MyGuessThePicsUI.OnAdShowHintClicked"));
        Assert.Equal("", ui.hint_label.text);
        AndroidAdMobController.Instance.TestLoadRewardedVideo();
        Assert.Contains("[ad] rewarded video", Run("MyGuessThePicsUI.OnAdShowHintClicked"));
        Assert.False(ui.show_hint_trans.gameObject.activeSelf);
        Assert.Equal("HINTS: B**", ui.hint_label.text);
    }

    [Fact]
    public void VipOpensThePurchaseScreen()
    {
        Open();
        // VIP closes the hint panel and, after a second, shows the purchase screen.
        Run("MyGuessThePicsUI.OnHintInfoClicked", "MyGuessThePicsUI.OnVipClicked", "wait 1");
        Assert.False(ui.show_hint_trans.gameObject.activeSelf);
        Assert.True(MYIAPUI.instance.Container.gameObject.activeSelf);
    }

    [Fact]
    public void RestartAsksFirstThenStartsOver()
    {
        Open();
        Spell("BAT");
        // Restart first shows a confirmation. No keeps level 1; Yes resets to 0 and reloads the
        // first picture and the opening story line.
        Run("MyGuessThePicsUI.OnRestartClicked");
        Assert.True(ui.restart_quren_trans.gameObject.activeSelf);
        Run("MyGuessThePicsUI.OnRestartNoClicked");
        Assert.False(ui.restart_quren_trans.gameObject.activeSelf);
        Assert.Equal(1, level);
        string screen = Run("MyGuessThePicsUI.OnRestartClicked", "MyGuessThePicsUI.OnRestartYesClicked", "wait 1");
        Assert.False(ui.restart_quren_trans.gameObject.activeSelf);
        Assert.Equal(0, level);
        Assert.Contains("pic_texture: 01_bat", screen);
        Assert.Contains("save_info_label: Knock!", screen);
        Assert.Equal("___", Slots());
    }

    [Fact]
    public void LeaderboardShowsTheBestLevel()
    {
        Open();
        Spell("BAT");
        // After BAT is solved, the leaderboard reports 2 for total_stars while the saved level is
        // 1.
        Assert.Contains("[leaderboard] total_stars: 2", Run("MyGuessThePicsUI.OnGamecenterClicked"));
        Assert.Equal(2, GooglePlayManager.Instance.best_scores["total_stars"]);
    }

    [Fact]
    public void StoryLinesAdvanceOnTapAndEachChapterEndsWithANotification()
    {
        Open();
        // The first line stays the same through a second of waiting. Four taps of Next reach the
        // line asking the player to solve the riddles.
        Assert.Contains("Knock!", ui.save_info_label.text);
        Run("wait 1");
        Assert.Equal("Knock!", ui.save_info_label.text);
        Assert.Contains("save_info_label: Solve the riddles", Next(4));
        Spell("BAT");
        Spell("OWL");
        // After the second solve, and a wait of just over a second, a new chapter line appears
        // along with the tap panel.
        Assert.Contains("save_info_label: I was captured by IT!", Run("wait 1.1"));
        Assert.True(ui.clicked_info_trans.gameObject.activeSelf);
        // Five more taps end this chapter. The host asks to allow notifications and posts one, and
        // the tap panel closes.
        string o = Next(5) + Run("wait 1.1");
        Assert.Contains("[dialog] Notifications: Allow notifications?", o);
        Assert.Contains("[notification] Guess the pictures: Can you solve more riddles to light up this place?", o);
        Assert.False(ui.clicked_info_trans.gameObject.activeSelf);
        Spell("SKULL");
        Spell("GHOST");
        // After the fourth solve, three taps end the next chapter. The scheduled list then holds
        // exactly one entry, whose message is checked.
        o = Run("wait 0.1") + Next(3) + Run("wait 1.1");
        Assert.Contains("Wow, you are good at this!", o);
        var n = AndroidNotificationManager.Instance.scheduled.Single();
        Assert.Equal("PLEASE HELP ME FIND OUT WHERE I AM!!!", n.message);
    }

    [Fact]
    public void RateOpensTheStore()
    {
        Open();
        // Rating prints a store opening and sets the rate flag.
        Assert.Contains("[store]", Run("MyGuessThePicsUI.Rate"));
        Assert.True(MyGameSetting.instance.rate_info.isTrue);
    }
}
