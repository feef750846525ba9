using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The short stories inside the short horror bundle: names "NNN Title" in story_lists and their
/// texts at the same index in story_contents.
/// </summary>
public class MyShortScaryStoryAssetsObj : ScriptableObject
{
    public List<string> story_lists = new List<string>();
    public List<string> story_contents = new List<string>();

    private static MyShortScaryStoryAssetsObj instance_ = null;
    public static MyShortScaryStoryAssetsObj Instance
    {
        get
        {
            if (instance_ == null)
            {
                AssetBundle ab = MyShortScaryStoriesLoader.instance.short_horror_stories_bundle;
                string[] names = ab.GetAllAssetNames();
                for (int i = 0; i < names.Length && instance_ == null; ++i)
                {
                    instance_ = ab.LoadAsset(names[i]) as MyShortScaryStoryAssetsObj;
                }
            }
            return instance_;
        }
    }

    public string GetShortStory(string name)
    {
        return story_contents[story_lists.IndexOf(name)];
    }

    /// <summary>
    /// Stories with no progress yet.
    /// </summary>
    public List<string> GetNewStories()
    {
        return story_lists.FindAll(s => MyShortItemUI.getStoryJindu(s) == 0f);
    }

    /// <summary>
    /// Stories with some progress.
    /// </summary>
    public List<string> GetLibraryStories()
    {
        return story_lists.FindAll(s => MyShortItemUI.getStoryJindu(s) != 0f);
    }

    public List<string> GetFavouriteStories()
    {
        return story_lists.FindAll(s => MyShortItemUI.getStoryIsFavourite(s));
    }
}
