using AssetBundleManagement.ConfigData;
using PriraRen.Skeleton.Analytics.Managers;
using System;
using System.IO;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
///  Loads the asset bundle config file which holds asset bundle definitions.
/// </summary>
[ExecuteInEditMode]
public class AssetBundleConfigFileUtility : MonoBehaviour
{
    // Properties
    public event Action<AssetBundleConfigFile> OnLoadComplete;

    // Members
    private string m_assetBundleDataPath;
    /// <summary>
    /// The remote key is "asset_bundle_config", and an empty string is the fallback value.
    /// JsonUtility throws on empty input, so LoadRemoteConfig depends on the manager giving a real
    /// value.
    /// </summary>
    private static PriraRen.Skeleton.Analytics.Managers.RemoteConfigValueManager.RemoteConfigValue m_remoteConfigValue = new RemoteConfigValueManager.RemoteConfigValue("asset_bundle_config", string.Empty);

    // File names
    private const string c_fileName = "firebaseJson.txt";
    private const string c_bundleConfigFilename = "AssetBundleConfig.gc";
    private const string c_bundleConfigUrlFilename = "AssetBundleConfigUrl.gc";

    // www loader
    private WWW m_www;
    private bool m_isDownloadActive;

    /// <summary>
    ///  initializes variables
    /// </summary>
    private void Awake()
    {
        // The second argument begins with a slash, which Path.Combine treats as rooted, so it
        // drops dataPath and returns only that path.
        m_assetBundleDataPath = Path.Combine(Application.dataPath, "/Editor/AssetBundleData/FireBase/");   
    }

    /// <summary>
    ///  Caches the remote config to a file so we can load it when we restart the app.
    /// </summary>
    public void CacheRemoteConfig(AssetBundleConfigFile a_assetBundleConfigFile)
    {
        var configFilePath = Path.Combine(Application.persistentDataPath, c_bundleConfigFilename);
        // This overwrites any earlier cache. LoadCachedRemoteConfig reads the file back with
        // JsonUtility, so both sides must use the same type.
        File.WriteAllText(configFilePath, JsonUtility.ToJson(a_assetBundleConfigFile));
    }

    /// <summary>
    ///  Caches the url for the remote config to a file so we can load it when we restart the app.
    /// </summary>
    public void CacheRemoteConfigUrl(string a_url)
    {
        var configFilePath = Path.Combine(Application.persistentDataPath, c_bundleConfigUrlFilename);
        File.WriteAllText(configFilePath, a_url);
    }

    /// <summary>
    ///  Loads a cached remote config, returns an empty class if no cache exists.
    /// </summary>
    /// <returns></returns>
    public void LoadCachedRemoteConfig()
    {
        var configFilePath = Path.Combine(Application.persistentDataPath, c_bundleConfigFilename);
        FixLoadPath(ref configFilePath);

        UnityWebRequest www = UnityWebRequest.Get(configFilePath);

        www.SendWebRequest();
        // This busy-waits on the calling thread until the read finishes, so the caller is blocked.
        // It works only because the source is a local file.
        while (!www.isDone)
        {
            // wait
        }

        // A missing cache file shows up as an error here. It gives an empty config through the
        // callback instead of an exception.
        if (www.isNetworkError || www.isHttpError)
        {
            Debug.LogWarning(string.Format("Network error: {0}", www.error));

            // load empty config
            DownloadComplete(new AssetBundleConfigFile());
            return;
        }

        // A file that is present but empty deserializes to null, which the next check turns into
        // an empty config.
        var assetBundleConfigFile = JsonUtility.FromJson<AssetBundleConfigFile>(www.downloadHandler.text);

        if (assetBundleConfigFile == null)
        {
            assetBundleConfigFile = new AssetBundleConfigFile();
        }

        DownloadComplete(assetBundleConfigFile);
    }

    /// <summary>
    ///  Loads a cached remote config url, returns an empty string if no cache exists.
    /// </summary>
    /// <returns></returns>
    public string LoadCachedRemoteConfigUrl()
    {
        var configFileUrlPath = Path.Combine(Application.persistentDataPath, c_bundleConfigUrlFilename);
        FixLoadPath(ref configFileUrlPath);

        UnityWebRequest www = UnityWebRequest.Get(configFileUrlPath);

        www.SendWebRequest();
        while (!www.isDone)
        {
            // wait
        }

        // Callers get an empty string both when no cache exists and when the read fails.
        if (www.isNetworkError || www.isHttpError)
        {
            Debug.LogError(string.Format("Network error: {0}", www.error));
            return string.Empty;
        }

        return www.downloadHandler.text;
    }

    /// <summary>
    ///  Loads asset bundle local config file and deserializes it.
    /// </summary>
    public void LoadLocalConfig()
    {
        var configFilePath = Path.Combine(AssetBundleGroupConfig.AssetBundleLoadPath, c_fileName);
        // WWW is asynchronous. Update polls it while m_isDownloadActive is true and delivers the
        // result.
        m_www = new WWW(configFilePath);
        m_isDownloadActive = true;
    }

    /// <summary>
    ///  Loads asset bundle remote config file and deserializes it.
    /// </summary>
    public void LoadRemoteConfig()
    {
        string value = string.Empty;
        // If the key is missing, value keeps its empty default.
        RemoteConfigManager.Instance.TryGetConfigValue(m_remoteConfigValue, ref value);

        AssetBundleConfigFile assetBundleConfigFile = JsonUtility.FromJson<AssetBundleConfigFile>(value);

        if (assetBundleConfigFile == null)
        {
            assetBundleConfigFile = new AssetBundleConfigFile();
        }

        DownloadComplete(assetBundleConfigFile);
    }

    /// <summary>
    ///  Waits for the file load to complete.
    /// </summary>
    private void Update()
    {
        if (!m_isDownloadActive) { return; }

        if (m_www.isDone)
        {
            // A failed load also reports isDone, so only the text of a successful load is parsed.
            // A failed load or a null result falls back to an empty config.
            var assetBundleConfigFile = string.IsNullOrEmpty(m_www.error) ? JsonUtility.FromJson<AssetBundleConfigFile>(m_www.text) : null;
            if (assetBundleConfigFile == null)
            {
                assetBundleConfigFile = new AssetBundleConfigFile();
            }
            DownloadComplete(assetBundleConfigFile);
        }

        if (m_www.error != null)
        {
            Debug.LogError("AssetBundleConfigFileUtility download ERROR");
        }
    }

    /// <summary>
    ///  Invokes the AssetBundleConfigFile delegate, after the file is loaded.
    /// </summary>
    private void DownloadComplete(AssetBundleConfigFile a_assetBundleConfigFile)
    {
        // The flag is cleared before listeners run, so a listener can start another load without
        // this call resetting it.
        m_isDownloadActive = false;

        if (OnLoadComplete != null)
        {
            OnLoadComplete(a_assetBundleConfigFile);
        }
    }

    private void FixLoadPath(ref string a_path)
    {
        a_path = "file://" + a_path;
    }
}
