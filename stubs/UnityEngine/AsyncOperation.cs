// Stand-in for Unity's UnityEngine.AsyncOperation: done when the work behind it completes; a
// coroutine yielding it waits for that.
namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        internal bool m_additive;

        public bool isDone { get; internal set; }
    }
}
