/*
 * Exercises the chat story reader and its card browser: loading and sorting stories, filtering
 * cards, reading line by line, series episodes, the reading lock and saved positions. Private
 * reads a field by name so tests can check the reader's bubble list and each bubble's side without
 * public accessors. OpenCard walks the story ring from its first node to a named story, puts that
 * node on the middle card, and opens it.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class ReaderTests : GameTest
{
    static T Private<T>(object o, string field)
    {
        // Walks up the base types because GetField with NonPublic does not return private fields
        // declared in a base class. If no type declares the field, the method returns the default
        // value.
        for (System.Type t = o.GetType(); t != null; t = t.BaseType)
        {
            FieldInfo f = t.GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
            if (f != null) return (T)f.GetValue(o);
        }
        return default(T);
    }

    static List<MyDialogItemUI> Bubbles()
    {
        return Private<List<MyDialogItemUI>>(MyDialogControl.instance, "all_dialog_uis");
    }

    /// <summary>
    /// Opens the chat browser and the story of the card that shows the given name.
    /// </summary>
    static void OpenCard(string name)
    {
        OpenChat();
        // Precondition: the name must be one of the loaded stories, because the list is a ring and
        // the walk only stops on a match.
        MyStoryNode n = MyAllStoryLoader.instance.FIRST_NODE;
        while (n.story.story_name != name) n = n.next;
        MyStorySelectUI.instance.main_info_ui.story_node = n;
        Run("MyStorySelectUI.main_info_ui.OnClicked", "wait 2");
    }

    [Fact]
    public void LaunchLoadsSortedStoriesAndALaterLaunchResumesTheLastStory()
    {
        // Stories load sorted by name into a ring of three, so the third node's next is the first
        // node again.
        string screen = Run("wait 3");
        Assert.Contains("music_sprite: start", screen);
        MyStoryNode first = MyAllStoryLoader.instance.FIRST_NODE;
        Assert.Equal(new[] { "Coffee at Nine", "The Night Shift", "The Well" },
            new[] { first.story.story_name, first.next.story.story_name, first.next.next.story.story_name });
        Assert.Same(first, first.next.next.next);

        OpenCard("The Night Shift");
        // After two taps in The Night Shift, a relaunch moves that story to the front and reopens
        // it without showing the category screen. Three bubbles are shown, and the progress bar is
        // 2/11 of the panel height, truncated to an int.
        Tap(2);
        Relaunch();
        screen = Run("wait 4");
        Assert.Equal("The Night Shift", MyAllStoryLoader.instance.FIRST_NODE.story.story_name);
        Assert.False(MyStoryCategoryUI.instance.Container.gameObject.activeSelf);
        Assert.Contains("dialog_info: 3 a.m. The phone on the empty ward rings.", screen);
        Assert.Contains("dialog_info: Ward six, who is this?", screen);
        Assert.Equal(3, Bubbles().Count);
        Assert.Equal((int)(2f / 11f * MyJinDuUI.instance.panel.height), MyJinDuUI.instance.left_jindu_sprite.height);
    }

    [Fact]
    public void CardBrowserFiltersNewAndReadingAndSaysWhenAListIsEmpty()
    {
        // With nothing started, Reading shows a dialog. After Coffee at Nine is opened and left,
        // it becomes the only reading card, a ring of one, at 9%.
        OpenChat();
        Assert.Contains("[dialog] No Reading Stories!", Run("MyStorySelectUI.OnReadingClicked", "wait 1"));
        Run("MyStorySelectUI.main_info_ui.OnClicked", "wait 2", "MyDialogControl.OnBackToSelectUIClicked", "wait 1");
        string screen = Run("MyStorySelectUI.OnReadingClicked", "wait 1");
        Assert.Contains("main_info_ui/story_name_label: Coffee at Nine", screen);
        Assert.Contains("main_info_ui/jindu_label: 9%", screen);
        Assert.Same(MyStorySelectUI.instance.main_info_ui.story_node, MyStorySelectUI.instance.main_info_ui.story_node.next);
        // New leaves out the started story, so the other two form the list.
        Run("MyStorySelectUI.OnNewClicked", "wait 1");
        Assert.Equal("The Night Shift", MyStorySelectUI.instance.main_info_ui.story_node.story.story_name);
        Assert.Equal("The Well", MyStorySelectUI.instance.main_info_ui.story_node.next.story.story_name);
        screen = Run("MyStorySelectUI.OnAllClicked", "wait 1");
        Assert.Contains("slide_info_ui_top/part_label: ep. 1 of 2", screen);
        Assert.Contains("slide_info_ui_down/story_readers_label: 3000", screen);
    }

    [Fact]
    public void DraggingAScreenUpBringsTheNextCardToTheMiddle()
    {
        // Widens the main widget to 576 before dragging 1400 upwards. The card nearest y = 0 is
        // then taken as the middle one.
        Run("wait 3", "set MyStorySelectUI.main_widget_ui.width 576", "MyStoryCategoryUI.OnChatClicked", "wait 1", "drag 1400", "wait 0.5");
        MyStoryInfoUI[] cards = { MyStorySelectUI.instance.main_info_ui, MyStorySelectUI.instance.slide_info_ui_top, MyStorySelectUI.instance.slide_info_ui_down };
        MyStoryInfoUI middle = cards.OrderBy(c => Mathf.Abs(c.transform.localPosition.y)).First();
        Assert.Equal("The Night Shift", middle.story_node.story.story_name);
    }

    [Fact]
    public void ReadingShowsABubbleATapOnItsSideThenTheEndCardAndTheNextStory()
    {
        OpenCard("Coffee at Nine");
        Assert.True(MyMusic.instance.love_music.isPlaying);
        Assert.Single(Bubbles());
        // The first line is centred and later lines take a side by speaker. After three taps the
        // sides run centre, left, right, left.
        Tap(3);
        Assert.Equal(new[] { MyDialogItemUIShowType.CENTER, MyDialogItemUIShowType.LEFT, MyDialogItemUIShowType.RIGHT, MyDialogItemUIShowType.LEFT },
            Bubbles().Select(b => Private<MyDialogItemUIShowType>(b, "show_type")));
        // Seven more taps reach the end card and the next-story bar. The current story name is
        // then cleared.
        string printed = Tap(7);
        Assert.Contains("_MyDialogItemEndUI(Clone)/liked_cnt_label: 350", printed);
        Assert.Contains("MyDialogControlBottomUI/Container/story_name: The Night Shift", printed);
        Assert.Equal(12, Bubbles().Count);
        Assert.Equal(string.Empty, MyCurrentShowStory.instance.mcsss.cur_story_name);

        // Tapping the bar returns to the browser with the next story in the middle and the
        // finished one above it at 100%. The reader's bubbles are put away.
        printed = Run("MyDialogControlBottomUI.OnClicked", "wait 1");
        Assert.Contains("main_info_ui/story_name_label: The Night Shift", printed);
        Assert.Contains("slide_info_ui_top/jindu_label: 100%", printed);
        Assert.Equal(0, Active(MyDialogControl.instance.dialog_parent));
    }

    [Fact]
    public void TheEpisodeListOpensAnEpisodeWhoseEndOffersTheNextOne()
    {
        // Opening episode one of The Well from the list sets the current name to that part and
        // plays the scary music. Five taps move on to part 2.
        Run("wait 3", "MyStoryCategoryUI.OnChatClicked", "wait 1", "MyStorySelectUI.slide_info_ui_top.OnPartSelectUIClicked", "wait 1");
        Assert.Equal(2, Active(MyStoryPartControlUI.instance.items_parent));
        Run("MyStoryPartControlUI.all_parts_uis[0].OnClicked", "wait 2");
        Assert.Equal("The Well Part 1", MyCurrentShowStory.instance.mcsss.cur_story_name);
        Assert.True(MyMusic.instance.scary_music.isPlaying);
        string printed = Tap(5);
        Assert.Contains("MyDialogControlBottomUI/Container/story_name: The Well Part 2", printed);
        Assert.Equal("The Well Part 2", MyCurrentShowStory.instance.mcsss.cur_story_name);

        // A relaunch resumes part 2 at position 1. Finishing it raises the finished count to 2,
        // and a fresh storage for the series reports it done.
        Relaunch();
        Run("wait 4");
        Assert.Equal(1, MyCurrentShowStory.instance.SINGLE_STORY_POS);
        Assert.Contains("dialog_info: The next night the bucket is back.", Run("screen"));
        Tap(5);
        Assert.Equal(2, MyGameSetting.instance.story_finished_cnt.Value);
        MyCurrentShowStoryStorage series = new MyCurrentShowStoryStorage();
        series.InitStory("The Well");
        Assert.True(series.AlreadyReadyDone());
    }

    [Fact]
    public void TheReadingLockRefusesTapsUntilARewardedAdIsWatched()
    {
        OpenCard("Coffee at Nine");
        // Forces the lines-read count to 99 so the next tap meets the lock. The lock screen counts
        // down from just under five minutes, and a notification is scheduled 290 to 300 seconds
        // ahead.
        SetLinesRead(99);
        Assert.Contains("MYIAPUI/Container/count_down_label: 04:5", Tap(1) + Run("wait 1"));
        Assert.InRange(AndroidNotificationManager.Instance.scheduled.Last().seconds, 290, 300);
        Assert.Single(Bubbles());
        // While the lock is on, a tap adds no bubble. Without a loaded video, the ad button only
        // shows a dialog.
        Tap(1);
        Assert.Single(Bubbles());
        Assert.Contains("[dialog] Video Ad Not Ready", Run("MYIAPUI.OnAdClicked"));
        Assert.True(MYIAPUI.instance.ShouldShowMe());

        // Once the rewarded video has played, the lock closes, the next tap adds a bubble, and the
        // line allowance reads 50.
        AndroidAdMobController.Instance.TestLoadRewardedVideo();
        Assert.Contains("[ad] rewarded video", Run("MYIAPUI.OnAdClicked", "wait 1"));
        Assert.False(MYIAPUI.instance.Container.gameObject.activeSelf);
        Tap(1);
        Assert.Equal(2, Bubbles().Count);
        Assert.Equal(50, MyAd.instance.GetLinesCnt());
    }

    [Fact]
    public void AfterTheSecondOfThreeEpisodesTheCardOffersTheThird()
    {
        // Writes a three-episode series as a JSON bundle into the save folder's STORIES directory.
        // Single quotes are swapped for double quotes so the literal stays readable.
        string eps = "{'items': [{'people': '', 'info': 'One.'}]}, {'items': [{'people': '', 'info': 'Two.'}]}, {'items': [{'people': '', 'info': 'Three.'}]}";
        System.IO.File.WriteAllText(System.IO.Directory.CreateDirectory(save + "/STORIES").FullName + "/Tri.assetbundle", ("{'assets/s/tri.asset': {'type': 'MyStorySeries', "
            + "'story_name': 'Tri', 'story_info': '', 'story_catagory': 'SCARY', 'story_type': 'SERIES', 'items': [" + eps + "]}, 'assets/s/tri.jpg': ''}").Replace('\'', '"'));
        // Each episode is one line, finished as it opens; the series is the card above the first.
        Run("wait 3", "MyStoryCategoryUI.OnChatClicked", "wait 1", "MyStorySelectUI.slide_info_ui_top.OnClicked", "wait 2",
            "MyDialogControlBottomUI.OnClicked", "wait 1", "MyStorySelectUI.main_info_ui.OnClicked", "wait 2");
        // After episode two is finished, the card offers the third and last episode.
        Assert.Contains("main_info_ui/part_label: ep. 3 of 3", Run("MyDialogControlBottomUI.OnClicked", "wait 1"));
    }

    [Fact]
    public void ASavedPositionPastTheEndRestartsTheStory()
    {
        // A saved position of 99 is past the story's end, so opening it starts over with a single
        // bubble.
        PlayerPrefs.SetInt("Coffee at Nine_reading_pos", 99);
        OpenChat();
        Run("MyStorySelectUI.main_info_ui.OnClicked", "wait 2");
        Assert.Single(Bubbles());
    }
}
