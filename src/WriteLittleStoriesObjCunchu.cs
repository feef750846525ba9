/// <summary>
/// The story draft: valid while the title or the content holds text.
/// </summary>
public class WriteLittleStoriesObjCunchu
{
    public bool valid;
    public string title;
    public string content;
}
