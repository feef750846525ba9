/// <summary>
/// A story in the circular list that the card browser walks through prev and next.
/// </summary>
public class MyStoryNode
{
    public MyStoryBase story;
    public MyStoryNode prev;
    public MyStoryNode next;
}
