/*
 * Base story asset, which MyStorySeries extends; new ones default to scary single stories.
 */
using UnityEngine;

public class MyStoryBase : ScriptableObject
{
    public string story_name;
    public string story_info;
    public Texture story_cover;
    public MyCatagoryType story_catagory = MyCatagoryType.SCARY;
    public MyStoryType story_type = MyStoryType.SINGLE;
}
