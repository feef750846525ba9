using UnityEngine;

/// <summary>
/// Holds the short horror stories bundle once MyAppManager has loaded it.
/// </summary>
public class MyShortScaryStoriesLoader
{
    private static MyShortScaryStoriesLoader instance_ = null;
    public static MyShortScaryStoriesLoader instance
    {
        get
        {
            if (instance_ == null)
            {
                instance_ = new MyShortScaryStoriesLoader();
            }
            return instance_;
        }
    }

    public AssetBundle short_horror_stories_bundle = null;
}
