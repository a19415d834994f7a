// Stand-in for Unity's UnityEngine.MonoBehaviour: the base of scripts. Its messages (Awake,
// OnEnable, Start, Update, ...) are found by reflection and called by the Engine as Unity does;
// coroutines and Invoke run on the Engine's frames.
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool m_awoken;
        internal bool m_started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Engine.StartCoroutine(this, routine);
        }

        public void StopCoroutine(Coroutine routine)
        {
            Engine.StopCoroutine(this, routine, null);
        }

        public void StopCoroutine(IEnumerator routine)
        {
            Engine.StopCoroutine(this, null, routine);
        }

        public void StopAllCoroutines()
        {
            Engine.StopAllCoroutines(this);
        }

        public void Invoke(string methodName, float time)
        {
            Engine.AddInvoke(this, methodName, time, -1f);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.AddInvoke(this, methodName, time, repeatRate);
        }

        public void CancelInvoke()
        {
            Engine.CancelInvoke(this, null);
        }

        public void CancelInvoke(string methodName)
        {
            Engine.CancelInvoke(this, methodName);
        }

        public bool IsInvoking(string methodName)
        {
            return Engine.IsInvoking(this, methodName);
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }
}
