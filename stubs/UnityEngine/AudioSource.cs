// Stand-in for Unity's UnityEngine.AudioSource: plays a clip silently, for the clip's length on the unscaled clock (for ever when looping), until stopped.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        bool m_playing;
        float m_endTime;
        float m_volume = 1f;

        public AudioClip clip { get; set; }

        public Audio.AudioMixerGroup outputAudioMixerGroup { get; set; }

        public bool loop { get; set; }

        public float pitch { get; set; } = 1f;

        public float volume
        {
            get { return m_volume; }
            set { m_volume = Mathf.Clamp01(value); }
        }

        public bool isPlaying
        {
            get { return m_playing && (loop || Time.unscaledTime < m_endTime); }
        }

        public void Play()
        {
            Play(0);
        }

        /// <summary>The delay is in samples at the clip's rate.</summary>
        public void Play(ulong delay)
        {
            m_playing = clip != null;
            if (m_playing) m_endTime = Time.unscaledTime + (float)delay / clip.frequency + clip.length;
        }

        public void Stop()
        {
            m_playing = false;
        }
    }
}
