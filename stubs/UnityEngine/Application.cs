// Stand-in for Unity's UnityEngine.Application. Paths, platform, version, identifier and
// reachability come from settings (environment variables) with defaults:
// UNITY_PERSISTENT_DATA_PATH, UNITY_STREAMING_ASSETS_PATH, UNITY_PLATFORM, UNITY_APP_VERSION,
// UNITY_APP_IDENTIFIER, UNITY_INTERNET ("none" for offline). OpenURL logs the address and keeps
// it in OpenedURLs, and the app loses its focus to the page and gets it back (the next frame's
// OnApplicationFocus false, then true); Quit asks the host to stop.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        public delegate void AdvertisingIdentifierCallback(string advertisingId, bool trackingEnabled, string errorMsg);

        internal static readonly List<string> OpenedURLs = new List<string>();

        static string Setting(string a_name, string a_default)
        {
            var temp_value = Environment.GetEnvironmentVariable(a_name);
            return string.IsNullOrEmpty(temp_value) ? a_default : temp_value;
        }

        public static string persistentDataPath
        {
            get
            {
                var temp_path = Setting("UNITY_PERSISTENT_DATA_PATH", Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "game"));
                Directory.CreateDirectory(temp_path);
                return temp_path;
            }
        }

        public static string streamingAssetsPath
        {
            get { return Setting("UNITY_STREAMING_ASSETS_PATH", Path.Combine(AppContext.BaseDirectory, "StreamingAssets")); }
        }

        public static string dataPath
        {
            get { return AppContext.BaseDirectory.TrimEnd('/', '\\'); }
        }

        public static RuntimePlatform platform
        {
            get
            {
                RuntimePlatform temp_platform;
                return Enum.TryParse(Setting("UNITY_PLATFORM", "Android"), out temp_platform) ? temp_platform : RuntimePlatform.Android;
            }
        }

        public static string version
        {
            get { return Setting("UNITY_APP_VERSION", "1.0.0"); }
        }

        public static string identifier
        {
            get { return Setting("UNITY_APP_IDENTIFIER", "com.game.app"); }
        }

        public static bool isEditor
        {
            get { return false; }
        }

        public static bool isPlaying
        {
            get { return true; }
        }

        public static int targetFrameRate { get; set; } = -1;

        public static SystemLanguage systemLanguage
        {
            get { return SystemLanguage.English; }
        }

        public static NetworkReachability internetReachability
        {
            get { return Setting("UNITY_INTERNET", "lan") == "none" ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork; }
        }

        public static void OpenURL(string url)
        {
            OpenedURLs.Add(url);
            Debug.Log("OpenURL: " + url);
            Engine.RunNextFrame(() =>
            {
                Engine.SendToAll("OnApplicationFocus", false);
                Engine.SendToAll("OnApplicationFocus", true);
            });
        }

        public static void Quit()
        {
            Engine.QuitRequested = true;
        }

        /// <summary>
        /// This device gives no advertising identifier: the request is refused.
        /// </summary>
        public static bool RequestAdvertisingIdentifierAsync(AdvertisingIdentifierCallback delegateMethod)
        {
            return false;
        }
    }
}
