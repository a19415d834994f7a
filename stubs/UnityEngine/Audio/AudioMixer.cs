// Stand-in for Unity's UnityEngine.Audio.AudioMixer: a placeholder mixer (audio is not rebuilt) holding the groups the game asks for and the snapshot last moved to.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        readonly List<AudioMixerGroup> m_groups = new List<AudioMixerGroup>();

        internal AudioMixerSnapshot m_activeSnapshot;

        /// <summary>The groups whose path holds a_subPath; a group of that name is added when none does.</summary>
        public AudioMixerGroup[] FindMatchingGroups(string subPath)
        {
            if (!m_groups.Any(g => g.name.Contains(subPath))) m_groups.Add(new AudioMixerGroup { name = subPath });
            return m_groups.Where(g => g.name.Contains(subPath)).ToArray();
        }
    }
}
