/*
 * Plays sound effects and looping music through SoundManager, checking the "sfx" and "music" flags
 * in SecurePlayerPrefs.
 */
using EazyTools.SoundManager;
using SecPlayerPrefs;
using UnityEngine;

public class AudioController : MonoBehaviour
{

    public AudioClip explode;
    public AudioClip bubble;
    public AudioClip music;

    /// <summary>
    /// This is the id returned by SoundManager.PlayMusic. StopMusic and ResumeMusic look up the
    /// audio by this id, so Music must run before them.
    /// </summary>
    private int musicId;

    public void Bubble()
    {
        if (!SecurePlayerPrefs.GetBool("sfx"))
        {
            return;
        }
        SoundManager.PlaySound(bubble);
    }

    public void Explode()
    {
        if (!SecurePlayerPrefs.GetBool("sfx"))
        {
            return;
        }
        SoundManager.PlaySound(explode);
    }

    public void Music()
    {
        // Music always starts and is then stopped at once if the setting is off, so the id exists
        // for a later ResumeMusic.
        musicId = SoundManager.PlayMusic(music, 1f, true, true);

        if (!SecurePlayerPrefs.GetBool("music"))
            StopMusic();
    }

    public void StopMusic()
    {
        Audio audio = SoundManager.GetAudio(musicId);
        audio.Stop();
    }

    public void ResumeMusic()
    {
        Audio audio = SoundManager.GetAudio(musicId);
        audio.Play();
    }
}
