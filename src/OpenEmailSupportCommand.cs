/*
 * Logs an email-support event with the caller's Origin, then asks SettingsManager to open the
 * support email.
 */
using UnityEngine;

public class OpenEmailSupportCommand : AbstractCommand
{
    private SettingsManager m_settingsManager;

    public OpenEmailSupportCommand(string a_targetMessage, DependencyContainer a_dependancyContainer) : base(a_targetMessage, a_dependancyContainer)
    {
        m_settingsManager = a_dependancyContainer.Get<SettingsManager>();
    }

    protected override void Execute(object[] a_data)
    {
        // Expects an Origin at index 0; the cast throws on any other type.
        Origin origin = (Origin)a_data[0];
        AnalyticsHelper.Instance.LogEmailSupport(origin);
        m_settingsManager.OpenEmailSupport();
    }
}
