/*
 * Opens the FAQ through SettingsManager when its message arrives. The message data is not read.
 */
using UnityEngine;

public class PressedFAQCommand : AbstractCommand
{
    private SettingsManager m_settingsManager;

    public PressedFAQCommand(string a_targetMessage, DependencyContainer a_dependancyContainer)
        : base(a_targetMessage, a_dependancyContainer)
    {
        m_settingsManager = a_dependancyContainer.Get<SettingsManager>();
    }

    protected override void Execute(object[] a_data)
    {
        m_settingsManager.OpenFAQ();
    }
}
