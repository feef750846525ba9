/*
 * Covers the short horror stories: the list loaded from its bundle, the progress and favourite
 * filters, the paragraph reader with scroll progress, the ender row's buttons, the date lock on
 * later items and the plain text reader. Listed counts the shown rows under the list parent, and
 * OpenList waits for both the launch and the bundle. Progress and favourites are keyed by the
 * numbered story name, such as "001 The Mirror", while the list shows the name without its number.
 */
using UnityEngine;
using Xunit;

public class ShortStoryTests : GameTest
{
    static int Listed() => Active(MyShortStorySelectUI.instance.items_parent);

    static string OpenList() => Run("wait 3", "MyStoryCategoryUI.OnScaryClicked", "wait 2");

    [Fact]
    public void ScaryOpensTheListAfterTheBundleLoads()
    {
        string s = OpenList();
        Assert.True(MyAppManager.instance.short_horror_stories_init_flag);
        Assert.Contains("items_parent/_MyShortItemUI(Clone)/story_name_label: The Mirror", s);
        Assert.Contains("story_num_lbel: 11", s);
        Assert.Equal(11, Listed());
    }

    [Fact]
    public void FiltersListTheirStoriesOrSayTheListIsEmpty()
    {
        OpenList();
        // With no progress or favourites set, both filters show a dialog and all 11 rows stay
        // listed.
        Assert.Contains("[dialog] No library Stories!", Run("MyShortStorySelectUI.OnLibraryStoriesClicked", "wait 2"));
        Assert.Contains("[dialog] No favourite Stories!", Run("MyShortStorySelectUI.OnFavouriteStoriesClicked", "wait 2"));
        Assert.Equal(11, Listed());
        // Progress on one story and a favourite on another put each story in exactly one filter.
        // New then leaves out the story with progress, so 10 rows remain.
        MyShortItemUI.setStoryJindu("002 The Babysitter", 0.5f);
        MyShortItemUI.setStoryFavourite("003 The Last Bus", true);
        Assert.Contains("story_name_label: The Babysitter", Run("MyShortStorySelectUI.OnLibraryStoriesClicked", "wait 2"));
        Assert.Equal(1, Listed());
        Assert.Contains("story_name_label: The Last Bus", Run("MyShortStorySelectUI.OnFavouriteStoriesClicked", "wait 2"));
        Assert.Equal(1, Listed());
        Assert.DoesNotContain("The Babysitter", Run("MyShortStorySelectUI.OnNewStoriesClicked", "wait 2"));
        Assert.Equal(10, Listed());
        Run("MyShortStorySelectUI.OnOpenAllStoriesClicked", "wait 2");
        Assert.Equal(11, Listed());
    }

    [Fact]
    public void StoryOpensAsParagraphsAndRestoresScrolledProgress()
    {
        OpenList();
        string s = Run("MyShortStorySelectUI.all_parts_uis[0].OnClicked", "wait 2");
        Assert.Contains("_MyLittleStoryItemUI(Clone)/dialog_info: I bought the mirror at a yard sale for two dollars.", s);
        Assert.Contains("_MyLittleStoryEnderItemUI(Clone)/is_favourite_label: Add to Favorites", s);
        Assert.Equal(21, Active(MyLittleStoriesControlUI.instance.dialog_parent));
        // Scrolling by 100 saves progress between 0.2 and 0.3, shown as 26% on the row after
        // closing. Reopening puts the panel back near that scroll offset.
        Run("scroll MyLittleStoriesControlUI.panel 100", "wait 1");
        Assert.InRange(MyShortItemUI.getStoryJindu("001 The Mirror"), 0.2f, 0.3f);
        Assert.Contains("story_jindu_label: 26%", Run("MyLittleStoriesControlUI.Close", "wait 1"));
        Run("MyShortStorySelectUI.all_parts_uis[0].OnClicked", "wait 2");
        Assert.InRange(MyLittleStoriesControlUI.instance.panel.transform.localPosition.y, 100f, 130f);
        Assert.InRange(MyShortItemUI.getStoryJindu("001 The Mirror"), 0.2f, 0.3f);
    }

    [Fact]
    public void EnderTogglesFavouriteRatesAndMarksAsRead()
    {
        OpenList();
        Run("MyShortStorySelectUI.all_parts_uis[1].OnClicked", "wait 2");
        // This story shows four items, so index 3 is the ender row at the end.
        const string ender = "MyLittleStoriesControlUI.all_dialog_uis[3].";
        Assert.Contains("is_favourite_label: Remove from Favorites", Run(ender + "OnFavouritClicked", "screen"));
        Assert.True(MyShortItemUI.getStoryIsFavourite("002 The Babysitter"));
        Assert.Contains("[store]", Run(ender + "OnRateClicked"));
        Assert.True(MyGameSetting.instance.rate_info.isTrue);
        // Mark sets progress to 100% and closes the reader. The favourite survives reopening, so
        // one more tap removes it and the label offers Add again.
        Assert.Contains("story_jindu_label: 100%", Run(ender + "OnMarkClicked", "wait 1"));
        Assert.False(MyLittleStoriesControlUI.instance.Container.gameObject.activeSelf);
        Assert.Contains("Add to Favorites", Run("MyShortStorySelectUI.all_parts_uis[1].OnClicked", "wait 2", ender + "OnFavouritClicked", "screen"));
    }

    [Fact]
    public void ItemsPastTheTenthLockBeforeTheSecretDate()
    {
        OpenList();
        // Moving the secret date far ahead locks item 10 behind the purchase screen, while item 9
        // still opens.
        Run("set MyDebugSettings.show_secret_time.year 2099", "MyShortStorySelectUI.all_parts_uis[10].OnClicked", "wait 1");
        Assert.True(MYIAPUI.instance.Container.gameObject.activeSelf);
        Assert.False(MyLittleStoriesControlUI.instance.Container.gameObject.activeSelf);
        Assert.Contains("story_name_label: 010 Wrong Floor", Run("MyShortStorySelectUI.all_parts_uis[9].OnClicked", "wait 2"));
    }

    [Fact]
    public void TextListReaderShowsTheStoryAndKeepsItsProgress()
    {
        OpenList();
        MyShortItemUI item = MyShortStorySelectUI.instance.items_parent.GetChild(0).GetComponent<MyShortItemUI>();
        string show = "MYReadShortStoryUI.ShowStory \"001 The Mirror\" MyShortStorySelectUI.all_parts_uis[0]";
        // The text reader puts a title in coloured bold markup before the story body.
        Assert.Contains("content_label: \n[FF9900FF][b]The Mirror[/b][-]\n\n\nI bought the mirror", Run(show, "wait 1"));
        // Closing saves the scroll value as progress, updates the row's label and clears the text
        // list. Showing the story again restores the value of 0.5.
        Run("set MYReadShortStoryUI.text_list.scrollValue 0.5", "wait 1", "MYReadShortStoryUI.Close", "wait 1");
        Assert.Equal(0.5f, MyShortItemUI.getStoryJindu("001 The Mirror"));
        Assert.Equal("50%", item.story_jindu_label.text);
        Assert.Empty(MYReadShortStoryUI.instance.text_list.lines);
        Run(show, "wait 1");
        Assert.Equal(0.5f, MYReadShortStoryUI.instance.text_list.scrollValue);
    }

    [Fact]
    public void ProgressIsRestoredAsSavedAndAShortStoryScrolledIsInTheLibrary()
    {
        OpenList();
        // Opens the first story twice and the second once, scrolling each by 100. The first ends
        // at 52%, so the second scroll starts from the restored position and adds to it; the
        // second story ends up in the library.
        foreach (int i in new[] { 0, 0, 1 })
            Run("MyShortStorySelectUI.all_parts_uis[" + i + "].OnClicked", "wait 2", "scroll MyLittleStoriesControlUI.panel 100", "wait 1", "MyLittleStoriesControlUI.Close", "wait 1");
        string s = Run("MyShortStorySelectUI.OnLibraryStoriesClicked", "wait 2");
        Assert.Contains("story_jindu_label: 52%", s);
        Assert.Contains("story_name_label: The Babysitter", s);
    }
}
