// Stand-in for the Fyber SDK's FyberPlugin.AdSize: a banner's width and height.
namespace FyberPlugin
{
    public struct AdSize
    {
        public readonly int width;
        public readonly int height;

        public AdSize(int a_width, int a_height)
        {
            width = a_width;
            height = a_height;
        }
    }
}
