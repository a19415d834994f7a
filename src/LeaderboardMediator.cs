/*
 * Shows the leaderboard panel, sets its loading, no-scores and login-button states from status
 * messages, fills it from data messages, and sends tab and login presses back out as messages. Any
 * status message activates the panel and selects the given tab before the state switch runs.
 */
using PriraRen.Skeleton.Scores;
using System;
using Facebook.Unity;
using UnityEngine;

public class LeaderboardMediator : MonoBehaviour
{
    [SerializeField]
    private LeaderboardPanel m_leaderboardPanel;
    private MessageService m_messageService;

    private Coroutine m_loadingCoroutine;

    private void Awake()
    {
        m_messageService = ServiceLocator.GetService<MessageService>();
        m_messageService.Subscribe("SHOW_LEADERBOARD_DATA", ShowLeaderboardDataHandler);
        m_messageService.Subscribe("HIDE_LEADERBOARD", HideLeaderboardHandler);
        m_messageService.Subscribe("SHOW_LEADERBOARD_DATA_STATUS", ShowLeaderboardDataStatus);
    }

    private void OnDestroy()
    {
        m_messageService.Unsubscribe("SHOW_LEADERBOARD_DATA", ShowLeaderboardDataHandler);
        m_messageService.Unsubscribe("HIDE_LEADERBOARD", HideLeaderboardHandler);
        m_messageService.Unsubscribe("SHOW_LEADERBOARD_DATA_STATUS", ShowLeaderboardDataStatus);
    }

    private void Start()
    {
        HidePanel();
    }

    private void OnEnable()
    {
        m_leaderboardPanel.TabPressed += TabPressedHandler;
        m_leaderboardPanel.FacebookLoginPressed += FacebookLoginPressedHandler;
    }

    private void OnDisable()
    {
        m_leaderboardPanel.TabPressed -= TabPressedHandler;
        m_leaderboardPanel.FacebookLoginPressed -= FacebookLoginPressedHandler;
    }

    private void ShowLeaderboardDataStatus(params object[] a_data)
    {
        // a_data is [LeaderboardStatusEnum, LeaderboardTabs].
        LeaderboardStatusEnum status = (LeaderboardStatusEnum)a_data[0];
        LeaderboardTabs tab = (LeaderboardTabs)a_data[1];

        m_leaderboardPanel.gameObject.SetActive(true);
        SetActiveTab(tab);

        switch (status)
        {
            // LOADING clears both the data and the listed items, so the previous tab's scores are
            // not shown while new ones load.
            case LeaderboardStatusEnum.LOADING:
                m_leaderboardPanel.SetFacebookButton(false);
                m_leaderboardPanel.SetLoadingTextState(true);
                m_leaderboardPanel.SetNoScoresTextState(false);
                m_leaderboardPanel.SetData(null);
                m_leaderboardPanel.ClearItems();
                break;
            // UNINITIALISED offers the login button along with the no-scores text and leaves the
            // current data untouched.
            case LeaderboardStatusEnum.UNINITIALISED:
                m_leaderboardPanel.SetFacebookButton(true);
                m_leaderboardPanel.SetNoScoresTextState(true);
                m_leaderboardPanel.SetLoadingTextState(false);
                break;
            // COMPLETE and UNAVAILABLE set the same state, with all three indicators off. The rows
            // shown come from SHOW_LEADERBOARD_DATA. A status outside these four only activates
            // the panel and sets the tab.
            case LeaderboardStatusEnum.COMPLETE:
                m_leaderboardPanel.SetFacebookButton(false);
                m_leaderboardPanel.SetNoScoresTextState(false);
                m_leaderboardPanel.SetLoadingTextState(false);
                break;
            case LeaderboardStatusEnum.UNAVAILABLE:
                m_leaderboardPanel.SetFacebookButton(false);
                m_leaderboardPanel.SetNoScoresTextState(false);
                m_leaderboardPanel.SetLoadingTextState(false);
                break;
        }
    }

    private void ShowLeaderboardDataHandler(params object[] a_data)
    {
        // a_data[0] must be a LeaderboardData. It replaces whatever the panel holds, while the
        // loading text is left to the status messages.
        LeaderboardData leaderboardData = (LeaderboardData)a_data[0];
        m_leaderboardPanel.SetData(leaderboardData);
    }

    private void SetActiveTab(LeaderboardTabs a_leaderboardTab)
    {
        m_leaderboardPanel.SetActiveTab(a_leaderboardTab);
    }

    private void HideLeaderboardHandler(params object[] a_data)
    {
        HidePanel();
    }

    private void HidePanel()
    {
        m_leaderboardPanel.gameObject.SetActive(false);
    }

    private void TabPressedHandler(LeaderboardTabs a_leaderboardTabs)
    {
        // A tab press is not applied locally; the panel's selected tab changes only through
        // SetActiveTab in ShowLeaderboardDataStatus.
        m_messageService.Send("SHOW_LEADERBOARD", a_leaderboardTabs);
    }

    private void FacebookLoginPressedHandler()
    {
        // Login state is not checked here; the message carries the FB_CONNECT engagement and the
        // LEADERBOARD origin.
        m_messageService.Send("OPEN_SOCIAL_PROMPT_OR_NOT", SocialEngagements.FB_CONNECT, Origin.LEADERBOARD);
    }
}
