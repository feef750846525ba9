using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// All stories in the order MyAppManager sorted them, as circular lists of nodes for the card
/// browser, and the asset bundle that holds each story.
/// </summary>
public class MyAllStoryLoader
{
    private static MyAllStoryLoader instance_ = null;
    public static MyAllStoryLoader instance
    {
        get
        {
            if (instance_ == null)
            {
                instance_ = new MyAllStoryLoader();
            }
            return instance_;
        }
    }

    private List<MyStoryBase> stories = new List<MyStoryBase>();
    private Dictionary<string, AssetBundle> bundles = new Dictionary<string, AssetBundle>();

    public MyStoryNode FIRST_NODE = null;

    public void InitStories(List<MyStoryBase> stories_, Dictionary<string, AssetBundle> bundles_)
    {
        stories = stories_;
        bundles = bundles_;
        FIRST_NODE = MakeNodes(stories);
    }

    /// <summary>
    /// Links the stories into a circular list and returns its first node, or null for none.
    /// </summary>
    private MyStoryNode MakeNodes(List<MyStoryBase> list)
    {
        MyStoryNode first = null;
        MyStoryNode last = null;
        for (int i = 0; i < list.Count; ++i)
        {
            MyStoryNode n = new MyStoryNode();
            n.story = list[i];
            if (first == null)
            {
                first = n;
            }
            else
            {
                last.next = n;
                n.prev = last;
            }
            last = n;
        }
        if (first != null)
        {
            first.prev = last;
            last.next = first;
        }
        return first;
    }

    public MyStoryNode GetALLStoryNode(string no_use = "")
    {
        return FIRST_NODE;
    }

    /// <summary>
    /// Stories never opened.
    /// </summary>
    public MyStoryNode GetNew_StoryNode(int no_use = 0)
    {
        return MakeNodes(Filter(st => !st.is_opened_once));
    }

    /// <summary>
    /// Stories in reading.
    /// </summary>
    public MyStoryNode GetLIBRARY_StoryNode(int no_use = 0)
    {
        return MakeNodes(Filter(st => st.IsInReading()));
    }

    private List<MyStoryBase> Filter(System.Predicate<MyCurrentShowStoryStorage> keep)
    {
        MyCurrentShowStoryStorage st = new MyCurrentShowStoryStorage();
        List<MyStoryBase> list = new List<MyStoryBase>();
        for (int i = 0; i < stories.Count; ++i)
        {
            st.InitStory(stories[i].story_name);
            if (keep(st))
            {
                list.Add(stories[i]);
            }
        }
        return list;
    }

    /// <summary>
    /// The bundle that holds the story, null for a story from Resources.
    /// </summary>
    public AssetBundle GetAssetBundlePath(string story_name, string no_use = "")
    {
        AssetBundle ab;
        bundles.TryGetValue(story_name, out ab);
        return ab;
    }
}
