/*
 * Opens the feedback email through SettingsManager when its message arrives. No analytics are
 * logged and the message data is not read.
 */
using UnityEngine;

public class OpenEmailFeedbackCommand : AbstractCommand
{
    private SettingsManager m_settingsManager;

    public OpenEmailFeedbackCommand(string a_targetMessage, DependencyContainer a_dependancyContainer)
        : base(a_targetMessage, a_dependancyContainer)
    {
        m_settingsManager = a_dependancyContainer.Get<SettingsManager>();
    }

    protected override void Execute(object[] a_data)
    {
        m_settingsManager.OpenEmailFeedback();
    }
}
