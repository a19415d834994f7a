// Stand-in for Unity's UnityEngine.Events.UnityEvent: a list of listeners called in order by Invoke.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    [Serializable]
    public class UnityEvent
    {
        readonly List<UnityAction> m_calls = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            m_calls.Add(call);
        }

        public void RemoveAllListeners()
        {
            m_calls.Clear();
        }

        /// <summary>
        /// Calls the listeners there were when it started.
        /// </summary>
        public void Invoke()
        {
            foreach (var temp_call in m_calls.ToArray()) temp_call();
        }
    }
}
