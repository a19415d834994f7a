/*
 * Clears the screen by switching off the top container's settings/back control and both component
 * flags. It then sends a hide message for every menu, game and HUD panel, leaving the next state
 * to open its own panel.
 */
using PriraRen.Skeleton;

public class HideOpenMenuPanelsCommand : AbstractCommand
{
    public HideOpenMenuPanelsCommand(string a_targetMessage, DependencyContainer a_dependancyContainer) : base(a_targetMessage, a_dependancyContainer)
    {
    }

    protected override void Execute(object[] a_data)
    {
        // The top container goes off along with the panels, so a screen that needs it has to turn
        // it back on.
        m_messageService.Send("SET_TOP_CONTAINER", SettingsBackState.OFF, ComponentState.OFF, ComponentState.OFF);

        m_messageService.Send("HIDE_DELIVERY_SUCCESS_PANEL");
        m_messageService.Send("HIDE_PAUSE_PANEL");
        m_messageService.Send("HIDE_GAME_OVER_PANEL");
        m_messageService.Send("HIDE_VEHICLE_PANEL");
        m_messageService.Send("HIDE_BOOSTER_MACHINE_PANEL");
        m_messageService.Send("HIDE_SHOP_PANEL");
        m_messageService.Send("HIDE_LEADERBOARD");
        m_messageService.Send("HIDE_MAIN_MENU");
        m_messageService.Send("HIDE_HUD_PANEL");
        m_messageService.Send("HIDE_SETTINGS_PANEL");
        m_messageService.Send("HIDE_VIP_PANEL");
    }
}
