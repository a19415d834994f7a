using System;
using UnityEngine;

namespace IxvoVia
{
    /// <summary>
    /// Calls its listeners each time the device's back key (Escape) goes down. The component that
    /// watches the key is made by the first listener and lives across scene loads.
    /// </summary>
    public class GCBackButtonMessenger : MonoBehaviour
    {
        private static GCBackButtonMessenger s_instance;
        private static Action s_listeners;

        public static void RegisterListener(Action a_listener)
        {
            if (s_instance == null)
            {
                GameObject temp_object = new GameObject("GCBackButtonMessenger");
                DontDestroyOnLoad(temp_object);
                s_instance = temp_object.AddComponent<GCBackButtonMessenger>();
            }
            s_listeners += a_listener;
        }

        public static void DeRegisterListener(Action a_listener)
        {
            s_listeners -= a_listener;
        }

        private void Update()
        {
            if (Input.GetKeyDown(KeyCode.Escape) && s_listeners != null)
            {
                s_listeners();
            }
        }
    }
}
