// Stand-in for the Fyber SDK's FyberPlugin.AdStatus: how an ad ended.
namespace FyberPlugin
{
    public enum AdStatus
    {
        OK
    }
}
