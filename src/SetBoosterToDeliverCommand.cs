
/// <summary>
/// Reads the first message argument as an int array of booster amounts, asks the booster machine
/// manager for the matching delivery trigger, and sends that trigger in
/// ON_GET_BOOSTER_ICON_ANIMATION_TRIGGER.
/// </summary>
public class SetBoosterToDeliverCommand : AbstractCommand
{
    private BoosterMachineManager m_boosterMachineManager;

    public SetBoosterToDeliverCommand(string a_targetMessage, DependencyContainer a_dependancyContainer)
        : base(a_targetMessage, a_dependancyContainer)
    {
        m_boosterMachineManager = a_dependancyContainer.Get<BoosterMachineManager>();
	}

    protected override void Execute(object[] a_data)
    {
        int[] l_boosterAmounts = (int[])a_data[0];
        m_messageService.Send("ON_GET_BOOSTER_ICON_ANIMATION_TRIGGER", m_boosterMachineManager.GetBoosterDeliveryTrigger(l_boosterAmounts));
    }
}
