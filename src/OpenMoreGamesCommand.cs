/*
 * Opens the "more games" page through SettingsManager when its message arrives. The message data
 * is ignored.
 */
using UnityEngine;

public class OpenMoreGamesCommand : AbstractCommand
{
    SettingsManager m_settingsManager;

    public OpenMoreGamesCommand(string a_targetMessage, DependencyContainer a_dependancyContainer) : base(a_targetMessage, a_dependancyContainer)
    {
        m_settingsManager = a_dependancyContainer.Get<SettingsManager>();
    }

    protected override void Execute(object[] a_data)
    {
        m_settingsManager.OpenMoreGames();
    }
}
