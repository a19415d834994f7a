/*
 * Hands the sign-in button press to SettingsManager.GoogleLogInOut, which decides whether to log
 * in or out. The message data is ignored.
 */
using UnityEngine;

public class LogInOutAndroidCommand : AbstractCommand
{
    private SettingsManager m_settingsManager;

    public LogInOutAndroidCommand(string a_targetMessage, DependencyContainer a_dependancyContainer) : base(a_targetMessage, a_dependancyContainer)
    {
        m_settingsManager = a_dependancyContainer.Get<SettingsManager>();
    }

    protected override void Execute(object[] a_data)
    {
        m_settingsManager.GoogleLogInOut();
    }
}
