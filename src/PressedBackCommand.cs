/*
 * Passes the back button press to BackButtonLogic.ActionBack. The message data is ignored.
 */
using UnityEngine;

public class PressedBackCommand : AbstractCommand
{
    private BackButtonLogic m_backButtonManager;

    public PressedBackCommand(string a_targetMessage, DependencyContainer a_dependancyContainer) : base(a_targetMessage, a_dependancyContainer)
    {
        m_backButtonManager = a_dependancyContainer.Get<BackButtonLogic>();
    }

    protected override void Execute(object[] a_data)
    {
        m_backButtonManager.ActionBack();
    }
}
