/*
 * Sprite repository backed by two atlases taken from the AssetVendor. Lookups try the dynamic
 * atlas first and fall back to the uncompressed one, returning null if neither holds the name.
 * GetSprite and PopulateDataObjects both run Init lazily while m_isInitialised is false.
 * PopulateDataObjects walks the serialized character, booster, shop, consumable and work-order
 * data and writes each resolved sprite into the field next to its stored sprite name.
 */
using AssetBundleManagement;
using UnityEngine;
using UnityEngine.U2D;

public class DynamicSpriteRepository : AbstractSpriteRepository
{
    [SerializeField]
    private CharacterData m_characterData;
    [SerializeField]
    private BoosterUILibrary m_boosterUILibrary;
    [SerializeField]
    private ShopData m_shopData;
    [SerializeField]
    private ConsumableData m_consumableData;
    [SerializeField]
    private WorkOrderUILibrary m_workOrderUILibrary;

    private SpriteAtlas m_dynamicSpriteAtlas;
    private SpriteAtlas m_dynamicUncompressedSpriteAtlas;
    
    protected override void Init()
    {
        AssetVendor l_assetVendor = ServiceLocator.GetService<AssetVendor>();
        m_dynamicSpriteAtlas = l_assetVendor.Get<SpriteAtlas>(GameConstants.DYNAMIC_SPRITE_ATLAS);
        m_dynamicUncompressedSpriteAtlas = l_assetVendor.Get<SpriteAtlas>(GameConstants.DYNAMIC_UNCOMPRESSED_SPRITE_ATLAS);
        // The flag is set only after both atlases are fetched, so later calls skip Init.
        m_isInitialised = true;
    }

    public override Sprite GetSprite(string a_name)
    {
        if (!m_isInitialised)
        {
            Init();
        }

        Sprite l_sprite = m_dynamicSpriteAtlas.GetSprite(a_name);
        
        // The uncompressed atlas is searched only when the first atlas has no sprite with this
        // name.
        if (l_sprite == null)
        {
            l_sprite = m_dynamicUncompressedSpriteAtlas.GetSprite(a_name);
        }
        
        return l_sprite;
    }

    public override void PopulateDataObjects()
    {
        if (!m_isInitialised)
        {
            Init();
        }

        // Each character gets three sprites; a name missing from both atlases leaves that field
        // null.
        for (int i = 0; i < m_characterData.Characters.Count; i++)
        {
            Character l_character = m_characterData.Characters[i];
            l_character.Sprite = GetSprite(l_character.SpriteName);
            l_character.HouseSprite = GetSprite(l_character.HouseSpriteName);
            l_character.PinSprite = GetSprite(l_character.PinSpriteName);
        }

        for (int i = 0; i < m_boosterUILibrary.BoosterUIData.Count; i++)
        {
            BoosterUIData l_boosterUiData = m_boosterUILibrary.BoosterUIData[i];
            l_boosterUiData.Sprite = GetSprite(l_boosterUiData.SpriteName);
        }

        for (int i = 0; i < m_shopData.ShopDataItems.Count; i++)
        {
            ShopDataItem l_shopDataItem = m_shopData.ShopDataItems[i];
            l_shopDataItem.Icon = GetSprite(l_shopDataItem.SpriteName);
        }

        for (int i = 0; i < m_consumableData.Consumables.Count; i++)
        {
            Consumable l_consumable = m_consumableData.Consumables[i];
            l_consumable.Sprite = GetSprite(l_consumable.SpriteName);
        }

        // The timer background is a single sprite on the library rather than one per entry.
        m_workOrderUILibrary.TimerBackgroundSprite = GetSprite(m_workOrderUILibrary.TimerBackgroundSpriteName);

        // Each environment entry gets its request card, stamp and golden request card sprites.
        for (int i = 0; i < m_workOrderUILibrary.m_environmentData.Count; i++)
        {
            var l_environmentUIData = m_workOrderUILibrary.m_environmentData[i];
            l_environmentUIData.RequestCard = GetSprite(l_environmentUIData.RequestCardSpriteName);
            l_environmentUIData.Stamp = GetSprite(l_environmentUIData.StampSpriteName);
            l_environmentUIData.GoldenRequestCard = GetSprite(l_environmentUIData.GoldenRequestCardSpriteName);
        }

    }
}
