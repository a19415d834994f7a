// Stand-in for Unity's UnityEngine.AudioClip: a blank placeholder sound (audio is not rebuilt) that keeps its length and sample rate.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        /// <summary>In seconds.</summary>
        public float length { get; internal set; }

        /// <summary>Samples per second.</summary>
        public int frequency { get; } = 44100;
    }
}
