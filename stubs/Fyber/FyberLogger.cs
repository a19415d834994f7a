// Stand-in for the Fyber SDK's FyberPlugin.FyberLogger: switches the SDK's log lines on or off.
using UnityEngine;

namespace FyberPlugin
{
    public static class FyberLogger
    {
        private static bool s_enabled;

        public static void EnableLogging(bool a_enabled)
        {
            s_enabled = a_enabled;
        }

        internal static void Log(string a_message)
        {
            if (s_enabled)
            {
                Debug.Log("[Fyber] " + a_message);
            }
        }
    }
}
