/// <summary>
/// The UI prefabs that the list and reader screens build their items from.
/// </summary>
public enum MyUIType
{
    _MyDialogItemUI,
    _MyDialogItemEndUI,
    _MyStoryPartItemUI,
    _MyShortItemUI,
    _MyLittleStoryItemUI,
    _MyLittleStoryEnderItemUI
}
