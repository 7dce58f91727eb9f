// Stand-in for Unity's engine: an audio source that prints its clip and plays for the clip's length in game time, written for this project.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop;
        private bool playing;
        private float startTime;

        public bool isPlaying => playing && isActiveAndEnabled && clip != null && (loop || Time.time < startTime + clip.length);

        public void Play()
        {
            System.Console.WriteLine("[sound] " + (clip == null ? "(no clip)" : clip.name));
            playing = true;
            startTime = Time.time;
        }

        public void Stop()
        {
            playing = false;
        }
    }
}
