// Stand-in for Unity's UnityEngine.Events.UnityEvent<T0>: a list of one-argument listeners called in order by Invoke.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    [Serializable]
    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> m_calls = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call)
        {
            m_calls.Add(call);
        }

        public void RemoveListener(UnityAction<T0> call)
        {
            m_calls.RemoveAll(c => c == call);
        }

        /// <summary>
        /// Calls the listeners there were when it started.
        /// </summary>
        public void Invoke(T0 arg0)
        {
            foreach (var temp_call in m_calls.ToArray()) temp_call(arg0);
        }
    }
}
