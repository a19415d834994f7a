/*
 * Runs on the UPDATE_TIMERS tick, the same message the work order timer command handles. It looks
 * up the booster token item under the localisation data's FullBoosterToken value and sends it so
 * the UI can refresh the token timers.
 */
using PriraRen.Skeleton;
using System;

public class ChangeBoosterTokenTimerCommand : AbstractCommand
{
    private BoosterTokenManager m_boosterTokenManager;
    private TimerManager m_timerManager;
    private LocalisationData m_localisationData;

    public ChangeBoosterTokenTimerCommand(string a_targetMessage, DependencyContainer a_dependancyContainer) : base(a_targetMessage, a_dependancyContainer)
    {
        m_boosterTokenManager = a_dependancyContainer.Get<BoosterTokenManager>();
        m_timerManager = a_dependancyContainer.Get<TimerManager>();
        m_localisationData = a_dependancyContainer.Get<LocalisationData>();
    }

    protected override void Execute(object[] a_data)
    {
        DateTime currentTime = (DateTime)a_data[0];
        BoosterTokenUIDataItem boosterTokenUIDataItem = m_boosterTokenManager.GetBoosterTokenItem((string)m_localisationData.FullBoosterToken);        
        // Sent on every tick, whatever state the game is in.
        m_messageService.Send("UPDATE_BOOSTER_TOKEN_TIMERS", boosterTokenUIDataItem);
    }
}
