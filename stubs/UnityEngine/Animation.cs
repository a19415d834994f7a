// Stand-in for Unity's UnityEngine.Animation: plays its clip for the clip's length on the game clock (nothing moves).
namespace UnityEngine
{
    public class Animation : Behaviour
    {
        float m_endTime;

        public AnimationClip clip { get; set; }

        public bool isPlaying
        {
            get { return Time.time < m_endTime; }
        }

        /// <summary>False when there is no clip to play.</summary>
        public bool Play()
        {
            if (clip == null) return false;
            m_endTime = Time.time + clip.length;
            return true;
        }
    }
}
