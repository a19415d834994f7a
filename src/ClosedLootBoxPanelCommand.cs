/*
 * After the loot box panel closes, restores the current screen by sending a message matched to the
 * state machine's state. It then refreshes the wallet and tries a data sync with Argo.
 */
using PriraRen.Skeleton;
using PriraRen.Skeleton.Argo;

public class ClosedLootBoxPanelCommand : AbstractCommand
{
    private GameStateMachine m_stateMachine;

    public ClosedLootBoxPanelCommand(string a_targetMessage, DependencyContainer a_dependancyContainer) : base(a_targetMessage, a_dependancyContainer)
    {
        m_stateMachine = a_dependancyContainer.Get<GameStateMachine>();
    }

    protected override void Execute(object[] a_data)
    {
        // States not listed send no screen message, but the wallet update and sync below still
        // run.
        switch (m_stateMachine.CurrentState)
        {
            case GameState.MENU_VEHICLE_UPGRADE:
            case GameState.MENU_VEHICLE_COSMETICS:
                m_messageService.Send("SHOW_TOP_CONTAINER");
                m_messageService.Send("UPDATE_UPGRADE_ITEMS_FOR_UPGRADE_PANEL", false, true);
                // Both vehicle menus come back on the COSMETICS screen, including
                // MENU_VEHICLE_UPGRADE.
                m_messageService.Send("MENU_COSMETICS_STATE", false, UpgradeCosmeticsScreen.COSMETICS);
                break;
            case GameState.MENU_SUMMARY:
                m_messageService.Send("MENU_SUMMARY_STATE", false);
                break;
            case GameState.MENU_SHOP:
                // In the shop, this reuses the shop-opening message to return to the LOOT_BOXES
                // tab with origin NONE.
                m_messageService.Send("ON_SHOP_PRESSED", ShopState.LOOT_BOXES, Origin.NONE);
                break;
            case GameState.MENU_WORKORDER_SELECT:
                m_messageService.Send("SHOW_TOP_CONTAINER");
                break;
            case GameState.VIP:
                m_messageService.Send("VIP_STATE", Origin.LOOT_BOX);
                break;
        }
        // Runs in every state, so currency changed by the box is shown.
        m_messageService.Send("UPDATE_WALLET");
        ArgoManager.TrySyncDataWithArgo();
    }
}
