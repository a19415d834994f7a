// Stand-in for Unity's UnityEngine.Networking.UnityWebRequestAssetBundle: a GET of a bundle file that
// is kept in Caching's folder by bundle name and hash; a copy cached for that hash is read instead
// of fetching again.
using System.IO;

namespace UnityEngine.Networking
{
    public static class UnityWebRequestAssetBundle
    {
        public static UnityWebRequest GetAssetBundle(string uri, Hash128 hash, uint crc)
        {
            var temp_request = new UnityWebRequest(uri, "GET", null, null, new DownloadHandlerAssetBundle());
            temp_request.m_cacheFile = Path.Combine(Caching.CacheFolder, DownloadHandlerAssetBundle.BundleName(uri), hash.ToString());
            return temp_request;
        }
    }
}
