// Stand-in for Unity's UnityEngine.WaitForSeconds: resumes a coroutine after scaled seconds.
namespace UnityEngine
{
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_seconds;

        public WaitForSeconds(float seconds)
        {
            m_seconds = seconds;
        }
    }
}
