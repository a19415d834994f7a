// Stand-in for Unity's UnityEngine.Audio.AudioMixerGroup: a channel of an audio mixer, by its path.
namespace UnityEngine.Audio
{
    public class AudioMixerGroup : Object
    {
    }
}
