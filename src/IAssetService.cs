/*
 * Service that hands out the asset loader and the asset vendor objects.
 */
using UnityEngine;

public interface IAssetService
{
    AssetBundleManagement.AssetLoader GetAssetLoader();
    AssetBundleManagement.AssetVendor GetAssetVendor();
}
