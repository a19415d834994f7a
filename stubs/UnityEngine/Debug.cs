// Stand-in for Unity's UnityEngine.Debug: writes to the console (standard error, so that the
// host's screen on standard output stays readable); errors are kept for tests.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message)
        {
            Console.Error.WriteLine(message);
        }

        public static void LogWarning(object message)
        {
            Console.Error.WriteLine("Warning: " + message);
        }

        public static void LogError(object message)
        {
            Engine.LoggedErrors.Add(Convert.ToString(message));
            Console.Error.WriteLine("Error: " + message);
        }

        public static void LogException(Exception exception)
        {
            Engine.LoggedErrors.Add(exception.ToString());
            Console.Error.WriteLine("Exception: " + exception);
        }
    }
}
