/*
 * Loads and unloads groups of asset bundles from one of three sources: the local path, a remote
 * URL read from remote config, or a remote URL cached earlier. LoadGroup turns each bundle
 * definition into a bundle name and finds its hash and CRC in the matching config file. It then
 * hands the download to the web loader module, which reports back through AddAsyncLoadedBundle and
 * the caller's handlers. The LocalConfig, RemoteConfig and CachedConfig files are assigned from
 * outside and must be set before any load, because the lookups read them directly. Loaded bundles
 * live in one map, which the vendor searches when assets are requested.
 */
using System;
using System.Collections.Generic;
using AssetBundleManagement.ConfigData;
using UnityEngine;
using PriraRen.Skeleton.Analytics.Managers;

namespace AssetBundleManagement
{
	public class AssetLoader 
	{
		/// <summary>
		/// Selects the HD variant suffix instead of the SD one when a definition has variants.
		/// </summary>
		private readonly bool m_useHdVariants;

		private readonly AssetBundleGroupConfig m_assetBundleGroupConfig;

		/// <summary>
		/// Holds the bundles loaded so far. AddAsyncLoadedBundle adds them under the bundle's own
		/// name and UnloadBundle removes them.
		/// </summary>
		private readonly Dictionary<string, AssetBundle> m_loadedAssetBundles;

		private AssetWebLoaderModule m_webLoaderModule;

		private AssetBundleConfigFileUtility m_assetBundleConfigFileUtility;

		private const string m_firebaseAssetBundleUrlParameter = "asset_bundle_url";

        /// <summary>
        /// Remote-config entry read to get the remote bundle URL; its default value is the local
        /// load path.
        /// </summary>
        private static RemoteConfigValueManager.RemoteConfigValue m_configAssetBundleURL = new RemoteConfigValueManager.RemoteConfigValue(m_firebaseAssetBundleUrlParameter, AssetBundleGroupConfig.AssetBundleLoadPath);

		public AssetLoader(AssetBundleGroupConfig a_bundleGroupConfig, AssetWebLoaderModule a_webLoaderModule,
			AssetBundleConfigFileUtility a_assetBundleConfigFileUtility, bool a_useHdVariant)
		{
			m_assetBundleGroupConfig = a_bundleGroupConfig;
			m_useHdVariants = a_useHdVariant;
			m_webLoaderModule = a_webLoaderModule;
			m_assetBundleConfigFileUtility = a_assetBundleConfigFileUtility;
			m_loadedAssetBundles = new Dictionary<string, AssetBundle>();
		}

		public AssetBundleConfigFile LocalConfig { get; set; }

		public AssetBundleConfigFile RemoteConfig { get; set; }

		public AssetBundleConfigFile CachedConfig { get; set; }

		public Dictionary<string, AssetBundle> GetCurrentLoadedAssetBundles()
		{
			return m_loadedAssetBundles;
		}

		public void LoadGroup(string a_groupName, Action<bool> a_completeHandler = null,
			Action<string, string> a_downloadErrorHandler = null, Action<float, string> a_downloadProgressHandler = null, AssetLoadType a_assetLoadType = AssetLoadType.REMOTE)
		{
			// The dictionary indexer throws KeyNotFoundException when the group name is not in the
			// config.
			var assetBundleGroup = m_assetBundleGroupConfig.AssetBundleBundleGroupMap[a_groupName];

            // OnNewAppVersion is passed in as a callback, and it clears Unity's bundle cache.
            bool canLoadRemote = RemoteConfigVersioningHelper.CanUseRemoteConfig(OnNewAppVersion);
			// A group that is not hosted remotely, or any group when remote config cannot be used,
			// is forced to LOCAL whatever load type the caller asked for, including CACHED.
			if (!assetBundleGroup.IsRemoteHosted || !canLoadRemote)
            {
				a_assetLoadType = AssetLoadType.LOCAL;
            }

			// The same three handlers are passed to every bundle load in the group.
			for (int i = 0; i < assetBundleGroup.AssetBundleDefinitions.Count; i++)
			{
				LoadBundle(assetBundleGroup.AssetBundleDefinitions[i], a_completeHandler, a_downloadErrorHandler,
					a_downloadProgressHandler, a_assetLoadType);
			}
		}

		private void OnNewAppVersion()
		{
			bool success = Caching.ClearCache();
			Debug.Log("AssetLoader - Cleared cache = " + success);
		}

		public void UnloadGroup(string a_groupName)
		{
			var assetBundleGroup = m_assetBundleGroupConfig.AssetBundleBundleGroupMap[a_groupName];
			for (int i = 0; i < assetBundleGroup.AssetBundleDefinitions.Count; i++)
			{
				UnloadBundle(assetBundleGroup.AssetBundleDefinitions[i]);
			}
		}

		private void LoadBundle(AssetBundleDefinition a_assetBundleDefinition, Action<bool> a_completeHandler = null,
			Action<string, string> a_downloadErrorHandler = null, Action<float, string> a_downloadProgressHandler = null, AssetLoadType a_assetLoadType = AssetLoadType.REMOTE)
		{
			string assetDefinitonSuffix = GetAssetDefinitonSuffix(a_assetBundleDefinition);
			// A bundle already in the map skips the download and reports success at once, so
			// loading a group again only fetches the bundles still missing.
			if (m_loadedAssetBundles.ContainsKey(assetDefinitonSuffix))
			{
				if (a_completeHandler != null)
				{
					a_completeHandler.Invoke(true);
				}

				return;
			}

            // The config is looked up before the URL is chosen, so a missing entry throws before
            // any download starts.
            AssetBundleConfig assetBundleConfig = GetAssetBundleConfig(assetDefinitonSuffix, a_assetLoadType);
			string assetBundleUrl = string.Empty;
			switch (a_assetLoadType)
			{
				case AssetLoadType.LOCAL:
					assetBundleUrl = AssetBundleGroupConfig.AssetBundleLoadPath;
					break;
				case AssetLoadType.REMOTE:
					assetBundleUrl = GetRemoteUrlFirebase();
					break;
				case AssetLoadType.CACHED:
					assetBundleUrl = GetCachedRemoteUrl();
					break;
				default:
					throw new ArgumentOutOfRangeException("a_assetLoadType", a_assetLoadType, null);
			}

			Debug.Log("loading from: " + assetBundleUrl + " for " + a_assetLoadType.ToString() + " Hash = " + assetBundleConfig.Hash + " Crc = " + assetBundleConfig.Crc);
			// AddAsyncLoadedBundle is passed in so the loaded bundle gets recorded in this class;
			// the caller's handlers go straight to the web loader.
			m_webLoaderModule.LoadBundle(assetBundleUrl, assetDefinitonSuffix, assetBundleConfig.Hash, assetBundleConfig.Crc, AddAsyncLoadedBundle, 
                a_completeHandler, a_downloadErrorHandler,	a_downloadProgressHandler, a_assetLoadType);
		}

		private void AddAsyncLoadedBundle(AssetBundle a_bundle, AssetLoadType a_assetLoadType)
		{
			// Dictionary.Add throws if the same bundle name is added twice.
			m_loadedAssetBundles.Add(a_bundle.name, a_bundle);
			// After a remote load, the remote config and URL are stored through the utility; for
			// CACHED loads, GetCachedRemoteUrl reads the URL back through
			// LoadCachedRemoteConfigUrl.
			if (a_assetLoadType == AssetLoadType.REMOTE)
			{
				m_assetBundleConfigFileUtility.CacheRemoteConfig(RemoteConfig);
				string remoteUrl = GetRemoteUrlFirebase();
				m_assetBundleConfigFileUtility.CacheRemoteConfigUrl(remoteUrl);
			}
		}

		private void UnloadBundle(AssetBundleDefinition a_assetBundleDefinition)
		{
			string assetDefinitonSuffix = GetAssetDefinitonSuffix(a_assetBundleDefinition);
			if (!m_loadedAssetBundles.ContainsKey(assetDefinitonSuffix))
			{
				Debug.LogError("Cannot unload bundle: [" + assetDefinitonSuffix + "] as it is not currently loaded");
				return;
			}

			var assetBundle = m_loadedAssetBundles[assetDefinitonSuffix];
			// The bundle is removed from the map before it is unloaded; Unload(true) also destroys
			// objects already loaded from the bundle.
			m_loadedAssetBundles.Remove(assetDefinitonSuffix);
			assetBundle.Unload(true);
		}

		private string GetAssetDefinitonSuffix(AssetBundleDefinition a_assetBundleDefinition)
		{
			// Example: a definition named characters with HasVariant set and HD enabled gives
			// characters, a dot, then HdVariantSuffix; without a variant the result is just
			// characters.
			if (a_assetBundleDefinition.HasVariant == false)
			{
				return a_assetBundleDefinition.BundleName;
			}

			var currentVariant = m_useHdVariants ? m_assetBundleGroupConfig.HdVariantSuffix : m_assetBundleGroupConfig.SdVariantSuffix;
			return a_assetBundleDefinition.BundleName + "." + currentVariant;
		}

		private AssetBundleConfig GetAssetBundleConfig(string a_name, AssetLoadType a_assetLoadType)
        {
            // REMOTE and CACHED search their own file first and fall back to the local file when
            // the name is absent; LOCAL searches only the local file.
            if (a_assetLoadType == AssetLoadType.REMOTE)
            {
                foreach (var remoteConfigs in RemoteConfig.m_assetBundleConfigs)
                {
                    if (remoteConfigs.Name == a_name)
                    {
                        return remoteConfigs;
                    }
                }
            }

            if (a_assetLoadType == AssetLoadType.CACHED)
            {
                foreach (var cachedConfig in CachedConfig.m_assetBundleConfigs)
                {
                    if (cachedConfig.Name == a_name)
                    {
                        return cachedConfig;
                    }
                }
            }
            
			foreach (var localConfig in LocalConfig.m_assetBundleConfigs)
			{
				if (localConfig.Name == a_name)
				{
					return localConfig;
				}
			}

			// Reached only when the name appears in none of the files searched for this load type.
			throw new Exception("No remote or local asset bundle data matched the name: " + a_name);
		}

		private string GetRemoteUrlFirebase()
		{
            string remoteUrl = string.Empty;
			// The value is read on every call instead of being stored, so each remote load uses
			// the current remote-config value.
			RemoteConfigManager.Instance.TryGetConfigValue(m_configAssetBundleURL, ref remoteUrl);
            return remoteUrl;
		}

        private string GetCachedRemoteUrl()
        {
            return m_assetBundleConfigFileUtility.LoadCachedRemoteConfigUrl();
        }
	}
}
