using UnityEngine;

public class MyPlaySoundEffects
{
    /// <summary>
    /// Plays the effect's prefab from Resources/_Sound_ while sound effects are on.
    /// </summary>
    public static void PlaySoundEffects(MySoundEffectType type)
    {
        if (MyGameSetting.instance.sound_effects_info.isTrue)
        {
            Transform t = MyAllResources.instance.GetTransform(MyParseType.GetType(type.ToString()));
            AudioSource.PlayClipAtPoint(t.GetComponent<AudioSource>().clip, Vector3.zero);
        }
    }
}
