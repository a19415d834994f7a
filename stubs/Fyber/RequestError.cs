// Stand-in for the Fyber SDK's FyberPlugin.RequestError: why an ad request could not be made.
namespace FyberPlugin
{
    public class RequestError
    {
        public string Description { get; private set; }

        internal RequestError(string a_description)
        {
            Description = a_description;
        }
    }
}
