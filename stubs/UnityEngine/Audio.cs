// Part of a plain stand-in for the Unity engine (AudioClip and AudioSource), so the game's scripts run under .NET.
// Nothing is heard; the source keeps its state.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        /// <summary>Seconds; the host gives it (Unity reads it from the sound file).</summary>
        public float length { get; set; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }

        public float volume { get; set; } = 1f;

        public bool loop { get; set; }

        public bool playOnAwake { get; set; } = true;

        /// <summary>The host's: true between Play and Stop, false while paused.</summary>
        public bool isPlaying { get; private set; }

        internal bool isPaused;

        public void Play()
        {
            isPlaying = true;
            isPaused = false;
        }

        public void Stop()
        {
            isPlaying = false;
            isPaused = false;
        }

        public void Pause()
        {
            if (isPlaying)
            {
                isPlaying = false;
                isPaused = true;
            }
        }

        public void UnPause()
        {
            if (isPaused)
            {
                isPlaying = true;
                isPaused = false;
            }
        }
    }
}
