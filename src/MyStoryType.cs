/// <summary>
/// A single story or a series of episodes; QUICK_READ is another name of SINGLE.
/// </summary>
public enum MyStoryType
{
    SINGLE,
    SERIES,
    QUICK_READ = SINGLE
}
