/*
 * Opens a loot box of a given type and shows its contents. Boxes from SHOP or VIP open at once.
 * Boxes from any other origin are first bought as a consumable item and open only in the success
 * callback. A decorators box is refused when everything in it is owned. For the tutorial box,
 * opening also clears the work order that the tutorial run completed.
 */
using System.Collections.Generic;
using UnityEngine;

public class OpenLootBoxCommand : AbstractCommand
{
    private LootBoxManager m_lootBoxManager;
    private LootTableDataAsset m_lootTableData;
    private LootUIItemBuilder m_lootUIItemBuilder;
    private LocalisationData m_localisationData;
    private GamePlayerService m_gamePlayerService;
    private GameConfigService m_gameConfigService;
    private LevelupRewardData m_levelupRewardData;
    private SpriteRepositoryController m_spriteRepositoryController;
    private TutorialManager m_tutorialManager;
    private OrderBoardManager m_orderBoardManager;

    /// <summary>
    /// Kept as fields rather than locals because PurchaseResultHandler runs as a later callback,
    /// and GetLootItemsOpenPanel reads both values.
    /// </summary>
    private LootBoxType m_lootBoxType;
    private Origin m_origin;

    public OpenLootBoxCommand(string a_targetMessage, DependencyContainer a_dependancyContainer) : base(a_targetMessage, a_dependancyContainer)
    {
        m_lootBoxManager = a_dependancyContainer.Get<LootBoxManager>();
        m_lootTableData = a_dependancyContainer.Get<LootTableDataAsset>();
        m_lootUIItemBuilder = a_dependancyContainer.Get<LootUIItemBuilder>();
        m_localisationData = a_dependancyContainer.Get<LocalisationData>();
        m_gamePlayerService = a_dependancyContainer.Get<GamePlayerService>();
        m_gameConfigService = a_dependancyContainer.Get<GameConfigService>();
        m_levelupRewardData = m_dependancyContainer.Get<LevelupRewardData>();
        m_spriteRepositoryController = m_dependancyContainer.Get<SpriteRepositoryController>();
        m_tutorialManager = a_dependancyContainer.Get<TutorialManager>();
        m_orderBoardManager = a_dependancyContainer.Get<OrderBoardManager>();
    }

    protected override void Execute(object[] a_data)
    {
        // a_data[0] must be a LootBoxType and a_data[1] an Origin.
        m_lootBoxType = (LootBoxType)a_data[0];
        m_origin = (Origin)a_data[1];

        if (m_lootBoxType == LootBoxType.MECHANICS_TOOLBOX)
        {
            m_messageService.Send("HIDE_TUTORIAL_TIP");
        }

        // SHOP and VIP origins open the panel straight away, with no consumable purchase.
        if (m_origin == Origin.SHOP || m_origin == Origin.VIP)
        {
            GetLootItemsOpenPanel();
            return;
        }
        else
        {
            // When every decorator is already owned, nothing is bought or opened. Only the
            // OnAllCosmeticsOwned handler runs, and only if one is set.
            if (m_lootBoxType == LootBoxType.DECORATORS_TOOLBOX && m_lootBoxManager.IsEverythingOwned(LootBoxType.DECORATORS_TOOLBOX, m_lootTableData))
            {
                if (m_gameConfigService.GameItemConfig.OnAllCosmeticsOwned != null)
                {
                    m_gameConfigService.GameItemConfig.OnAllCosmeticsOwned();
                }
                return;
            }
            PurchaseLootBox(m_lootBoxType);
        }
    }

    private void PurchaseLootBox(LootBoxType a_lootBoxType) 
    {
        GCGameItemReference itemRef = m_lootBoxManager.GetGCGameItemRefByType(a_lootBoxType);

        GCConsumableGameItem consumableItem = (GCConsumableGameItem)m_gameConfigService.GameItemConfig.GetItemData(itemRef.m_itemID);
        // Buys one unit with the failure popup hidden. The result comes through
        // PurchaseResultHandler rather than a return value.
        m_gameConfigService.GameItemConfig.PurchaseConsumableItem(consumableItem,PurchaseResultHandler, 1, hideUIFailurePopup:true);
    }

    private void PurchaseResultHandler(bool success) 
    {
        // A failed purchase stops here: no panel, no analytics.
        if (success)
        {
            GetLootItemsOpenPanel();
        }
    }

    private void GetLootItemsOpenPanel() 
    {
        List<LootResult> lootTable = m_lootBoxManager.GetLootItems(m_lootBoxType, m_lootTableData, m_levelupRewardData);
        // BundleAndPurchaseItems runs on the rolled list before the UI container is built from the
        // same list.
        m_lootBoxManager.BundleAndPurchaseItems(lootTable, m_lootBoxType);
        LootUIDataContainer lootDataContainer = m_lootBoxManager.GetUIDataContainer(lootTable, m_lootUIItemBuilder, m_lootBoxType, m_lootTableData, m_spriteRepositoryController);
        
        if (m_lootBoxType == LootBoxType.TUTORIAL_BOX)
        {
            TrashTutorialSpecialOrder1();
        }
        
        m_messageService.Send("HIDE_TOP_CONTAINER");
        m_messageService.Send("SHOW_LOOT_BOX_PANEL", new object[] { lootDataContainer });
        AnalyticsHelper.Instance.LogLootOpen(m_lootBoxType, m_origin);

        AnalyticsHelper.Instance.UpdateScreen(AnalyticsHelper.ScreenName.GAMEPLAY_LOOTBOX_OPEN);
    }

    private void TrashTutorialSpecialOrder1()
    {
        // Runs at most once. The step is marked complete before any work is done, so it stays
        // complete even when the early return below is taken.
        if (m_tutorialManager.IsComplete(TutorialStep.ORDER_SPECIAL_CLEARED))
        {
            return;
        }

        m_tutorialManager.SetComplete(TutorialStep.ORDER_SPECIAL_CLEARED);

        int index = 0;
        ISlotable slotable = m_orderBoardManager.WorkOrderCompletedViaRun;

        // If no work order was recorded as completed by a run, nothing is destroyed.
        if (slotable == null)
        {
            return;
        }
        // The slot index is looked up before DestroyWorkOrder and reused afterwards, both for the
        // UI removal message and for clearing the special package in the saved slot data.
        index = m_orderBoardManager.GetWorkOrderIndexById(slotable.WorkOrderID);
        m_messageService.Send("DESTROY_WORK_ORDER", new object[] { index });

        m_orderBoardManager.DestroyWorkOrder(slotable);
        m_orderBoardManager.WorkOrderCompletedViaRun = null;

        m_gamePlayerService.Data.SlotData[index].ClearSpecialPackage();
        m_gamePlayerService.Save();
    }
}
