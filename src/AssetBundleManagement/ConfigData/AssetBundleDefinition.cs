/*
 * Serializable entry naming a bundle and saying whether it has SD/HD variants.
 */
using System;

namespace AssetBundleManagement.ConfigData
{
	[Serializable]
	public class AssetBundleDefinition
	{
		public string BundleName;
		public bool HasVariant;
	}
}
