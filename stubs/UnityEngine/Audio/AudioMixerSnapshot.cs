// Stand-in for Unity's UnityEngine.Audio.AudioMixerSnapshot: a saved set of mixer levels; moving to it makes it its mixer's active snapshot at once.
namespace UnityEngine.Audio
{
    public class AudioMixerSnapshot : Object
    {
        public AudioMixer audioMixer { get; internal set; }

        public void TransitionTo(float timeToReach)
        {
            audioMixer.m_activeSnapshot = this;
        }
    }
}
