// Stand-in for Unity's UnityEngine.ParticleSystem: no particles are made, so playing, stopping and
// the module settings change nothing, and nothing reads them back.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        public MainModule main { get; }

        public EmissionModule emission { get; }

        public void Play()
        {
        }

        public void Stop()
        {
        }

        public struct MainModule
        {
            public int maxParticles { get; set; }
        }

        public struct EmissionModule
        {
            public bool enabled { get; set; }
        }
    }
}
