/*
 * Keeps one story draft, a title and a content, in PlayerPrefs and uploads it as a row of the
 * WriteStories class. The setters write each part, GetCurrentWritingStory reads both back, and
 * SendStory sends only what that read returns.
 */
using UnityEngine;
using AVOSCloud;

/// <summary>
/// The story draft in PlayerPrefs, and its sending as a WriteStories row.
/// </summary>
public class MyWriteLittleStory_Cunchu
{
    private const string TITLE_KEY = "write_story_title";
    private const string CONTENT_KEY = "write_story_content";

    public static void SetStoryTitle(string title)
    {
        PlayerPrefs.SetString(TITLE_KEY, title);
    }

    public static void SetStoryContent(string content, bool no_use)
    {
        PlayerPrefs.SetString(CONTENT_KEY, content);
    }

    public static WriteLittleStoriesObjCunchu GetCurrentWritingStory()
    {
        WriteLittleStoriesObjCunchu story = new WriteLittleStoriesObjCunchu();
        story.title = PlayerPrefs.GetString(TITLE_KEY, string.Empty);
        story.content = PlayerPrefs.GetString(CONTENT_KEY, string.Empty);
        // A key never set reads as empty, so a draft with neither title nor content is not valid
        // and is not sent.
        story.valid = story.title != string.Empty || story.content != string.Empty;
        return story;
    }

    public static void SendStory()
    {
        WriteLittleStoriesObjCunchu story = GetCurrentWritingStory();
        if (story.valid)
        {
            AVObject row = new AVObject("WriteStories");
            row["title"] = story.title;
            row["content"] = story.content;
            row.SaveAsync();
        }
    }
}
