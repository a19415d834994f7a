/*
 * Passes a login request to FacebookLogin, with the Origin the caller supplies.
 */
using UnityEngine;

public class LogInFacebookCommand : AbstractCommand
{
    private FacebookLogin m_facebookLogin;

    public LogInFacebookCommand(string a_targetMessage, DependencyContainer a_dependancyContainer) : base(a_targetMessage, a_dependancyContainer)
    {
        m_facebookLogin = a_dependancyContainer.Get<FacebookLogin>();
    }

    protected override void Execute(object[] a_data)
    {
        // a_data must hold an Origin at index 0; an empty array or another type throws.
        Origin origin = (Origin)a_data[0];

        m_facebookLogin.LogIn(origin);
    }
}
