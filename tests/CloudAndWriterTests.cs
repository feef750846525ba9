/*
 * Checks how the game uses its cloud store and story writer: cloud reader and like counts reaching
 * story storage, a once-a-day story bundle download, counts that go again after a failed upload,
 * story notifications and the writer's draft. Each test points AVClient.StoreFile at a JSON file
 * in the save folder, drives the game through Run commands, taps and relaunches, then checks the
 * store's rows, the STORIES folder, the stored story or the printed screen text.
 */
using System;
using System.IO;
using System.Linq;
using AVOSCloud;
using UnityEngine;
using Xunit;

public class CloudAndWriterTests : GameTest
{
    const string Coffee = "Coffee at Nine";

    /// <summary>
    /// Blocks on the query's Result and returns every row of the table in whatever store file the
    /// client points at just then.
    /// </summary>
    static AVObject[] Rows(string table)
    {
        return new AVQuery<AVObject>(table).FindAsync().Result.ToArray();
    }

    /// <summary>
    /// Writes the text to a file of that name in the save folder, replacing any earlier one, and
    /// returns the full path for use as a store file or a bundle URL.
    /// </summary>
    static string File_(string name, string text)
    {
        string path = Path.Combine(save, name);
        File.WriteAllText(path, text);
        return path;
    }

    /// <summary>
    /// Every single quote becomes a double one, so {'a': 1} is stored as {"a": 1}; text that needs
    /// an apostrophe can't pass through here.
    /// </summary>
    static void Cloud(string json)
    {
        AVClient.StoreFile = File_("cloud.json", json.Replace('\'', '"'));
    }

    static MyCurrentShowStoryStorage Story(string name)
    {
        MyCurrentShowStoryStorage s = new MyCurrentShowStoryStorage();
        s.InitStory(name);
        return s;
    }

    static void Finished()
    {
        Assert.Equal(AppStatus.FINISHED, MyAppManager.instance.status);
    }

    [Fact]
    public void DailyPullPutsCloudCountsOnTheCards()
    {
        Cloud("{'ReadersAndLikes': [{'story_name': 'Coffee at Nine', 'readers_cnt': 12, 'likes_cnt': 3}]}");
        Run("wait 3");
        // The counts reach the storage within three seconds of the first launch.
        Assert.Equal(12, Story(Coffee).read_users);
        Assert.Equal(3, Story(Coffee).liked_cnt);
        // The cards were filled before the answer came: the next launch shows it.
        Relaunch();
        Assert.Contains("main_info_ui/story_readers_label: 3012", OpenChat());
    }

    /// <summary>
    /// The bundle file is JSON mapping entry paths to contents: an .asset entry for a MyStorySingle
    /// with one item, plus an empty .jpg entry when jpg is true; Bundle("Attic", true) writes
    /// Attic.b with entries assets/s/Attic.asset and assets/s/Attic.jpg.
    /// </summary>
    static string Bundle(string name, bool jpg)
    {
        return File_(name + ".b", ("{'assets/s/" + name + ".asset': {'type': 'MyStorySingle', 'story_name': '" + name
            + "', 'story_info': '', 'story_catagory': 'SCARY', 'story_type': 'SINGLE', 'items': [{'people': '', 'info': 'Boo.'}]}"
            + (jpg ? ", 'assets/s/" + name + ".jpg': ''}" : "}")).Replace('\'', '"'));
    }

    /// <summary>
    /// Directory.GetFiles throws when save/STORIES doesn't exist, so every call here expects the
    /// folder to be there.
    /// </summary>
    static string[] Stories()
    {
        return Directory.GetFiles(Path.Combine(save, "STORIES")).Select(Path.GetFileName).ToArray();
    }

    [Fact]
    public void OneNewStoryBundleADayIsDownloadedOnALaterLaunchAndShownOnTheNext()
    {
        string good = Bundle("Attic", true);
        string rows = "";
        // The rows are one marked invalid, a name that climbs out of the folder, a bundle that
        // isn't valid JSON, one with no .jpg entry, then two good ones, Attic and Cellar.
        string[][] list = { new[] { "off", good, "false" }, new[] { "../x", good, "true" }, new[] { "bad", File_("bad.b", "{"), "true" },
            new[] { "odd", Bundle("Odd", false), "true" }, new[] { "Attic", good, "true" }, new[] { "Cellar", Bundle("Cellar", true), "true" } };
        // Row 0 becomes {'story_name': 'off', 'story_url': '<path of Attic.b>', 'story_id': 0,
        // 'story_valid': false}; story_id is the row's index.
        for (int i = 0; i < list.Length; i++)
            rows += (i > 0 ? "," : "") + "{'story_name': '" + list[i][0] + "', 'story_url': '" + list[i][1] + "', 'story_id': " + i + ", 'story_valid': " + list[i][2] + "}";
        Cloud("{'MyStories': [" + rows + "]}");
        // The cloud step pauses 4 s after the counts; one wait sees the download through.
        Run("wait 6");
        Finished();
        // The first launch downloads nothing; Attic only shows after the second.
        Assert.Empty(Stories());
        Relaunch();
        Run("wait 6");
        Finished();
        Assert.Equal(new[] { "Attic.assetbundle" }, Stories());
        // Joined to the STORIES folder, "../x" would resolve to save/x.assetbundle, so that file
        // must not exist.
        Assert.False(File.Exists(Path.Combine(save, "x.assetbundle")));
        Relaunch();
        Assert.Contains("story_name_label: Attic", OpenChat());
        // Once a day: not Cellar on the same day.
        Run("wait 3");
        Assert.Equal(new[] { "Attic.assetbundle" }, Stories());
    }

    [Fact]
    public void ALaunchWhoseCloudFailsStillFinishesAndTheNextOnePullsAndDownloads()
    {
        // A store of just "{" is not valid JSON; both launches must still reach FINISHED with it.
        Cloud("{");
        Run("wait 6");
        Finished();
        Relaunch();
        Run("wait 6");
        Finished();
        Assert.Empty(Stories());
        // Neither daily step counted the failed day as done.
        Cloud("{'ReadersAndLikes': [{'story_name': 'Coffee at Nine', 'readers_cnt': 12, 'likes_cnt': 3}],"
            + " 'MyStories': [{'story_name': 'Attic', 'story_url': '" + Bundle("Attic", true) + "', 'story_id': 0, 'story_valid': true}]}");
        // With a readable store the third launch gets both the counts and the Attic bundle.
        Relaunch();
        Run("wait 6");
        Assert.Equal(12, Story(Coffee).read_users);
        Assert.Equal(new[] { "Attic.assetbundle" }, Stories());
    }

    [Fact]
    public void ACountThatFailsToUploadIsNotMarkedSentAndGoesOnTheNextOpen()
    {
        string cloud = Path.Combine(save, "cloud.json");
        AVClient.StoreFile = cloud;
        OpenChat();
        // The query fails.
        AVClient.StoreFile = File_("bad.json", "{");
        // Opening the story while the store can't be read must leave the reader count unsent.
        Run("MyStorySelectUI.main_info_ui.OnClicked", "wait 2");
        Assert.False(Story(Coffee).is_reader_cnt_send);
        // The save fails: a folder reads as an empty store and can't be written.
        AVClient.StoreFile = save;
        Tap(11);
        Run("MyDialogControl.all_dialog_uis[11].OnLikeClicked", "wait 0.1");
        Assert.False(Story(Coffee).liked);
        AVClient.StoreFile = cloud;
        // Back to the list and into the story again with the good store: the count goes this time,
        // leaving one row whose readers_cnt is 1.
        Run("MyDialogControl.OnBackToSelectUIClicked", "wait 1", "MyStorySelectUI.main_info_ui.OnClicked", "wait 1");
        Assert.True(Story(Coffee).is_reader_cnt_send);
        Assert.Equal(1, Rows("ReadersAndLikes").Single().Get<int>("readers_cnt"));
    }

    [Fact]
    public void ReaderCountIsSentOncePerStory()
    {
        AVClient.StoreFile = Path.Combine(save, "cloud.json");
        OpenChat();
        // Opens, leaves and reopens the story in one launch, then opens it again after a relaunch;
        // the store still ends with one row counting one reader.
        Run("MyStorySelectUI.main_info_ui.OnClicked", "wait 1", "MyDialogControl.OnBackToSelectUIClicked", "wait 1",
            "MyStorySelectUI.main_info_ui.OnClicked", "wait 1");
        Assert.True(Story(Coffee).is_reader_cnt_send);
        Relaunch();
        OpenChat();
        Run("MyStorySelectUI.main_info_ui.OnClicked", "wait 1");
        Finished();
        AVObject row = Rows("ReadersAndLikes").Single();
        Assert.Equal(Coffee, row.Get<string>("story_name"));
        Assert.Equal(1, row.Get<int>("readers_cnt"));
        Assert.Equal(1, Story(Coffee).read_users);
    }

    [Fact]
    public void LikeFromTheEndCardEndsInTheRowAndTheStorage()
    {
        Cloud("{'ReadersAndLikes': [{'story_name': 'Coffee at Nine', 'readers_cnt': 12, 'likes_cnt': 3}]}");
        OpenChat();
        Run("MyStorySelectUI.main_info_ui.OnClicked", "wait 2");
        Assert.Contains("_MyDialogItemEndUI(Clone)/liked_cnt_label: 353", Tap(11));
        // The click raises the end card's like label by one at once.
        Assert.Contains("liked_cnt_label: 354", Run("MyDialogControl.all_dialog_uis[11].OnLikeClicked", "screen"));
        Run("wait 0.1");
        Assert.True(Story(Coffee).liked);
        // 4 is the cloud's 3 likes plus this one, in the storage and in the store row alike.
        Assert.Equal(4, Story(Coffee).liked_cnt);
        Assert.Equal(4, Rows("ReadersAndLikes").Single().Get<int>("likes_cnt"));
    }

    [Fact]
    public void StoryNotificationsBringTheNextTwoLinesAndTheDayHint()
    {
        // The same list is read again below, so later asserts see notifications added or replaced
        // since.
        var n = AndroidNotificationManager.Instance.scheduled;
        OpenChat();
        Run("MyStorySelectUI.main_info_ui.OnClicked", "wait 2");
        // 86400 s is one day; the message holds the story's next two lines.
        Assert.Equal("Coffee at Nine: Mia: Hi, is this table taken?\nLeo: It was waiting for you, I think. 86400",
            n.Single().title + ": " + n[0].message + " " + n[0].seconds);
        Tap(10);
        // Tapping item 10 replaces the story's notification with a later line and adds a second
        // one about new stories.
        Assert.Equal(new[] { "Coffee at Nine: She orders two. 86400", "New stories: Your next scary story is waiting. 86400" },
            n.Select(x => x.title + ": " + x.message + " " + x.seconds));
        // The next story, read up to the reading lock: due when the lock ends.
        Run("MyDialogControlBottomUI.OnClicked", "wait 1", "MyStorySelectUI.main_info_ui.OnClicked", "wait 2");
        // Marks every line but the last as read.
        SetLinesRead(MyAd.instance.GetLinesCnt() - 1);
        Run("MyDialogControl.OnNextClicked", "wait 1");
        var next = n.Single(x => x.title == "The Night Shift");
        Assert.Equal("Nurse Kim: Ward six, who is this?\nCaller: I am in bed twelve. I am cold.", next.message);
        Assert.InRange(next.seconds, 290, 300);
    }

    [Fact]
    public void GuessChapterAsksLeaveAndSchedulesItsLastLine()
    {
        var n = AndroidNotificationManager.Instance.scheduled;
        PlayerPrefs.SetInt("guess_the_pics_key", 2);
        string s = Run("wait 3", "MyStoryCategoryUI.OnGuessThePicsClicked", "wait 2");
        // Five steps through the chapter's info, half a second apart, their screen text gathered
        // in s.
        for (int i = 0; i < 5; i++) s += Run("MyGuessThePicsUI.OnNextInfoClicked", "wait 0.5");
        // The permission dialog may show in any earlier output as well, since s holds them all.
        Assert.Contains("[dialog] Notifications: Allow notifications?", s + Run("wait 1"));
        Assert.Equal("Guess the pictures: Can you solve more riddles to light up this place? 86400",
            n.Single().title + ": " + n[0].message + " " + n[0].seconds);
    }

    [Fact]
    public void WriterKeepsTheDraftSendsItAndDeletesIt()
    {
        AVClient.StoreFile = Path.Combine(save, "cloud.json");
        // Types a title and body into a new draft and leaves the writer without sending, which
        // must return to the category screen.
        Run("wait 3", "MyStoryCategoryUI.OnWriteClicked", "wait 1", "set MyWriteStoryUI.title_input.value My Tale",
            "set MyWriteStoryUI.content_input.value It was dark.", "MyWriteStoryUI.OnBackClicked", "wait 1");
        Assert.True(MyStoryCategoryUI.instance.Container.gameObject.activeSelf);
        Relaunch();
        string s = Run("wait 3", "MyStoryCategoryUI.OnWriteClicked", "wait 1");
        Assert.Contains("title_input/label: My Tale", s);
        Assert.Equal("It was dark.", MyWriteStoryUI.instance.content_input.value);
        // Sent at once: in the store file before the run could end.
        Run("MyWriteStoryUI.OnSendStoryClicked");
        Assert.Contains("It was dark.", File.ReadAllText(Path.Combine(save, "cloud.json")));
        // The sent draft is now a WriteStories row in the store.
        Assert.Equal("My Tale|It was dark.", Rows("WriteStories")[0].Get<string>("title") + "|" + Rows("WriteStories")[0].Get<string>("content"));
        Run("MyWriteStoryUI.OnDeleteStoriesClicked");
        Assert.True(MyWriteStoryUI.instance.delete_queren_ui.gameObject.activeSelf);
        // Confirming empties the draft: the inputs show "Story Name" and "Story Content" again and
        // the stored draft is no longer valid.
        s = Run("MyWriteStoryUI.OnQuerenDeleteStories", "wait 0.5");
        Assert.Contains("title_input/label: Story Name", s);
        Assert.Contains("content_label: Story Content", s);
        Assert.False(MyWriteLittleStory_Cunchu.GetCurrentWritingStory().valid);
        // Leaving now closes the writer and shows the category screen.
        Run("MyWriteStoryUI.OnBackClicked", "wait 1");
        Assert.False(MyWriteStoryUI.instance.Container.gameObject.activeSelf);
        Assert.True(MyStoryCategoryUI.instance.Container.gameObject.activeSelf);
    }
}
