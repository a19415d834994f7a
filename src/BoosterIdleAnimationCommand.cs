/*
 * Re-enables the booster buttons sent with the message by passing them to the booster machine
 * manager with the interactable flag set to true.
 */
using PriraRen.Skeleton;
using UnityEngine;
using UnityEngine.UI;

public class BoosterIdleAnimationCommand : AbstractCommand
{
    private BoosterMachineManager m_boosterMachineManager;

    public BoosterIdleAnimationCommand(string a_targetMessage, DependencyContainer a_dependancyContainer) : base(a_targetMessage, a_dependancyContainer)
    {
        m_boosterMachineManager = a_dependancyContainer.Get<BoosterMachineManager>();
    }

    protected override void Execute(object[] a_data)
    {
        // a_data must hold four Buttons in the order magnet, jump, turbo, stack freeze. A shorter
        // array throws when indexed. The stack freeze button is passed after the true flag.
        Button buttonMagnet = (Button)a_data[0];
        Button buttonJump = (Button)a_data[1];
        Button buttonTurbo = (Button)a_data[2];
        Button buttonStackFreeze = (Button)a_data[3];
        m_boosterMachineManager.SetButtonsInteractable(buttonMagnet, buttonJump, buttonTurbo, true, buttonStackFreeze);
    }
}
