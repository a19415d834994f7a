/*
 * Loads leaderboard data for a chosen tab and reports the result through one stored callback. The
 * global tab only opens the native leaderboard and never calls the callback. Other tabs retry a
 * failed config or score load, or evaluate straight away. LoadHandler also runs each time the
 * provider raises LeaderboardStatus while this component is enabled. As a result, one Load can
 * produce several callbacks as the status moves on. Each evaluation checks login, then access,
 * then provider and data status, in that order.
 */
using PriraRen.Skeleton.Scores;
using PriraRen.Skeleton.Scores.Managers;
using PriraRen.Skeleton.Scores.Providers;
using PriraRen.Skeleton.Argo;
using UnityEngine;
using System;

public class LeaderboardScoresLoader : MonoBehaviour
{
	private LeaderboardData m_leaderboardData;
	private AppScoreProvider m_appScoreProvider;
	private LeaderboardTabs m_leaderboardTab;
	private Action<LeaderboardData, LeaderboardStatusEnum> m_callback;

	private void Awake()
	{
		// Unity runs Awake before OnEnable, so the provider exists before the subscription below.
		m_appScoreProvider = ScoreManager.Instance.GetProvider<AppScoreProvider>();
	}

    private void OnEnable()
    {
        m_appScoreProvider.LeaderboardStatus += new Action(LoadHandler);
    }

    private void OnDisable()
    {
        // A new delegate for the same target and method compares equal, so this removes the
        // handler added in OnEnable.
        m_appScoreProvider.LeaderboardStatus -= new Action(LoadHandler);
    }

    public void Load(Action<LeaderboardData, LeaderboardStatusEnum> a_callback, LeaderboardTabs a_leaderboardTab)
	{
		// Only the latest callback is kept. A later Load replaces the earlier caller.
		m_callback = a_callback;
		m_leaderboardTab = a_leaderboardTab;

		if(m_leaderboardTab == LeaderboardTabs.GLOBAL)
		{
			ShowGlobalLeaderboard();
		}
		else
		{
			// After a retry, the callback fires only once the provider raises LeaderboardStatus.
			if(m_appScoreProvider.CurrentStatus == LeaderboardStatusEnum.CONFIG_FAILED)
			{
				m_appScoreProvider.LoadLeaderboardConfigs();
			}
			else if(m_appScoreProvider.CurrentStatus == LeaderboardStatusEnum.SCORE_FAILED)
			{
				m_appScoreProvider.LoadLeaderboardScores();
			}
			else
			{
				LoadHandler();
			}
		}	
	}

	private void ShowGlobalLeaderboard()
	{
		ScoreManager.Instance.GetProvider<NativeScoreProvider>().ShowLeaderboard();
	}

	private void LoadHandler()
	{
		// Status events that arrive before any Load are ignored.
		if(m_callback == null)
		{
			return;
		}
		else if(!FacebookManager.Instance.IsLoggedIn)
		{
			m_callback(null, LeaderboardStatusEnum.UNINITIALISED);
		}
		else if(!ArgoManager.Instance.LeaderboardsAccessible())
		{
			m_callback(null, LeaderboardStatusEnum.UNAVAILABLE);
		}
		else if(FacebookManager.Instance.IsLoggedIn && ArgoManager.Instance.LeaderboardsAccessible())
		{
			m_leaderboardData = GetLeaderboardData();

			// No data while the configs still load is reported as loading. Otherwise tabs other
			// than weekly and friends yield no data and are reported as a config failure.
			if(m_leaderboardData == null && m_appScoreProvider.CurrentStatus == LeaderboardStatusEnum.LOADING)
			{
				m_callback(null, LeaderboardStatusEnum.LOADING);
			}
			else if(m_leaderboardData== null || m_appScoreProvider.CurrentStatus == LeaderboardStatusEnum.CONFIG_FAILED)
			{
				m_callback(null, LeaderboardStatusEnum.CONFIG_FAILED);
			}
			else if(m_appScoreProvider.CurrentStatus == LeaderboardStatusEnum.SCORE_FAILED)
			{
				m_callback(null, LeaderboardStatusEnum.SCORE_FAILED);
			}
			else if(m_leaderboardData.CurrentStatus == LeaderboardStatusEnum.LOADING)
			{
				m_callback(null, LeaderboardStatusEnum.LOADING);
			}
			else if(m_leaderboardData.CurrentStatus == LeaderboardStatusEnum.COMPLETE)
			{
				// The provider's status is passed here, not the data's own COMPLETE status.
				m_callback(m_leaderboardData, m_appScoreProvider.CurrentStatus);
			}
		}
	}

	private LeaderboardData GetLeaderboardData()
	{
		LeaderboardData leaderboardData = null;

		// Only the weekly and friends tabs map to a score type. Any other tab returns null.
		if(m_leaderboardTab == LeaderboardTabs.WEEKLY)
		{		
			leaderboardData = ScoreManager.Instance.GetLeaderboardData<AppScoreProvider>(ScoreTypeEnum.WEEKLY);
		}
		else if(m_leaderboardTab == LeaderboardTabs.FRIENDS)
		{
			leaderboardData = ScoreManager.Instance.GetLeaderboardData<AppScoreProvider>(ScoreTypeEnum.FRIENDS);
		}

		return leaderboardData;
	}
}
