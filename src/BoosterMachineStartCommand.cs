/*
 * Starts crafting a booster. It takes the craftable item sent with the message, attaches the
 * shared booster token manager to it, and hands the item to the booster machine manager.
 */
using PriraRen.Skeleton;

public class BoosterMachineStartCommand : AbstractCommand
{
    private BoosterMachineManager m_boosterMachineManager;
    private BoosterTokenManager m_boosterTokenManager;

    public BoosterMachineStartCommand(string a_targetMessage, DependencyContainer a_dependancyContainer) : base(a_targetMessage, a_dependancyContainer)
    {
        m_boosterMachineManager = a_dependancyContainer.Get<BoosterMachineManager>();
        m_boosterTokenManager = a_dependancyContainer.Get<BoosterTokenManager>();
    }

    protected override void Execute(object[] a_data)
    {
        CraftableBoosterDataItem craftableBoosterDataItem = (CraftableBoosterDataItem)a_data[0];
        // The token manager is assigned before CraftPowerUp runs, so the item already carries it
        // when the craft call receives it.
        craftableBoosterDataItem.BoosterTokenManager = m_boosterTokenManager;
        m_boosterMachineManager.CraftPowerUp(craftableBoosterDataItem);
    }
}
