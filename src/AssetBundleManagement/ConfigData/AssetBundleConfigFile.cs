namespace AssetBundleManagement.ConfigData
{
    using System.Collections.Generic;

    /// <summary>
    ///  Config used to store history of assetbundle hash/crcs between versions
    /// of the AssetBundles.  This is needed for remote DLC asset bundles.
    /// </summary>
    [System.Serializable]
    public class AssetBundleConfigFile
    {
        /// <summary>
        /// JsonUtility serializes only public fields, so this field name is also the JSON key that
        /// saved and remote copies must use.
        /// </summary>
        public List<AssetBundleConfig> m_assetBundleConfigs;

        /// <summary>
        ///  Constructor.
        /// </summary>
        public AssetBundleConfigFile()
        {
            // Starts empty so a freshly built instance can stand in for a missing or unreadable
            // config and give callers an empty list.
            m_assetBundleConfigs = new List<AssetBundleConfig>();
        }
    }

    /// <summary>
    ///  Helper class for holding a particular assetBundle's hash and crc.
    /// </summary>
    [System.Serializable]
    public class AssetBundleConfig
    {
        public string Name;
        public string Hash;
        /// <summary>
        /// Unsigned, so a CRC in the upper half of the 32-bit range must stay unsigned all the way
        /// through the JSON and must not be read as an int.
        /// </summary>
        public uint Crc;
    }
}
