// Stand-in for Unity's UnityEngine.AsyncOperation: done when the work behind it completes; a
// coroutine yielding it waits for that.
using System;

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        internal bool m_additive;

        public bool isDone { get; private set; }

        public float progress
        {
            get { return isDone ? 1f : 0f; }
        }

        public bool allowSceneActivation { get; set; } = true;

        public event Action<AsyncOperation> completed;

        internal void Complete()
        {
            isDone = true;
            if (completed != null) completed(this);
        }
    }
}
