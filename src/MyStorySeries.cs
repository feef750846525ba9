using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A story in episodes. Episode i is a MyStorySingle named story_name + TAIL_WORD + (i + 1), e.g.
/// "The Well Part 2", which MyAppManager.SortAllStories and the resume in MyStorySelectUI read back.
/// </summary>
public class MyStorySeries : MyStoryBase
{
    public static readonly string TAIL_WORD = " Part ";

    public List<MySeriesItem> items = new List<MySeriesItem>();

    private Dictionary<int, MyStorySingle> singles = new Dictionary<int, MyStorySingle>();

    public int GetStoryCount()
    {
        return items.Count;
    }

    /// <summary>
    /// Made once per episode, so a cover set on it stays.
    /// </summary>
    public MyStorySingle GetStoryAtPos(int pos)
    {
        MyStorySingle single;
        if (!singles.TryGetValue(pos, out single))
        {
            single = ScriptableObject.CreateInstance<MyStorySingle>();
            single.story_name = story_name + TAIL_WORD + (pos + 1).ToString();
            single.name = single.story_name;
            single.story_info = story_info;
            single.story_catagory = story_catagory;
            single.story_type = MyStoryType.SINGLE;
            single.items = items[pos].items;
            singles.Add(pos, single);
        }
        return single;
    }
}
