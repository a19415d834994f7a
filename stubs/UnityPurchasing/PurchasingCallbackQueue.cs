// Stand-in for Unity IAP's delivery of store answers on Unity's main thread: the answers queued here
// reach the game on the next frame, as a store's answers come back later.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    internal class PurchasingCallbackQueue : MonoBehaviour
    {
        private static readonly Queue<Action> s_pending = new Queue<Action>();
        private static PurchasingCallbackQueue s_instance;

        internal static void Post(Action a_answer)
        {
            if (s_instance == null)
            {
                GameObject temp_host = new GameObject("PurchasingCallbacks");
                DontDestroyOnLoad(temp_host);
                s_instance = temp_host.AddComponent<PurchasingCallbackQueue>();
            }
            s_pending.Enqueue(a_answer);
        }

        private void Update()
        {
            // Answers queued while these run wait for the next frame.
            for (int temp_count = s_pending.Count; temp_count > 0; temp_count--)
            {
                s_pending.Dequeue()();
            }
        }
    }
}
