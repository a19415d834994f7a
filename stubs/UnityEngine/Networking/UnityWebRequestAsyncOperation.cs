// Stand-in for Unity's UnityEngine.Networking.UnityWebRequestAsyncOperation: the operation of a sent
// request. It completes on the main thread when looked at after the background work ended: a
// coroutine yielding it polls it once a frame (as a nested IEnumerator), and so does isDone.
using System.Collections;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    public class UnityWebRequestAsyncOperation : AsyncOperation, IEnumerator
    {
        readonly Task m_task;

        internal UnityWebRequestAsyncOperation(Task a_task)
        {
            m_task = a_task;
            Poll();
        }

        public new bool isDone
        {
            get { return Poll(); }
        }

        bool Poll()
        {
            if (m_task.IsCompleted) base.isDone = true;
            return base.isDone;
        }

        object IEnumerator.Current
        {
            get { return null; }
        }

        bool IEnumerator.MoveNext()
        {
            return !Poll();
        }

        void IEnumerator.Reset()
        {
        }
    }
}
