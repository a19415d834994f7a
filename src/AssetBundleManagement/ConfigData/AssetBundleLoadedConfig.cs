/*
 * Static registry of bundle configs shared by the whole process and keyed by name. Adding a config
 * with an existing name replaces the earlier one, and a lookup returns false when the name is
 * absent.
 */
using System.Collections.Generic;
using UnityEngine;

namespace AssetBundleManagement.ConfigData
{
	public class AssetBundleLoadedConfig : MonoBehaviour 
	{
        private static Dictionary<string, AssetBundleConfig> m_loadedAssetBundleConfigs = new Dictionary<string, AssetBundleConfig>();

        public static void AddNewLoadedConfig(AssetBundleConfig a_config)
        {
            m_loadedAssetBundleConfigs[a_config.Name] = a_config;
        }

        public static bool TryGetLoadedConfig(string a_bundleName, out AssetBundleConfig a_config)
        {
            return m_loadedAssetBundleConfigs.TryGetValue(a_bundleName, out a_config);
        }
	}
}
