/*
 * Crafts a new booster from the UI item in a_data[0] through the booster manager. It then triggers
 * the get-booster button animation for the icon index in a_data[1] and blocks UI interaction.
 */
using PriraRen.Skeleton;

public class CraftBoosterCommand : AbstractCommand
{
    private GameConfigService m_gameConfigService;
    private BoosterManager m_boosterManager;

    public CraftBoosterCommand(string a_targetMessage, DependencyContainer a_dependancyContainer) : base(a_targetMessage, a_dependancyContainer)
    {
        m_gameConfigService = a_dependancyContainer.Get<GameConfigService>();
        m_boosterManager = a_dependancyContainer.Get<BoosterManager>();
    }

    protected override void Execute(object[] a_data)
    {
        BoosterUIDataItem boosterUIDataItem = (BoosterUIDataItem)a_data[0];
        int boosterIconIndex = (int)a_data[1];
        m_boosterManager.CraftNewBooster(m_gameConfigService.GameItemConfig, boosterUIDataItem);
        m_messageService.Send("ON_GET_BOOSTER_BUTTON_ANIMATION_TRIGGER", boosterIconIndex);
        // This command only sets the block to true and never clears it.
        m_messageService.Send("BLOCK_UI_INTERACTION", true);
    }
}
