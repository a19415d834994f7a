// Stand-in for Unity's UnityEngine.Coroutine: the handle StartCoroutine gives; yielding it waits
// for that coroutine to end.
namespace UnityEngine
{
    public sealed class Coroutine : YieldInstruction
    {
        internal bool m_done;
    }
}
