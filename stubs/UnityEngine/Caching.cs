// Stand-in for Unity's UnityEngine.Caching: the bundle cache is the folder UnityCache under
// Application.persistentDataPath.
using System.IO;

namespace UnityEngine
{
    public static class Caching
    {
        internal static string CacheFolder
        {
            get { return Path.Combine(Application.persistentDataPath, "UnityCache"); }
        }

        /// <summary>Deletes every cached bundle.</summary>
        public static bool ClearCache()
        {
            if (Directory.Exists(CacheFolder)) Directory.Delete(CacheFolder, true);
            return true;
        }
    }
}
