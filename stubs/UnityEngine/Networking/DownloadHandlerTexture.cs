// Stand-in for Unity's UnityEngine.Networking.DownloadHandlerTexture: a fetched image becomes a
// blank placeholder texture (images are not decoded here; art is not rebuilt).
namespace UnityEngine.Networking
{
    public sealed class DownloadHandlerTexture : DownloadHandler
    {
        /// <summary>A blank texture for a finished request, or null when it failed.</summary>
        public static Texture2D GetContent(UnityWebRequest www)
        {
            if (!www.isDone || www.isNetworkError || www.isHttpError) return null;
            return new Texture2D(1, 1);
        }
    }
}
