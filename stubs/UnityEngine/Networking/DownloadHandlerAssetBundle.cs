// Stand-in for Unity's UnityEngine.Networking.DownloadHandlerAssetBundle: turns a fetched bundle
// file into an AssetBundle named after the file.
using System;
using System.IO;

namespace UnityEngine.Networking
{
    public sealed class DownloadHandlerAssetBundle : DownloadHandler
    {
        AssetBundle m_assetBundle;

        /// <summary>The bundle of a finished request, or null when it failed.</summary>
        public static AssetBundle GetContent(UnityWebRequest www)
        {
            var temp_handler = (DownloadHandlerAssetBundle)www.downloadHandler;
            if (!www.isDone || www.isNetworkError || www.isHttpError) return null;
            if (temp_handler.m_assetBundle == null)
            {
                temp_handler.m_assetBundle = new AssetBundle(BundleName(www.url), temp_handler.text);
            }
            return temp_handler.m_assetBundle;
        }

        /// <summary>The last part of a URL or path, e.g. "ui.hd".</summary>
        internal static string BundleName(string a_url)
        {
            Uri temp_uri;
            return Path.GetFileName(Uri.TryCreate(a_url, UriKind.Absolute, out temp_uri) ? temp_uri.LocalPath : a_url);
        }
    }
}
