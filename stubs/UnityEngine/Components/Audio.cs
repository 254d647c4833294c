// Stand-in of Unity's engine: AudioSource and AudioListener. No sound is made; a source counts as
// playing from Play/PlayDelayed until Stop, or until its clip's length has passed when not looping.
namespace UnityEngine
{
    public sealed class AudioSource : Behaviour
    {
        private bool m_Playing;
        private float m_StartTime;

        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public float volume { get; set; } = 1f;

        public bool isPlaying
        {
            get
            {
                if (!m_Playing)
                    return false;
                if (loop)
                    return true;
                float length = IsNull(clip) ? 0f : clip.length;
                return Time.time < m_StartTime + length;
            }
        }

        public void Play()
        {
            PlayDelayed(0f);
        }

        public void PlayDelayed(float delay)
        {
            m_Playing = true;
            m_StartTime = Time.time + delay;
        }

        public void Stop()
        {
            m_Playing = false;
        }

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
        }
    }

    public sealed class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;
        public static bool pause { get; set; }
    }
}
