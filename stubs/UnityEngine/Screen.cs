// Stand-in for Unity's UnityEngine.Screen: the display's size in pixels, which the host may set.
namespace UnityEngine
{
    public static class Screen
    {
        public static int width { get; internal set; } = 1920;

        public static int height { get; internal set; } = 1080;

        public static Resolution currentResolution
        {
            get { return new Resolution { width = width, height = height }; }
        }
    }
}
