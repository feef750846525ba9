/*
 * Checks that list screens take their rows from pools and give them back when closed, and that the
 * two music switches change the right settings. Each screen is driven through the host, and the
 * number of shown children under a list parent is compared with the parent's total child count.
 * When a shorter list follows a longer one, the total stays at the larger count while fewer rows
 * are shown. This shows that rows are deactivated for reuse rather than destroyed.
 */
using UnityEngine;
using Xunit;

public class PoolAndSoundTests : GameTest
{
    [Fact]
    public void ScreensRebuildAndReturnTheirPooledItems()
    {
        // The list parents are captured once up front, and every later count is read from these
        // same transforms.
        Transform list = MyShortStorySelectUI.instance.items_parent, lines = MyLittleStoriesControlUI.instance.dialog_parent;
        Run("wait 3", "MyStoryCategoryUI.OnScaryClicked", "wait 2", "MyShortStorySelectUI.OnStoryCategoryClicked", "wait 1");
        // Going back to the categories empties the short-story list.
        Assert.Equal(0, Active(list));
        Run("MyStoryCategoryUI.OnScaryClicked", "wait 2", "MyShortStorySelectUI.all_parts_uis[0].OnClicked", "wait 2");
        // Reopening fills 11 rows without adding extra children, so the earlier rows were reused.
        Assert.Equal(11, Active(list));
        Assert.Equal(11, list.childCount);
        Assert.Equal(21, Active(lines));
        Run("MyLittleStoriesControlUI.Close", "wait 1");
        Assert.Equal(0, Active(lines));
        Run("MyShortStorySelectUI.all_parts_uis[1].OnClicked", "wait 2");
        Assert.Equal(4, Active(lines));
        Assert.Equal(21, lines.childCount);

        // On the chat side, the episode list and the reader's dialog list are each emptied when
        // their screen closes.
        Run("MyLittleStoriesControlUI.Close", "wait 1", "MyShortStorySelectUI.OnStoryCategoryClicked", "wait 1",
            "MyStoryCategoryUI.OnChatClicked", "wait 1", "MyStorySelectUI.slide_info_ui_top.OnPartSelectUIClicked", "wait 1");
        Assert.Equal(2, Active(MyStoryPartControlUI.instance.items_parent));
        Run("MyStoryPartControlUI.Close", "wait 1", "MyStorySelectUI.main_info_ui.OnClicked", "wait 2", "MyDialogControl.OnNextClicked", "wait 1");
        Assert.Equal(0, Active(MyStoryPartControlUI.instance.items_parent));
        Assert.Equal(2, Active(MyDialogControl.instance.dialog_parent));
        Run("MyDialogControl.OnBackToSelectUIClicked", "wait 2");
        Assert.Equal(0, Active(MyDialogControl.instance.dialog_parent));
    }

    [Fact]
    public void CategoryMusicSwitchTurnsBothFlagsAndSilencesSounds()
    {
        Run("wait 3");
        // The category switch turns off music and sound effects together, so the button sound on
        // opening the Scary list is not played.
        string off = Run("MyStoryCategoryUI.OnMusicClicked", "MyStoryCategoryUI.OnScaryClicked", "wait 2");
        Assert.Contains("[music] stop", off);
        Assert.DoesNotContain("[sound]", off);
        Assert.False(MyGameSetting.instance.sound_effects_info.isTrue);
        Assert.False(MyMusic.instance.scary_music.isPlaying);
        string on = Run("MyShortStorySelectUI.OnStoryCategoryClicked", "wait 1", "MyStoryCategoryUI.OnMusicClicked", "screen");
        // Switching back on resumes the scary music before the button click sound, in that order.
        Assert.Contains("[music] scary_music\n[sound] _MyButtonSound1", on);
        Assert.Contains("music_sprite: start", on);
        Assert.True(MyGameSetting.instance.sound_effects_info.isTrue && MyGameSetting.instance.music_info.isTrue);
    }

    [Fact]
    public void ReaderMusicSwitchTogglesMusicOnly()
    {
        Run("wait 3", "MyStoryCategoryUI.OnChatClicked", "wait 1", "MyStorySelectUI.main_info_ui.OnClicked", "wait 2");
        // In the reader only the music stops. Sound effects stay on and the icon shows pause.
        string off = Run("MyDialogControl.OnMusicClicked", "screen");
        Assert.Contains("[music] stop", off);
        Assert.Contains("MyDialogControl/Container/music_sprite: pause", off);
        Assert.True(MyGameSetting.instance.sound_effects_info.isTrue);
        Assert.False(MyMusic.instance.love_music.isPlaying);
        Assert.Contains("[music] love_music", Run("MyDialogControl.OnMusicClicked"));
        Assert.True(MyGameSetting.instance.music_info.isTrue);
    }

    [Fact]
    public void FirstLaunchSwitchesMusicOnAndLaterLaunchesPlayIt()
    {
        // The first launch turns music on, and after a relaunch it is playing again. Once it is
        // switched off, a later launch prints no music at all.
        Assert.Contains("[music] scary_music", Run("wait 3"));
        Assert.True(MyGameSetting.instance.music_info.isTrue);
        Relaunch();
        Run("wait 3");
        Assert.True(MyMusic.instance.scary_music.isPlaying);
        Run("MyStoryCategoryUI.OnMusicClicked");
        Relaunch();
        Assert.DoesNotContain("[music]", Run("wait 3"));
    }
}
