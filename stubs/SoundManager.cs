// Stand-in for EazyTools' SoundManager (no sound device): each play and stop prints the clip's name.
using System.Collections.Generic;
using UnityEngine;

namespace EazyTools.SoundManager
{
    public class Audio
    {
        internal AudioClip clip;

        public void Play() => Debug.Log("Sound plays: " + clip.name);

        public void Stop() => Debug.Log("Sound stops: " + clip.name);
    }

    public static class SoundManager
    {
        private static readonly List<Audio> audios = new List<Audio>();

        public static int PlaySound(AudioClip clip) => Play(clip);

        /// <summary>
        /// Ignores volume, loop and persist, which the real SoundManager applies to the music.
        /// </summary>
        public static int PlayMusic(AudioClip clip, float volume, bool loop, bool persist) => Play(clip);

        public static Audio GetAudio(int audioID) => audios[audioID];

        private static int Play(AudioClip clip)
        {
            Audio audio = new Audio { clip = clip };
            audios.Add(audio);
            audio.Play();
            return audios.Count - 1;
        }
    }
}
