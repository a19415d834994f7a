/*
 * Boot step that loads the asset bundle config files, then the initial bundle groups, and marks
 * boot finished once every bundle has loaded. Init starts a chain of callbacks on the config
 * utility's OnLoadComplete event: first the local config, then the remote one, then the cached
 * one. Each is stored on the loader before LoadGroups runs. Download callbacks update the counters
 * and per-bundle progress. CheckComplete then chooses between finishing, retrying with another
 * load type, or throwing.
 */
using System.Collections.Generic;
using AssetBundleManagement;
using AssetBundleManagement.ConfigData;
using AssetBundleManagement.Exceptions;
using PriraRen.Skeleton;
using UnityEngine;

public class AssetServiceBootInstance : AbstractBootInstance
{
	[SerializeField] 
	public AssetBundleGroupConfig m_assetBundleGroupConfig;

	[SerializeField]
    public AssetBundleConfigFileUtility m_assetBundleConfigFileUtility;

	[SerializeField]
    public AbstractAssetService m_assetService;

	public List<AssetBundleGroup> InitialGroupsToLoad;

	int m_numOfBundles;
	int m_numSuccess;
	int m_numFail;

    /// <summary>
    /// One retry round per load type; CheckComplete spends them in the order remote, cached, local.
    /// </summary>
    private int m_remoteRetryAttempts = 1;
    private int m_cachedAttempts = 1;
    private int m_localAttempts = 1;

	Dictionary<string, float> m_totalProgress;
	List<string> m_failedBundleNames;

	bool m_isBundleHashPairsReady;
	public AssetLoader m_assetLoader;
	AssetVendor m_assetVendor;

	public override void Init()
	{
		m_assetLoader = m_assetService.GetAssetLoader();
		m_assetVendor = m_assetService.GetAssetVendor();

		// Empty placeholders so the loader has config objects before the real files arrive.
		m_assetLoader.LocalConfig = new AssetBundleConfigFile();
		m_assetLoader.RemoteConfig = new AssetBundleConfigFile();
        m_assetLoader.CachedConfig = new AssetBundleConfigFile();

		m_assetBundleConfigFileUtility.OnLoadComplete += LocalFileLoad;
		m_assetBundleConfigFileUtility.LoadLocalConfig();
	}

	void LocalFileLoad(AssetBundleConfigFile a_assetBundleConfigFile)
	{
        // Each stage unsubscribes itself before subscribing the next, so an OnLoadComplete event
        // reaches only the stage that is waiting for it.
        m_assetBundleConfigFileUtility.OnLoadComplete -= LocalFileLoad;

		m_assetLoader.LocalConfig = a_assetBundleConfigFile;

		m_assetBundleConfigFileUtility.OnLoadComplete += RemoteFileLoad;
		m_assetBundleConfigFileUtility.LoadRemoteConfig();
	}

	private void RemoteFileLoad(AssetBundleConfigFile a_assetBundleConfigFile)
	{
        m_assetBundleConfigFileUtility.OnLoadComplete -= RemoteFileLoad;
        m_assetLoader.RemoteConfig = a_assetBundleConfigFile;
        m_assetBundleConfigFileUtility.OnLoadComplete += CachedFileLoad;
        m_assetBundleConfigFileUtility.LoadCachedRemoteConfig();
	}

    private void CachedFileLoad(AssetBundleConfigFile a_assetBundleConfigFile)
    {
        m_assetBundleConfigFileUtility.OnLoadComplete -= CachedFileLoad;
        m_assetLoader.CachedConfig = a_assetBundleConfigFile;
        LoadGroups();
    }

	void LoadGroups(AssetLoadType a_assetLoadType = AssetLoadType.REMOTE)
	{
		// Counters and progress start over each round; bundles already loaded report completion at
		// once through the loader, so they still count toward this round.
		Reset();
		foreach (var groupToLoad in InitialGroupsToLoad)
		{
			List<AssetBundleDefinition> assetBundleDefinitions = m_assetBundleGroupConfig.GetAssetBundleDefinitions(groupToLoad.Name);
			PopulateProgress(assetBundleDefinitions);
			// Totals are summed over all groups before any load starts, because an already-loaded
			// bundle completes synchronously and would otherwise run CheckComplete against a
			// partial count.
			m_numOfBundles += assetBundleDefinitions.Count;
		}

		foreach (var groupToLoad in InitialGroupsToLoad)
		{
			m_assetLoader.LoadGroup(groupToLoad.Name, 
				DownloadComplete, 
				DownloadError, 
				DownloadProgress, 
				a_assetLoadType);
		}
	}

	public float GetProgress()
	{
		float sum = 0f;

		foreach (KeyValuePair<string, float> item in m_totalProgress)
		{
			sum += item.Value;
		}

		// Example: four bundles at 1, 0.5, 0 and 0 give 1.5 / 4 = 0.375; with no progress yet the
		// result is 0.
		if (sum > 0)
		{
			return sum / m_numOfBundles;
		}

		return 0;
	}

	void Reset()
	{
		m_numOfBundles = 0;
		m_totalProgress = new Dictionary<string, float>();
		m_failedBundleNames = new List<string>();
		m_numSuccess = 0;
        m_numFail = 0;
	}

	void DownloadComplete(bool a_success)
	{
		m_numSuccess++;
		CheckComplete();
	}

	void DownloadProgress(float a_progress, string a_bundleName)
	{
		m_totalProgress[a_bundleName] = a_progress;
	}

	void DownloadError(string a_errorMessage, string a_bundleName)
	{
		Debug.LogError("AssetBundleServiceBootInstance - DownloadError - " + a_errorMessage);
		m_failedBundleNames.Add(a_bundleName);
		m_numFail++;

		CheckComplete();
	}

	void CheckComplete()
	{
		// Boot finishes only when every bundle of the round succeeds; a mix of successes and
		// failures that covers every bundle starts the next fallback round.
		if (m_numSuccess == m_numOfBundles)
		{
			IsBootFinished = true;
		}
		else if (m_numFail + m_numSuccess == m_numOfBundles)
		{
            // Example: with 3 bundles, 2 successes and 1 failure, the first round leads to a
            // remote retry, then a cached round, then a local round; if a fourth round also fails,
            // it throws with the failed names.
            if (m_remoteRetryAttempts > 0)
            {
                m_remoteRetryAttempts--;
                Debug.Log("LoadGroups remoteRetryAttempt");
                LoadGroups(AssetLoadType.REMOTE);
            }
            else if (m_cachedAttempts > 0)
            {
                m_cachedAttempts--;
                Debug.Log("LoadGroups cachedAttempt");
                LoadGroups(AssetLoadType.CACHED);
            }
            else if (m_localAttempts > 0)
            {
                m_localAttempts--;
                Debug.Log("LoadGroups localAttempt");
                LoadGroups(AssetLoadType.LOCAL);
            }
            else
            {
                throw new AssetBundleLoadException(m_failedBundleNames);
            }
		}
	}

	void PopulateProgress(List<AssetBundleDefinition> assetBundleDefinitions)
	{
		foreach (var assetBundleDefinition in assetBundleDefinitions)
		{
			// Add throws if the same bundle name appears twice across the initial groups.
			m_totalProgress.Add(assetBundleDefinition.BundleName, 0f);
		}
	}
}
