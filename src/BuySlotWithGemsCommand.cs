/*
 * Buys a locked order board slot with gems. Execute records which slot is being bought and starts
 * a non-consumable purchase. The purchase callback, on success, fills empty slots with work orders
 * and rebuilds the slot list. It then sends messages that mark the slot as bought, redraw the
 * board, and show and select the new slot. The slot index lives in a field between Execute and the
 * callback.
 */
using PriraRen.Skeleton;
using System.Collections.Generic;

public class BuySlotWithGemsCommand : AbstractCommand
{
    private GameConfigService m_gameConfigService;
    private OrderBoardManager m_orderBoardManager;
    private LevelupRewardData m_levelupRewardData;
    private GamePlayerService m_gamePlayerService;
    private StackManager m_stackManager;
    private LocalisationData m_localisationData;

    /// <summary>
    /// Written in Execute and read in PurchaseResultHandler. A second Execute before the first
    /// callback arrives replaces it.
    /// </summary>
    private int m_boughtSlotIndex;
    private int m_gemCost;

    public BuySlotWithGemsCommand(string a_targetMessage, DependencyContainer a_dependancyContainer) : base(a_targetMessage, a_dependancyContainer)
    {
        m_gameConfigService = m_dependancyContainer.Get<GameConfigService>();
        m_gamePlayerService = m_dependancyContainer.Get<GamePlayerService>();
        m_orderBoardManager = m_dependancyContainer.Get<OrderBoardManager>();
        m_stackManager = m_dependancyContainer.Get<StackManager>();
        m_localisationData = m_dependancyContainer.Get<LocalisationData>();
        m_levelupRewardData = m_dependancyContainer.Get<LevelupRewardData>();

    }

    protected override void Execute(object[] a_data)
    {
        UnavailiableSlotUIDataItem unavailiableSlotUIDataItem = (UnavailiableSlotUIDataItem)a_data[0];
        m_boughtSlotIndex = m_orderBoardManager.GetActiveRequestIndex(unavailiableSlotUIDataItem);
        m_gemCost = unavailiableSlotUIDataItem.GameItem.SoftCurrencyCost[0];
        m_gameConfigService.GameItemConfig.PurchaseNonConsumableItem(unavailiableSlotUIDataItem.GameItem, PurchaseResultHandler, true, true, false);
    }

    /// <summary>
    /// Receives the purchase outcome. On false it does nothing, so the board and slot stay as they
    /// were.
    /// </summary>
    private void PurchaseResultHandler(bool a_isPurchaseSuccessful)
    {
        if(a_isPurchaseSuccessful)
        {
            // Empty slots are filled before the list is generated, so the list sent with
            // SHOW_WORKORDERS already contains the newly filled order.
            m_orderBoardManager.FillEmptySlotsWithWorkOrders(m_levelupRewardData, m_stackManager, false);
            List<ISlotable> orderBoardSlotItems = m_orderBoardManager.GenerateOrderBoardSlotItems(m_gamePlayerService.GetPlayerLevel(), m_stackManager, m_levelupRewardData, m_localisationData);
            
            m_messageService.Send("UPDATE_ORDER_BOARD_SLOT_BOUGHT", m_boughtSlotIndex);
            m_messageService.Send("SHOW_WORKORDERS", orderBoardSlotItems, false, false);
            // Both messages look up the bought slot by the index saved in Execute. This happens
            // after the board has been refilled.
            m_messageService.Send("UPDATE_ORDER_BOARD_RIGHT_PANEL", m_orderBoardManager.GetSlotItemByIndex(m_boughtSlotIndex));
            m_messageService.Send("WORK_ORDER_SELECTED", m_orderBoardManager.GetSlotItemByIndex(m_boughtSlotIndex));
        }
    }
}
