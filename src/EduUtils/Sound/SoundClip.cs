/*
 * Wraps one AudioClip for the SoundManager that made it, with its group name and a volume. Play
 * hands the clip back to that manager, which attaches the AudioSource kept in source.
 */
using UnityEngine;

namespace EduUtils.Sound
{
    public class SoundClip
    {
        readonly SoundManager manager;
        float relativeVolume = 1f;
        internal AudioSource source;

        internal SoundClip(SoundManager manager, AudioClip clip, string group)
        {
            this.manager = manager;
            Clip = clip;
            Group = group;
        }

        public AudioClip Clip { get; private set; }

        public string Group { get; private set; }

        public string Name
        {
            get { return Clip.name; }
        }

        public float Length
        {
            get { return Clip.length; }
        }

        public float RelativeVolume
        {
            get { return relativeVolume; }
            // The volume is kept even while there is no source, and SoundManager.Play copies it
            // into the source each time it plays.
            set
            {
                relativeVolume = value;
                if (source != null)
                {
                    source.volume = value;
                }
            }
        }

        public SoundClip Play()
        {
            return manager.Play(this);
        }
    }
}
