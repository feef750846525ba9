/// <summary>
/// One member per prefab under Resources/_UIs_, _Others_ and _Sound_, named as the prefab is.
/// </summary>
public enum ItemType
{
    EMPTY,
    _MyDialogItemUI,
    _MyDialogItemEndUI,
    _MyStoryPartItemUI,
    _MyShortItemUI,
    _MyLittleStoryItemUI,
    _MyLittleStoryEnderItemUI,
    _MyGuessThePics_RealNameGridItemUI,
    _MyGuessThePics_PickableItemUI,
    _MyLeanCloudLikedCntAdd1Object,
    _MyLeanCloudReadCntAdd1Object,
    _ScarySoundOpen,
    _MyButtonSound1,
    _MyButtonSound2,
    _MyButtonSound3,
    Guess_The_Pic_Click_sound,
    Guess_right_sound,
    Guess_error_sound
}
