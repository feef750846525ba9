using UnityEngine;

/// <summary>
/// Background music: one track for love, drama and comedy, one for every other story.
/// </summary>
public class MyMusic : MonoBehaviour
{
    public static MyMusic instance = null;

    public AudioSource love_music;
    public AudioSource scary_music;

    private AudioSource chosen;

    void Awake()
    {
        instance = this;
        chosen = scary_music;
    }

    void Start()
    {
        AdjustMusic();
    }

    public void PlayLove()
    {
        Choose(love_music);
    }

    public void PlayScary()
    {
        Choose(scary_music);
    }

    private void Choose(AudioSource track)
    {
        if (chosen != track)
        {
            chosen.Stop();
            chosen = track;
        }
        AdjustMusic();
    }

    /// <summary>
    /// Plays the chosen track while music is on and stops it when it is off.
    /// </summary>
    public void AdjustMusic()
    {
        if (MyGameSetting.instance.music_info.isTrue)
        {
            if (!chosen.isPlaying)
            {
                chosen.Play();
            }
        }
        else
        {
            chosen.Stop();
        }
    }
}
