/*
 * Builds the asset loader and vendor when the component wakes, and exposes them both through its
 * overrides and through ServiceLocator. Awake reads HD support, passes it to AssetLoader together
 * with the group config, web loader and config utility, then wraps that loader in an AssetVendor.
 */
using UnityEngine;
using UnityEngine.Assertions;
using AssetBundleManagement;
using AssetBundleManagement.ConfigData;

[RequireComponent(typeof(AssetWebLoaderModule), typeof(AssetBundleConfigFileUtility))]
public class AssetService : AbstractAssetService
{
    public GraphicsQualityConfig   GraphicsQualityConfig;
    public AssetBundleGroupConfig AssetBundleGroupConfig;
    public AssetWebLoaderModule    AssetWebLoaderModule;
    public AssetBundleConfigFileUtility AssetBundleConfigFileUtility;

    void Awake()
    {
        // HD support is read only from the Android entry of the quality config, whatever platform
        // is running.
        var l_androidConfig = GraphicsQualityConfig.Android;
        var l_isHDSupported = l_androidConfig.IsHDSupported();

        m_assetLoader = new AssetLoader(AssetBundleGroupConfig, AssetWebLoaderModule, AssetBundleConfigFileUtility, l_isHDSupported);
        m_assetVendor = new AssetVendor(m_assetLoader);

        ServiceLocator.AddService(typeof(AssetLoader), m_assetLoader);
        ServiceLocator.AddService(typeof(AssetVendor), m_assetVendor);
    }

    public override AssetLoader GetAssetLoader()
    {
        return m_assetLoader;
    }

    public override AssetVendor GetAssetVendor()
    {
        return m_assetVendor;
    }
}
