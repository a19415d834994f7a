// Stand-in for Unity's UnityEngine.Time: advanced by the Engine's frames, which the host steps.
// Time is never scaled, so the scaled and unscaled clocks are one.
namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; private set; }

        public static float deltaTime { get; private set; }

        public static float unscaledTime
        {
            get { return time; }
        }

        public static float unscaledDeltaTime
        {
            get { return deltaTime; }
        }

        public static float fixedDeltaTime { get; } = 0.02f;

        public static int frameCount { get; private set; }

        public static float realtimeSinceStartup
        {
            get { return time; }
        }

        internal static void Advance(float a_deltaTime)
        {
            frameCount++;
            deltaTime = a_deltaTime;
            time += a_deltaTime;
        }

        internal static void ResetClock()
        {
            time = deltaTime = 0f;
            frameCount = 0;
        }
    }
}
