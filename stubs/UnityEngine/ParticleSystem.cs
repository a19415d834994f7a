// Stand-in for Unity's UnityEngine.ParticleSystem: holds whether it plays and its settings; no particles are made.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        int m_maxParticles = 1000;
        bool m_emissionEnabled = true;

        public bool isPlaying { get; private set; }

        public MainModule main
        {
            get { return new MainModule(this); }
        }

        public EmissionModule emission
        {
            get { return new EmissionModule(this); }
        }

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }

        /// <summary>A view of the system's main settings: setting through a copy changes the system.</summary>
        public struct MainModule
        {
            readonly ParticleSystem m_system;

            internal MainModule(ParticleSystem a_system)
            {
                m_system = a_system;
            }

            public int maxParticles
            {
                get { return m_system.m_maxParticles; }
                set { m_system.m_maxParticles = value; }
            }
        }

        /// <summary>A view of the system's emission settings: setting through a copy changes the system.</summary>
        public struct EmissionModule
        {
            readonly ParticleSystem m_system;

            internal EmissionModule(ParticleSystem a_system)
            {
                m_system = a_system;
            }

            public bool enabled
            {
                get { return m_system.m_emissionEnabled; }
                set { m_system.m_emissionEnabled = value; }
            }
        }
    }
}
