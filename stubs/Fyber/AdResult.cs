// Stand-in for the Fyber SDK's FyberPlugin.AdResult: what AdFinished reports about a played ad.
namespace FyberPlugin
{
    public class AdResult
    {
        public AdFormat AdFormat { get; private set; }
        public AdStatus Status { get; private set; }
        public string Message { get; private set; }

        internal AdResult(AdFormat a_format, AdStatus a_status, string a_message)
        {
            AdFormat = a_format;
            Status = a_status;
            Message = a_message;
        }
    }
}
