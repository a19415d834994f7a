// Stand-in for Unity's UnityEngine.Screen: the display's size in pixels.
namespace UnityEngine
{
    public static class Screen
    {
        public static int width { get; } = 1920;

        public static int height { get; } = 1080;

        public static Resolution currentResolution
        {
            get { return new Resolution { width = width, height = height }; }
        }
    }
}
