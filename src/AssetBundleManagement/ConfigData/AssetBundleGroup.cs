namespace AssetBundleManagement.ConfigData
{
    using System.Collections.Generic;
    using UnityEngine;

    /// <summary>
    ///  Asset bundle group config definition.
    /// </summary>
    [CreateAssetMenu(fileName = "AssetBundleGroup", menuName = "Data/AssetBundleGroup", order = 1)]
    public class AssetBundleGroup : ScriptableObject
    {
        // Properties
        public string Name;
        public bool IsRemoteHosted;
        public List<AssetBundleDefinition> AssetBundleDefinitions;

        /// <summary>
        ///  Returns the definition for the given assetBundle.
        /// </summary>
        public AssetBundleDefinition GetDefinitionByName(string a_name)
        {
            // A linear scan returns the first definition whose BundleName matches exactly and
            // case-sensitively, so a duplicate name later in the list is never reached. A null
            // list throws here.
            foreach (var def in AssetBundleDefinitions)
            {
                if (def.BundleName == a_name)
                {
                    return def;
                }
            }

            // not found
            return null;
        }
    }
}
