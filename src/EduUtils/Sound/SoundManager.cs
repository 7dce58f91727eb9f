using System.Collections.Generic;
using UnityEngine;

namespace EduUtils.Sound
{
    /// <summary>
    /// Keeps the game's sounds and plays each through its own AudioSource on a "SoundManager"
    /// object, made again when a scene load has destroyed it.
    /// </summary>
    public class SoundManager
    {
        static SoundManager instance;

        readonly List<SoundClip> sounds = new List<SoundClip>();
        GameObject holder;

        public static SoundManager getInstance()
        {
            if (instance == null)
            {
                instance = new SoundManager();
            }
            return instance;
        }

        /// <summary>
        /// Stops and forgets every sound, so a scene starts with none of the previous scene's.
        /// </summary>
        public static void reset()
        {
            SoundManager manager = getInstance();
            foreach (SoundClip sound in manager.sounds)
            {
                manager.ReleaseSource(sound);
            }
            manager.sounds.Clear();
        }

        public SoundClip addSound(AudioClip clip, string group = "")
        {
            if (clip == null)
            {
                return null;
            }
            SoundClip sound = new SoundClip(this, clip, group);
            sounds.Add(sound);
            return sound;
        }

        /// <summary>
        /// The list keeps the order of clips, with null where a clip is null.
        /// </summary>
        public List<SoundClip> addSounds(AudioClip[] clips, string group = "")
        {
            List<SoundClip> result = new List<SoundClip>();
            if (clips == null)
            {
                return result;
            }
            foreach (AudioClip clip in clips)
            {
                result.Add(addSound(clip, group));
            }
            return result;
        }

        /// <summary>
        /// Plays from the start. A sound dropped by CleanUp is taken back while it plays.
        /// </summary>
        public SoundClip Play(SoundClip sound)
        {
            if (sound == null)
            {
                return null;
            }
            if (!sounds.Contains(sound))
            {
                sounds.Add(sound);
            }
            if (sound.source == null)
            {
                if (holder == null)
                {
                    holder = new GameObject("SoundManager");
                }
                sound.source = holder.AddComponent<AudioSource>();
                sound.source.clip = sound.Clip;
            }
            sound.source.volume = sound.RelativeVolume;
            sound.source.Play();
            return sound;
        }

        public bool IsPlaying(SoundClip sound)
        {
            return sound != null && sound.source != null && sound.source.isPlaying;
        }

        public void StopAll()
        {
            foreach (SoundClip sound in sounds)
            {
                if (sound.source != null)
                {
                    sound.source.Stop();
                }
            }
        }

        /// <summary>
        /// Drops the sounds that are not playing, with their AudioSources.
        /// </summary>
        public void CleanUp()
        {
            List<SoundClip> dropped = sounds.FindAll(sound => !IsPlaying(sound));
            foreach (SoundClip sound in dropped)
            {
                ReleaseSource(sound);
                sounds.Remove(sound);
            }
        }

        void ReleaseSource(SoundClip sound)
        {
            if (sound.source != null)
            {
                sound.source.Stop();
                Object.Destroy(sound.source);
            }
            sound.source = null;
        }
    }
}
