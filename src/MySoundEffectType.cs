/// <summary>
/// The sound effects, each named as its prefab under Resources/_Sound_.
/// </summary>
public enum MySoundEffectType
{
    _ScarySoundOpen,
    _MyButtonSound1,
    _MyButtonSound2,
    _MyButtonSound3,
    Guess_The_Pic_Click_sound,
    Guess_right_sound,
    Guess_error_sound
}
