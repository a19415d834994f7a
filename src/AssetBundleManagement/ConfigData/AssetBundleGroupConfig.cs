namespace AssetBundleManagement.ConfigData
{
    using System.Collections.Generic;
    using System.IO;

    using UnityEngine;

    /// <summary>
    ///  This config holds all the information needed for our different
    /// asset bundle variations and groups.
    /// </summary>
    [CreateAssetMenu(fileName = "AssetBundleGroupConfig", menuName = "Data/AssetBundleGroupConfig", order = 0)]
    public class AssetBundleGroupConfig : ScriptableObject
    {
        // HD and SD Definitions

        /// HD
        [Header("Variant Definitions")]
        public string HdVariantSuffix;

        /// <summary>
        ///  SD variant suffix
        /// </summary>
        public string SdVariantSuffix;

        // Asset Bundles Groups
        [Header("Asset Groups")]
        [SerializeField]
        private List<AssetBundleGroup> AssetBundleGroups;

        // members
        private Dictionary<string, AssetBundleGroup> m_assetBundleGroupMap;

        /// <summary>
        ///  Returns a map of all groups indexed by the name of the group.
        /// </summary>
        public Dictionary<string, AssetBundleGroup> AssetBundleBundleGroupMap
        {
            get
            {
                // lazy create group map
                if (m_assetBundleGroupMap == null)
                {
                    // The map is built once and cached. Groups added to AssetBundleGroups after
                    // the first read will not show up in the map.
                    CreateMap();
                }

                return m_assetBundleGroupMap;
            }
        }

        /// <summary>
        ///  Returns the sub folder for the asset bundles.
        /// </summary>
        public static string Subfolder
        {
            get
            {
                return "AssetBundles";
            }
        }

        /// <summary>
        ///  Returns the path to the folder
        /// containing all asset bundles.
        /// NOTE: This is different on different platforms, do not use this must
        /// use Unity WWW service since this resides on the jar file.
        /// </summary>
        public static string AssetBundleLoadPath
        {
            get
            {
                // On Android streamingAssetsPath points inside the compressed package, so this
                // path works only through a web request loader and not through System.IO.
                string workingPath = Path.Combine(Application.streamingAssetsPath, Subfolder);
                Debug.Log("streaming path = " + workingPath);
                return workingPath;
            }
        }

        /// <summary>
        ///  Returns the path to the folder
        /// containing all asset bundles to save in the editor.
        /// NOTE: This is different on different platforms, do not use this must
        /// use Unity WWW service since this resides on the jar file.
        /// </summary>
        public static string AssetBundleSavePath
        {
            get
            {
                // This returns the same folder as AssetBundleLoadPath, so bundles built in the
                // editor land where the runtime looks for them.
                string workingPath = Path.Combine(Application.streamingAssetsPath, Subfolder);
                Debug.Log("streaming path = " + workingPath);
                return workingPath;
            }
        }

        /// <summary>
        ///  Returns a list of AssetBundle definitions for the group with the given name.
        /// </summary>
        /// <param name="a_groupName"></param>
        /// <returns></returns>
        public List<AssetBundleDefinition> GetAssetBundleDefinitions(string a_groupName)
        {
            // An unknown group name throws KeyNotFoundException from the indexer and does not
            // return null.
            return AssetBundleBundleGroupMap[a_groupName].AssetBundleDefinitions;
        }

        /// <summary>
        ///  Creates a map of group name to group.
        /// </summary>
        private void CreateMap()
        {
            m_assetBundleGroupMap = new Dictionary<string, AssetBundleGroup>();

            // Dictionary.Add throws on a duplicate group name and on a null Name. If a group's
            // Name is null, the map stays half built and that exception comes back on a later
            // read.
            for (int i = 0; i < AssetBundleGroups.Count; ++i)
            {
                m_assetBundleGroupMap.Add(AssetBundleGroups[i].Name, AssetBundleGroups[i]);
            }
        }
    }
}
