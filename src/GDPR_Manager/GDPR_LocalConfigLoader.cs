/*
 * Reads a JSON config file from StreamingAssets once per component and exposes the privacy URL and
 * the startup scene name. LoadConfig spins until the request completes, so it returns with the
 * properties already set, and GDPRStateManager relies on that right after calling it.
 */
using System.IO;
using UnityEngine;
using UnityEngine.Networking;

namespace GDPR_Manager
{
    public class GDPRLocalConfigLoader : MonoBehaviour
    {
        public static readonly string m_gdprConfigFolderPath = "GDPR_Config";
        public static readonly string m_gdprConfigFileName = "GDPR_Config.txt";

        private bool m_loaded = false;

        public string URL { get; private set; }
        public string SceneToLoad { get; private set; }

        public void LoadConfig()
        {
            if (m_loaded)
            {
                return;
            }

            // Set before loading, so a failed load is not retried, and URL and SceneToLoad stay
            // null.
            m_loaded = true;
            var configFolderPath = Path.Combine(Application.streamingAssetsPath, m_gdprConfigFolderPath);
            var finalPath = Path.Combine(configFolderPath, m_gdprConfigFileName);
            // UnityWebRequest can read StreamingAssets paths on platforms such as Android, where
            // they are not plain files.
            var www = UnityWebRequest.Get(finalPath);
            var opp = www.SendWebRequest();

            while (!opp.isDone)
            {
            }

            GDPRConfigData dd = null;
            try
            {
                dd = JsonUtility.FromJson<GDPRConfigData>(www.downloadHandler.text);
            }
            catch (System.ArgumentException)
            {
            }

            if (dd == null)
            {
                return;
            }

            URL = dd.m_url;
            SceneToLoad = dd.m_startupScene;
        }
    }

    [System.Serializable]
    public class GDPRConfigData
    {
        public string m_startupScene;
        public string m_startupScenePath;
        public string m_url;
    }
}
