using UnityEngine;

namespace ZALVOTEC.Utils.Debugging
{
    /// <summary>
    /// Tagged log lines, shown only up to the chosen level of detail.
    /// </summary>
    public static class Logger
    {
        /// <summary>
        /// From the least detail to the most; a line is shown when its level is not above logLevel.
        /// </summary>
        public enum LogLevel
        {
            ERRORS,
            LOG,
            FLOW,
            VERBOSE
        }

        public static LogLevel logLevel = LogLevel.LOG;

        public static void Log(string a_tag, object a_message, LogLevel a_level)
        {
            if (a_level <= logLevel)
            {
                Debug.Log("[" + a_tag + "] " + a_message);
            }
        }

        public static void Error(string a_tag, object a_message, LogLevel a_level)
        {
            if (a_level <= logLevel)
            {
                Debug.LogError("[" + a_tag + "] " + a_message);
            }
        }
    }
}
