// Stand-in for the Fyber SDK's FyberPlugin.NetworkBannerSize: a banner size asked of a network.
namespace FyberPlugin
{
    public class NetworkBannerSize
    {
        public readonly AdSize size;

        public NetworkBannerSize(AdSize a_size)
        {
            size = a_size;
        }
    }
}
