using System;

/// <summary>
/// One chat line; an empty speaker is narration.
/// </summary>
[Serializable]
public class MyLineItem
{
    public string people = string.Empty;
    public string info = string.Empty;
}
