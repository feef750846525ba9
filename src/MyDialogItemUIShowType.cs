/// <summary>
/// Three placements for a dialog item: left, right and centre.
/// </summary>
public enum MyDialogItemUIShowType
{
    LEFT,
    RIGHT,
    CENTER
}
