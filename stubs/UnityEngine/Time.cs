// Stand-in for Unity's UnityEngine.Time: advanced by the Engine's frames, which the host steps.
namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; private set; }

        public static float deltaTime { get; private set; }

        public static float unscaledTime { get; private set; }

        public static float unscaledDeltaTime { get; private set; }

        public static float timeScale { get; set; } = 1f;

        public static float fixedDeltaTime { get; set; } = 0.02f;

        public static int frameCount { get; private set; }

        public static float realtimeSinceStartup
        {
            get { return unscaledTime; }
        }

        internal static void Advance(float a_deltaTime)
        {
            frameCount++;
            unscaledDeltaTime = a_deltaTime;
            unscaledTime += a_deltaTime;
            deltaTime = a_deltaTime * timeScale;
            time += deltaTime;
        }

        internal static void ResetClock()
        {
            time = deltaTime = unscaledTime = unscaledDeltaTime = 0f;
            timeScale = 1f;
            frameCount = 0;
        }
    }
}
