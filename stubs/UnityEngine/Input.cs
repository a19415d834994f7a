// Stand-in for Unity's UnityEngine.Input: the keys and mouse buttons that the host sets between
// frames. The host moves no pointer, so it stays at (0, 0, 0).
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        static readonly HashSet<KeyCode> s_held = new HashSet<KeyCode>();
        static readonly Dictionary<KeyCode, int> s_changedFrame = new Dictionary<KeyCode, int>();

        public static Vector3 mousePosition { get; }

        public static bool GetKey(KeyCode key)
        {
            return s_held.Contains(key);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return GetKey(key) && ChangedThisFrame(key);
        }

        public static bool GetMouseButtonDown(int button)
        {
            return GetKey(KeyCode.Mouse0 + button) && ChangedThisFrame(KeyCode.Mouse0 + button);
        }

        public static bool GetMouseButtonUp(int button)
        {
            return !GetKey(KeyCode.Mouse0 + button) && ChangedThisFrame(KeyCode.Mouse0 + button);
        }

        /// <summary>
        /// Presses or releases a key, or mouse button n as KeyCode.Mouse0 + n; the next frame sees
        /// it go down or up.
        /// </summary>
        internal static void SetKey(KeyCode a_key, bool a_down)
        {
            if (a_down) s_held.Add(a_key);
            else s_held.Remove(a_key);
            s_changedFrame[a_key] = Time.frameCount + 1;
        }

        static bool ChangedThisFrame(KeyCode a_key)
        {
            int temp_frame;
            return s_changedFrame.TryGetValue(a_key, out temp_frame) && temp_frame == Time.frameCount;
        }
    }
}
