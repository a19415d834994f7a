namespace AssetBundleManagement.Exceptions
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    ///  Occurs when an AssetBundle can not be found in Streaming Assets.
    /// </summary>
    public class AssetBundleLoadException : Exception
    {
        // Constructors
        public AssetBundleLoadException(List<string> a_assetbundleNames) : base(FormatMessage(a_assetbundleNames)) { }

        /// <summary>
        ///  Returns a formatted message.
        /// </summary>
        private static string FormatMessage(List<string> a_assetbundleNames)
        {
            // A null list gives an empty name list in the message instead of throwing.
            string names = a_assetbundleNames != null ? string.Join(", ", a_assetbundleNames.ToArray()) : string.Empty;
            // The message covers both the local streaming assets and remote hosting, since either
            // can be the source.
            return "Asset Bundles '" + names + "'.  Make sure the AssetBundle exists in the streaming assets folder and in the cloud if remote and is configured and named correctly in the AssetBundleGroupConfig.";
        }
    }

    /// <summary>
    ///  Occurs when an AssetBundle was not loaded.
    /// </summary>
    public class AssetBundleNotFoundException : Exception
    {
        /// <summary>
        ///  Constructor.
        /// </summary>
        public AssetBundleNotFoundException(string a_assetbundleName, string a_groupName) : base(FormatMessage(a_assetbundleName, a_groupName)) { }

        /// <summary>
        ///  Returns a formatted message.
        /// </summary>
        private static string FormatMessage(string a_assetBundleName, string a_groupName)
        {
            // The group name goes into the message so the mismatched AssetBundleGroupConfig entry
            // can be found.
            return "Asset Bundles '" + a_assetBundleName + "' not loaded '" + a_groupName + "'.  Make sure the AssetBundle exists and is configured and named correctly in the AssetBundleGroupConfig.";
        }
    }

    /// <summary>
    ///  Occurs when an asset is not found in a particular AssetBundle
    /// </summary>
    public class AssetNotFoundException : Exception
    {
        /// <summary>
        ///  Constructor.
        /// </summary>
        public AssetNotFoundException(string a_assetName, Type a_assetType) : base(FormatMessage(a_assetName, a_assetType)) { }

        /// <summary>
        ///  Returns a formatted message.
        /// </summary>
        private static string FormatMessage(string a_assetName, Type a_assetType)
        {
            // Type is joined into the string through ToString, so a null type shows as empty
            // parentheses.
            return "Asset '" + a_assetName + "' of type (" + a_assetType + ") not found.  The AssetBundle that contains the requested asset must be loaded before calling Get.";
        }
    }
}
