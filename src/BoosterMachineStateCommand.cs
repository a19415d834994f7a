/// <summary>
/// Builds the booster machine screen each time this state is entered. It resets the launcher and
/// deactivates boosters, then asks BoosterManager for the machine items allowed by the level-up
/// reward data. That list is split into equipped and unequipped items, and the unequipped ones go
/// to BoosterMachineManager as its item pool. Finally it hides the main menu and HUD and shows the
/// panel with the equipped items and purchase buttons.
/// </summary>
public class BoosterMachineStateCommand : AbstractCommand
{
    private BoosterMachineManager m_boosterMachineManager;
    private BoosterManager m_boosterManager;
    private LevelupRewardData m_levelupRewardData;
    private GamePlayerService m_gamePlayerService;
    private BoosterLauncher m_boosterLauncher;

    public BoosterMachineStateCommand(string a_targetMessage, DependencyContainer a_dependancyContainer) : base(a_targetMessage, a_dependancyContainer)
    {
        m_boosterMachineManager = m_dependancyContainer.Get<BoosterMachineManager>();
        m_boosterManager = m_dependancyContainer.Get<BoosterManager>();
        m_levelupRewardData = m_dependancyContainer.Get<LevelupRewardData>();
        m_gamePlayerService = m_dependancyContainer.Get<GamePlayerService>();
        m_boosterLauncher = m_dependancyContainer.Get<BoosterLauncher>();
    }
    
    protected override void Execute(object[] a_data)
    {
        m_boosterLauncher.Reset();
        
        m_boosterManager.SetBoostersInactive();
        var boosterMachineUiDataItems = m_boosterManager.GetBoosterMachineUIItems(m_levelupRewardData);
        var equippedBoosterUiDataItems = m_boosterManager.GetEquippedBoosterUIItems(boosterMachineUiDataItems);
        
        m_boosterManager.InitialiseEquippedBoosterConsumables(equippedBoosterUiDataItems);

        var unequippedBoosterUiDataItems = m_boosterManager.GetUnequippedBoosterUIItems(boosterMachineUiDataItems);
        
        m_boosterMachineManager.SetBoosterUIItemsPool(unequippedBoosterUiDataItems);
        // The next icon index starts right after the equipped items, so with two items equipped
        // the index is 2.
        m_boosterMachineManager.SetCurrentBoosterIconIndex(equippedBoosterUiDataItems.Count);
        var buttonItems = m_boosterMachineManager.GetBoosterPurchaseButtonUIItems(m_levelupRewardData, m_gamePlayerService);

        m_messageService.Send("HIDE_MAIN_MENU");
        m_messageService.Send("HIDE_HUD_PANEL");
        m_messageService.Send("SET_TOP_CONTAINER", SettingsBackState.BACK, ComponentState.ON, ComponentState.ON);
        // The last argument is true whenever the equipped count differs from
        // AMOUNT_OF_BOOSTERS_UNLOCKABLE and false when the two are equal.
        m_messageService.Send("SHOW_BOOSTER_MACHINE_PANEL", equippedBoosterUiDataItems, buttonItems, 
            equippedBoosterUiDataItems.Count != GameConstants.AMOUNT_OF_BOOSTERS_UNLOCKABLE);
        m_messageService.Send("SHOW_BOOSTER_TOKEN_IN_BOOSTER_SCREEN");
        m_messageService.Send("TURN_BOOSTER_SCREEN_BUTTONS_ON");
    }
}
