/*
 * Unity component base that hands callers one asset loader and one asset vendor.
 */
using AssetBundleManagement;
using UnityEngine;

public abstract class AbstractAssetService : MonoBehaviour, IAssetService
{
	protected AssetVendor m_assetVendor;

	protected AssetLoader m_assetLoader;

	public abstract AssetLoader GetAssetLoader();

	public abstract AssetVendor GetAssetVendor();
}
