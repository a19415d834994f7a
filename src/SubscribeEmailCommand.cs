
/// <summary>
/// Calls the settings manager's EmailSubscribe whenever the command runs; the message data is
/// ignored.
/// </summary>
public class SubscribeEmailCommand : AbstractCommand
{
    private SettingsManager m_settingsManager;

    public SubscribeEmailCommand(string a_targetMessage, DependencyContainer a_dependancyContainer)
        : base(a_targetMessage, a_dependancyContainer)
    {
        m_settingsManager = a_dependancyContainer.Get<SettingsManager>();
    }

    protected override void Execute(object[] a_data)
    {
        m_settingsManager.EmailSubscribe();
    }
}
