/*
 * Gives the player a new run from the game over panel in return for a rewarded advert in the
 * GAME_OVER zone. On Android and iOS it requests the advert and waits for its callbacks; every
 * other platform runs the completion step at once. Completion hides the panel, restores advert
 * audio, marks a rewarded ad as watched and returns to work order selection.
 */
using UnityEngine;
using IxvoVia.Adverts.AdvertRequests;
using IxvoVia.Adverts;

public class RefreshRunWatchAdGameOverCommand : AbstractCommand
{
    private MessageService m_messageService;
    private LocalisationData m_localisationData;
    private GameStateMachine m_gameStateMachine;

    public RefreshRunWatchAdGameOverCommand(string a_targetMessage, DependencyContainer a_dependancyContainer)
        : base(a_targetMessage, a_dependancyContainer)
    {
        m_messageService = a_dependancyContainer.Get<MessageService>();
        m_localisationData = a_dependancyContainer.Get<LocalisationData>();
        m_gameStateMachine = a_dependancyContainer.Get<GameStateMachine>();
    }

    protected override void Execute(object[] a_data)
    {
        // Every other platform, including the editor, takes the else branch and completes without
        // an advert.
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            m_messageService.Send("AD_AUDIO_ACTIVE", new object[] { false });
            BeanRewardedAdvertRequest playAdvertRequest = new BeanRewardedAdvertRequest(
                    AdvertZones.GAME_OVER,
                    m_localisationData.AdvertLoading,
                    m_localisationData.NoAdvertSorry,
                    m_localisationData.AdvertNotAvailable,
                    false,
                    null,
                    OnAdFail,
                    null,
                    OnHaveNewRunAdComplete,
                    OnAdFail,
                    null,
                    true);
            AdvertManager.Instance.RequestAdvert(playAdvertRequest);
        }
        else 
        {
            OnHaveNewRunAdComplete();
        }
        // Logged on every platform, including those that skipped the advert.
        AnalyticsHelper.Instance.LogRewardedAdTapped(AdvertZones.GAME_OVER);
    }

    private void OnAdFail()
    {
        m_messageService.Send("AD_AUDIO_ACTIVE", new object[] { true });        
    }

    private void OnHaveNewRunAdComplete()
    {        
        m_messageService.Send("HIDE_GAME_OVER_PANEL");
        m_messageService.Send("AD_AUDIO_ACTIVE", new object[] { true });
        // PlayRunCommand clears this again when the next run starts.
        AnalyticsHelper.IsRewardedAdWatched = true;
        m_gameStateMachine.ChangeState(GameState.MENU_WORKORDER_SELECT, false);
        AnalyticsHelper.Instance.LogRewardedAdComplete(AdvertZones.GAME_OVER);
    }
}
