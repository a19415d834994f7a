/*
 * Restores previous purchases through SettingsManager when its message arrives. The message data
 * is ignored.
 */
using UnityEngine;

public class RestorePurchaseCommand : AbstractCommand
{
    private SettingsManager m_settingsManager;

    public RestorePurchaseCommand(string a_targetMessage, DependencyContainer a_dependancyContainer)
        : base(a_targetMessage, a_dependancyContainer)
    {
        m_settingsManager = a_dependancyContainer.Get<SettingsManager>();
    }

    protected override void Execute(object[] a_data)
    {
        m_settingsManager.RestorePurchase();
    }
}
