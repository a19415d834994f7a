/*
 * Mediates the upgrades and cosmetics screen, including its level-up popup, cosmetics list, tabs
 * and toolbox buttons. Incoming messages open or close the screen and fill the upgrade and
 * cosmetics panels. They also apply a cosmetic set to the car preview and toggle the preview
 * particles around the loot box panel. Presses on the sub-panels are forwarded as messages, most
 * tagged with an Origin for the screen they came from. Message subscriptions last from Awake to
 * OnDestroy, while sub-panel events are hooked only between OnEnable and OnDisable.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UpgradesCosmeticsMediator : MonoBehaviour
{
    [SerializeField] private UpgradesCosmeticsPanel m_upgradesCosmeticsPanel;
    [SerializeField] private UpgradesPanel m_upgradesPanel;
    [SerializeField] private LevelUpPanel m_levelUpPanel;
    [SerializeField] private CosmeticsPanel m_cosmeticsPanel;
    [SerializeField] private CosmeticTabs m_cosmeticTabs;

    private MessageService m_messageService;
    private GameConfigService m_gameConfigService;
    private ParticleSystem m_particleSystem;

    private void Awake()
    {
        m_gameConfigService = ServiceLocator.GetService<GameConfigService>();
        m_messageService = ServiceLocator.GetService<MessageService>();
        m_messageService.Subscribe(MessageKey.SHOW_VEHICLE_PANEL, ShowPanelHandler);
        m_messageService.Subscribe(MessageKey.HIDE_VEHICLE_PANEL, HidePanelHandler);
        m_messageService.Subscribe(MessageKey.UPDATE_COSMETIC_PANEL, UpdateCosmeticsPanelHandler);
        m_messageService.Subscribe(MessageKey.SET_UPGRADE_SCREEN_UPGRADES_PANEL, SetUpgradesPanelHandler);
        m_messageService.Subscribe(MessageKey.SET_COSMETICS, SetCosmeticsHandler);
        // Preview and applied cosmetics share one handler, so both redraw the car the same way.
        m_messageService.Subscribe(MessageKey.SET_PREVIEW_COSMETICS, SetCosmeticsHandler);
        // Inverse pairing: opening the loot box panel hides this screen's particles and closing it
        // shows them again.
        m_messageService.Subscribe(MessageKey.SHOW_LOOT_BOX_PANEL, HideParticleSystems);
        m_messageService.Subscribe(MessageKey.HIDE_LOOT_BOX_PANEL, ShowParticleSystems);
    }

    private void OnDestroy()
    {
        m_messageService.Unsubscribe(MessageKey.SHOW_VEHICLE_PANEL, ShowPanelHandler);
        m_messageService.Unsubscribe(MessageKey.HIDE_VEHICLE_PANEL, HidePanelHandler);
        m_messageService.Unsubscribe(MessageKey.UPDATE_COSMETIC_PANEL, UpdateCosmeticsPanelHandler);
        m_messageService.Unsubscribe(MessageKey.SET_UPGRADE_SCREEN_UPGRADES_PANEL, SetUpgradesPanelHandler);
        m_messageService.Unsubscribe(MessageKey.SET_COSMETICS, SetCosmeticsHandler);
        m_messageService.Unsubscribe(MessageKey.SET_PREVIEW_COSMETICS, SetCosmeticsHandler);
        m_messageService.Unsubscribe(MessageKey.SHOW_LOOT_BOX_PANEL, HideParticleSystems);
        m_messageService.Unsubscribe(MessageKey.HIDE_LOOT_BOX_PANEL, ShowParticleSystems);
    }

    private void Start()
    {
        HidePanel();
    }

    private void OnEnable()
    {
        m_upgradesPanel.PurchaseUpgrade += OnPurchasePressed;
        m_levelUpPanel.HideLevelup += OnHideLevelup;
        m_levelUpPanel.ShowLevelup += OnShowLevelup;
        m_cosmeticsPanel.CosmeticItemPressed += OnCosmeticItemPressed;
        m_cosmeticsPanel.TapToUnlockPressed += OnTapToUnlockPressed;
        m_cosmeticTabs.CosmeticTabPressed += OnCosmeticsTabPressed;
        m_upgradesCosmeticsPanel.OpenMechanicToolbox += OnOpenMechanicToolbox;
        m_upgradesCosmeticsPanel.OpenDecoratorsToolbox += OnOpenDecoratorsToolbox;
        m_upgradesCosmeticsPanel.ToggleTip += OnToggleTip;
        m_upgradesCosmeticsPanel.NativeShareAction += OnNativeShareAction;
    }

    private void OnDisable()
    {
        m_upgradesPanel.PurchaseUpgrade -= OnPurchasePressed;
        m_levelUpPanel.HideLevelup -= OnHideLevelup;
        m_levelUpPanel.ShowLevelup -= OnShowLevelup;
        m_cosmeticsPanel.CosmeticItemPressed -= OnCosmeticItemPressed;
        m_cosmeticsPanel.TapToUnlockPressed -= OnTapToUnlockPressed;
        m_cosmeticTabs.CosmeticTabPressed -= OnCosmeticsTabPressed;
        m_upgradesCosmeticsPanel.OpenMechanicToolbox -= OnOpenMechanicToolbox;
        m_upgradesCosmeticsPanel.OpenDecoratorsToolbox -= OnOpenDecoratorsToolbox;
        m_upgradesCosmeticsPanel.ToggleTip -= OnToggleTip;
        m_upgradesCosmeticsPanel.NativeShareAction -= OnNativeShareAction;
    }

    private void OnHideLevelup()
    {
        // Closing the level-up popup restores the particles that OnShowLevelup hid, then sends
        // VIP_STATE tagged as coming from the upgrades screen.
        ShowParticleSystems();
        m_messageService.Send(MessageKey.VIP_STATE, Origin.UPGRADES_SCREEN);
    }

    private void OnShowLevelup()
    {
        // Particles, the tutorial tip and the top bar are all hidden while the level-up popup is
        // showing.
        HideParticleSystems();
        
        m_messageService.Send(MessageKey.HIDE_TUTORIAL_TIP);
        m_messageService.Send(MessageKey.HIDE_TOP_CONTAINER);
    }

    private void OnOpenMechanicToolbox()
    {
        // Both toolbox buttons send the same key; only the LootBoxType separates mechanics from
        // decorators.
        m_messageService.Send(MessageKey.ON_OPEN_LOOT_BOX_PRESSED, LootBoxType.MECHANICS_TOOLBOX, Origin.COSMETICS_SCREEN);
    }

    private void OnOpenDecoratorsToolbox()
    {
        m_messageService.Send(MessageKey.ON_OPEN_LOOT_BOX_PRESSED, LootBoxType.DECORATORS_TOOLBOX, Origin.COSMETICS_SCREEN);
    }

    private void OnNativeShareAction()
    {
        m_messageService.Send(MessageKey.ON_NATIVE_SHARE_PRESSED);
    }

    private void OnToggleTip(bool a_isActive)
    {
        m_messageService.Send(MessageKey.SET_LEVEL_UP_TIP_ACTIVE, a_isActive);
    }

    private void OnCosmeticsTabPressed(CosmeticType a_cosmeticType)
    {
        // The tab message goes out and the tip is hidden before the cosmetics panel is told about
        // the tab press.
        m_messageService.Send(MessageKey.ON_COSMETIC_TAB_PRESSED, a_cosmeticType);
        m_messageService.Send(MessageKey.HIDE_TUTORIAL_TIP);
        m_cosmeticsPanel.CosmeticTabPressed();
    }

    private void OnCosmeticItemPressed(CosmeticsUIDataItem a_cosmeticUIDataItem)
    {
        // Only the item's GameItem is sent, tagged with the cosmetics screen origin, and the
        // screen then plays its ShakeOnUpgrade effect.
        m_messageService.Send(MessageKey.ON_COSMETIC_ITEM_PRESSED, a_cosmeticUIDataItem.GameItem, Origin.COSMETICS_SCREEN);
        m_upgradesCosmeticsPanel.ShakeOnUpgrade();
    }

    private void OnTapToUnlockPressed(Tuple<CosmeticType, Rarity> a_bonusCosmeticTappedOn, string a_itemID)
    {
        m_messageService.Send(MessageKey.ON_TAP_TO_UNLOCK_BONUS_COSMETIC_PRESSED, a_bonusCosmeticTappedOn, a_itemID);
    }

    private void OnPurchasePressed(UpgradeUIDataItem a_upgradeDataItem)
    {
        // The purchase message is sent before the level-up popup is filled with the same item and
        // activated.
        m_messageService.Send(MessageKey.ON_UPGRADE_ITEM_PRESSED, a_upgradeDataItem, Origin.UPGRADES_SCREEN);
        
        m_levelUpPanel.SetItems(a_upgradeDataItem);
        m_levelUpPanel.gameObject.SetActive(true);
    }

    private void SetCosmeticsHandler(params object[] a_data)
    {
        // Payload is [0] CosmeticConfig and [1] SideOfCar; any further elements are ignored.
        var cosmeticConfig = (CosmeticConfig) a_data[0];
        var sideOfCar = (SideOfCar) a_data[1];
        
        // The car is turned to the requested side before the six cosmetic slots are applied.
        m_upgradesCosmeticsPanel.SwitchToCorrectCarSide(sideOfCar);
        
        m_upgradesCosmeticsPanel.SetSkin(cosmeticConfig.Skin);
        m_upgradesCosmeticsPanel.SetTopper(cosmeticConfig.Topper);
        m_upgradesCosmeticsPanel.SetWheel(cosmeticConfig.Wheel);
        m_upgradesCosmeticsPanel.SetTrail(cosmeticConfig.Trail);
        // Config fields do not match setter names one to one: Arial goes to the topper base and
        // Cabin to the interior.
        m_upgradesCosmeticsPanel.SetTopperBase(cosmeticConfig.Arial);
        m_upgradesCosmeticsPanel.SetInterior(cosmeticConfig.Cabin);
    }

    private void ShowPanelHandler(params object[] a_data)
    {
        // The first payload element selects which page of the screen Open shows.
        UpgradeCosmeticsScreen pageType = (UpgradeCosmeticsScreen)a_data[0];
        
        m_upgradesCosmeticsPanel.gameObject.SetActive(true);
        m_upgradesCosmeticsPanel.Open(pageType);
    }

    private void SetUpgradesPanelHandler(params object[] a_data)
    {
        // Payload is [0] UpgradeUIDataItem and [1] a bool for whether the gem loot box is active;
        // the same item also supplies the toolbox and paintbox button sprites.
        UpgradeUIDataItem a_uiDataItem = (UpgradeUIDataItem) a_data[0];
        var a_isGemLootBoxActive = (bool) a_data[1];

        m_upgradesPanel.SetItems(a_uiDataItem, a_isGemLootBoxActive);
        m_upgradesCosmeticsPanel.SetToolboxButton(a_uiDataItem.ToolboxButtonSprite);
        m_upgradesCosmeticsPanel.SetPaintboxButton(a_uiDataItem.PaintboxButtonSprite);
    }
    
    private void UpdateCosmeticsPanelHandler(params object[] a_data)
    {
        // The payload has five elements in this order: group list, active CosmeticType,
        // localisation data, decorators toolbox gem cost as an int, and SideOfCar.
        var cosmeticUIItemList = (List<CosmeticsGroupUIDataItem>) a_data[0];
        var cosmeticType = (CosmeticType) a_data[1];
        var localisationData = (LocalisationData) a_data[2];
        var decoratorsToolBoxGemCost = (int) a_data[3];
        var sideOfCar = (SideOfCar) a_data[4];
        
        m_upgradesCosmeticsPanel.SwitchToCorrectCarSide(sideOfCar);
        
        // The list and localisation data are assigned before SetItems runs, so the rebuild works
        // from them.
        m_cosmeticsPanel.CosmeticUIItems = cosmeticUIItemList;
        m_cosmeticsPanel.LocalisationData = localisationData;
        
        m_cosmeticsPanel.SetDecoratorsLootBoxGemCost(decoratorsToolBoxGemCost);
        
        m_cosmeticsPanel.SetItems();

        UINotificationManager.Instance.SaveAndUpdateState(false);
        
        m_cosmeticTabs.SetActive(cosmeticType);
    }

    private void HidePanelHandler(params object[] a_data)
    {
        HidePanel();
    }

    private void HidePanel()
    {
        m_upgradesCosmeticsPanel.gameObject.SetActive(false);
        // Closing the screen also deactivates the level-up popup, so it is not left open by
        // itself.
        m_levelUpPanel.gameObject.SetActive(false);
    }

    /// <summary>
    /// Both particle handlers ignore their payload; the level-up handlers also call them directly
    /// with no arguments.
    /// </summary>
    private void HideParticleSystems(params object[] a_data)
    {
        m_upgradesCosmeticsPanel.ShowParticleSystems(false);
    }
    
    private void ShowParticleSystems(params object[] a_data)
    {
        m_upgradesCosmeticsPanel.ShowParticleSystems(true);
    }
}
