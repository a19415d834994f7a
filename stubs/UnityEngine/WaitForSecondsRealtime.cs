// Stand-in for Unity's UnityEngine.WaitForSecondsRealtime: resumes after unscaled seconds.
namespace UnityEngine
{
    public class WaitForSecondsRealtime : YieldInstruction
    {
        public WaitForSecondsRealtime(float time)
        {
            waitTime = time;
        }

        public float waitTime { get; set; }
    }
}
