// Stand-in for Unity's UnityEngine.Networking.UnityWebRequestTexture: a GET of an image.
namespace UnityEngine.Networking
{
    public static class UnityWebRequestTexture
    {
        public static UnityWebRequest GetTexture(string uri)
        {
            return new UnityWebRequest(uri, "GET", null, null, new DownloadHandlerTexture());
        }
    }
}
