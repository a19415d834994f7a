/*
 * Follows the same lazy-init, two-atlas lookup as the dynamic repository, but over the large and
 * large-alpha atlases. The only data it fills is the delivery success screen's default and special
 * background sprites, each resolved from its stored sprite name.
 */
using AssetBundleManagement;
using UnityEngine;
using UnityEngine.U2D;

public class LargeSpriteRepository : AbstractSpriteRepository
{
    [SerializeField]
    private DeliverysuccessSpriteData m_deliverysuccessSpriteData;

    private SpriteAtlas m_largeSpriteAtlas;
    private SpriteAtlas m_largeAlphaSpriteAtlas;
    

    protected override void Init()
    {
        AssetVendor l_assetVendor = ServiceLocator.GetService<AssetVendor>();
        m_largeSpriteAtlas = l_assetVendor.Get<SpriteAtlas>(GameConstants.LARGE_SPRITE_ATLAS);
        m_largeAlphaSpriteAtlas = l_assetVendor.Get<SpriteAtlas>(GameConstants.LARGE_ALPHA_SPRITE_ATLAS);
        m_isInitialised = true;
    }

    public override Sprite GetSprite(string a_name)
    {
        if (!m_isInitialised)
        {
            Init();
        }

        // The alpha atlas is consulted only when the large atlas returns null, and null comes back
        // if neither has the name.
        Sprite l_sprite = m_largeSpriteAtlas.GetSprite(a_name);
        if (l_sprite == null)
        {
            l_sprite = m_largeAlphaSpriteAtlas.GetSprite(a_name);
        }

        return l_sprite;
    }

    public override void PopulateDataObjects()
    {
        if (!m_isInitialised)
        {
            Init();
        }

        m_deliverysuccessSpriteData.DeliveryDefaultBackground = GetSprite(m_deliverysuccessSpriteData.DefaultBackgroundSpriteName);
        m_deliverysuccessSpriteData.DeliverySpecialBackground = GetSprite(m_deliverysuccessSpriteData.SpecialBackgroundSpriteName);
    }
}
