// Stand-in for the Fyber SDK's delivery of native answers to Unity's main thread: the answers
// queued here reach the game on the next frame, as the plugin's messages do.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace FyberPlugin
{
    internal class FyberCallbackQueue : MonoBehaviour
    {
        private static readonly Queue<Action> s_pending = new Queue<Action>();
        private static FyberCallbackQueue s_instance;

        internal static void Post(Action a_answer)
        {
            if (s_instance == null)
            {
                GameObject temp_host = new GameObject("FyberCallbacks");
                DontDestroyOnLoad(temp_host);
                s_instance = temp_host.AddComponent<FyberCallbackQueue>();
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
