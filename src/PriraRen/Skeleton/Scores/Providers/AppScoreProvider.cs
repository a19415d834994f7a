/*
 * Loads leaderboard scores for the game and posts new ones by chaining Facebook login, an Argo
 * identity change, a leaderboard config fetch and one score load per leaderboard. When Init finds
 * no Facebook access token, it registers OnFacebookAuth, which waits for IdentityChanged before
 * calling LoadLeaderboardConfigs again. A config success moves on to LoadLeaderboardScores only if
 * Facebook reports a login. Each LeaderboardData built there refreshes itself and reports back
 * through the success and fail handlers. m_currentStatus records progress, and LeaderboardStatus
 * is raised whenever a load attempt ends, whether it worked or not.
 */
using System.Collections.Generic;
using UnityEngine.Events;
using PriraRen.Skeleton.Argo;

using ZALVOTEC.Models;
using Normeno.SDK.Argo.Models;
using Normeno.SDK.Argo.Unity;
using Facebook.Unity;
using System;

namespace PriraRen.Skeleton.Scores.Providers
{
	public class AppScoreProvider : PriraRen.Skeleton.Scores.Abstract.AbstractScoreProvider 
	{
        /// <summary>
        /// Public, so other code can overwrite it as well as read it through CurrentStatus.
        /// </summary>
        public  LeaderboardStatusEnum m_currentStatus;

        //score data
        private LeaderboardConfig[] m_leaderboardConfigs;
        /// <summary>
        /// Holds one entry per loaded config, in config order; it is cleared and rebuilt on each
        /// LoadLeaderboardScores call.
        /// </summary>
        private List<Skeleton.Scores.LeaderboardData> m_leaderboardData;

        /// <summary>
        /// Parameterless callback raised when loading stops, with the outcome left in
        /// m_currentStatus (UNINITIALISED, CONFIG_FAILED, SCORE_FAILED or COMPLETE); with two
        /// leaderboards it can fire twice.
        /// </summary>
        public Action LeaderboardStatus;

        public AppScoreProvider () : base ()
		{
        }

        public override void Init()
        {
            m_currentStatus = LeaderboardStatusEnum.UNINITIALISED;


            //check current access token
            if (AccessToken.CurrentAccessToken == null)
            {
                //waiting for facebook auth
                FacebookManager.Instance.RemoveAuthListener(OnFacebookAuth);
                FacebookManager.Instance.AddAuthListener(OnFacebookAuth);
            }
    
            //try to load leaderboards
            LoadLeaderboardConfigs();
        }

        /// <summary>
        /// The token argument is unused; login alone is not enough, so loading waits for Argo to
        /// report the new identity.
        /// </summary>
        private void OnFacebookAuth(string a_token)
        {
            //waiting for identity change
            ArgoManager.Instance.IdentityChanged += OnIdentityUpdate;

            m_currentStatus = LeaderboardStatusEnum.LOADING;
            UnityEngine.Debug.LogWarning("App Score Provider - Waiting for Identity change....");


        }

        /// <summary>
        /// Unsubscribing makes this a one-shot reload, so later identity changes do not trigger
        /// another config fetch.
        /// </summary>
        private void OnIdentityUpdate()
        {
            //remove the listener
            ArgoManager.Instance.IdentityChanged -= OnIdentityUpdate;
            //load leaderboards
            LoadLeaderboardConfigs();
        }

        /// <summary>
        /// Public so callers can retry; the result arrives asynchronously through the two config
        /// callbacks.
        /// </summary>
        public void LoadLeaderboardConfigs()
        {
            UnityEngine.Debug.Log("App Score Provider - Load Leaderboard Configs");

            //try to get the leaderboard configs from argo
            if (ArgoManager.Instance.LeaderboardsAccessible())
            {
                m_currentStatus = LeaderboardStatusEnum.LOADING;
                ArgoManager.Instance.GetLeaderboardConfig(OnGetLeaderboardConfigSuccess, OnGetLeaderboardConfigFail);
                
            }
            else
            {
                // Listeners are notified right away, so a not-ready Argo counts as a finished load
                // with no leaderboards.
                m_currentStatus = LeaderboardStatusEnum.UNINITIALISED;
                //something went wrong, dont show leaderboards
                UnityEngine.Debug.LogError("App Score Provider - Cannot retrieve leaderboard configs. Argo not ready.");

                //tell screen scores are loaded...
                if(LeaderboardStatus != null)
                {
                    LeaderboardStatus();
                }
  
            }
        }


        /// <summary>
        /// Linear search that returns the first match, or null when nothing is loaded or no entry
        /// matches. Because unknown date types map to WEEKLY, several entries can share WEEKLY, and
        /// only the first is ever returned.
        /// </summary>
        public override LeaderboardData GetLeaderboardData(ScoreTypeEnum a_scoreType)
        {
            //check if leaderboard data exists
            if (m_leaderboardData == null || m_leaderboardData.Count < 1)
            {
                return null;
            }

            //search for the leaderboard of the requested score type....
            foreach (LeaderboardData leaderboardData in m_leaderboardData)
            {
                if (leaderboardData.ScoreType == a_scoreType)
                {
                    return leaderboardData;
                }
            }

            //wasnt found, return null...
            return null;
        }

        /// <summary>
        /// Refreshes only the existing entries without rebuilding them from configs; the handlers
        /// were detached after each entry's first result, so these refreshes no longer change
        /// m_currentStatus or raise LeaderboardStatus.
        /// </summary>
        public void RefreshData()
        {
            //check if leaderboard data exists
            if (m_leaderboardData == null || m_leaderboardData.Count < 1)
            {
                return;
            }

            //refresh every leaderboard....
            foreach (LeaderboardData leaderboardData in m_leaderboardData)
            {
               leaderboardData.RefreshData();
            }

           
        }

        /// <summary>
        /// Null means that leaderboard is not loaded, not that it has no scores.
        /// </summary>
        public override PlayerScoreData[] GetScoreData(ScoreTypeEnum a_scoreType)
        {
            //get leaderboard data...
            LeaderboardData leaderboardData = GetLeaderboardData(a_scoreType);

            if (leaderboardData == null)
            {
                return null;
            }

            return leaderboardData.ScoreData;
        }

        public LeaderboardStatusEnum CurrentStatus
        {
            get { return m_currentStatus; }
        }

        #region publish scores

        /// <summary>
        /// Posts one score to both leaderboards in a single call. For example, configs "weekly" and
        /// "decade" give ids [weeklyId, friendsId]. Null callbacks mean the save result is never
        /// observed here.
        /// </summary>
        public override void LogScore(int a_score)
        {
            //two leaderboards available
            LeaderboardData weeklyLeaderboardData = GetLeaderboardData(ScoreTypeEnum.WEEKLY);
            LeaderboardData friendsLeaderboardData = GetLeaderboardData(ScoreTypeEnum.FRIENDS);

            //check we actually got some identifiers to save to...
            if (weeklyLeaderboardData != null && friendsLeaderboardData != null)
			{		
                //build string array of leaderbaord ids
                string[] leaderboardIds = new string[2];
                leaderboardIds[0] = weeklyLeaderboardData.Id;
                leaderboardIds[1] = friendsLeaderboardData.Id;

                //save score
                ArgoManager.Instance.SaveUserDataArgo();
                ArgoManager.Instance.SaveLeaderboardScore(leaderboardIds, a_score, null, null);

                UnityEngine.Debug.Log("App Score Provider - Score saved to Argo : " + a_score);

			}
			else
			{

				// The score is dropped; it is not queued for a later save.
				UnityEngine.Debug.LogError("App Score Provider -  leaderboard data is null...");

			}
	
		}



        #endregion

        #region argo load

        /// <summary>
        /// Configs are stored even without a Facebook login, so a later LoadLeaderboardScores call
        /// can still use them.
        /// </summary>
        private void OnGetLeaderboardConfigSuccess(LeaderboardConfig[] a_leaderboardConfigs)
        {
            //save config
            m_leaderboardConfigs = (LeaderboardConfig[])a_leaderboardConfigs;

            //continue process if facebook is logged in...
            if (FacebookManager.Instance.IsLoggedIn) {
                LoadLeaderboardScores();
            }
        }

        private void OnGetLeaderboardConfigFail(HTTPResponse a_response)
        {
            m_currentStatus = LeaderboardStatusEnum.CONFIG_FAILED;
            //tell screen scores are loaded...
            if (LeaderboardStatus != null)
            {
                LeaderboardStatus();
            }
            
        }

        /// <summary>
        /// Requires configs from a successful fetch; without them, it reports CONFIG_FAILED and
        /// creates no leaderboards.
        /// </summary>
        public void LoadLeaderboardScores()
        {
            //check the configs were loaded
            if (m_leaderboardConfigs == null)
            {
                m_currentStatus = LeaderboardStatusEnum.CONFIG_FAILED;
                //tell screen scores are loaded...
                if (LeaderboardStatus != null)
                {
                    LeaderboardStatus();
                }

                return;
            }

            //clear any previous data
            if (m_leaderboardData == null)
            {
                m_leaderboardData = new List<Skeleton.Scores.LeaderboardData>();
            }

            // Previous LeaderboardData objects are discarded, so GetLeaderboardData returns null
            // until the new entries exist.
            m_leaderboardData.Clear();

            //load leaderboard scores...
            foreach (LeaderboardConfig leaderboardConfig in m_leaderboardConfigs)
            {
                //check score type
                ScoreTypeEnum scoreType = GetScoreTypeFromDateType(leaderboardConfig.dateType);

                //friends only true if the score type is friends only...
                LeaderboardData leaderboardData = new LeaderboardData(GetScoreTypeFromDateType(leaderboardConfig.dateType), leaderboardConfig.leaderboardId, scoreType == ScoreTypeEnum.FRIENDS ? true : false);
                // Subscribing before RefreshData means a result reported during that call still
                // reaches the handlers.
                leaderboardData.OnLeaderboardFail += OnLeaderboardFail;
                leaderboardData.OnLeaderboardSuccess += OnLeaderboardSuccess;
                m_leaderboardData.Add(leaderboardData);
                leaderboardData.RefreshData();
            }

           
        }

        /// <summary>
        /// The last leaderboard to finish sets the status. If weekly succeeds and friends then
        /// fails, the status ends as SCORE_FAILED after two notifications.
        /// </summary>
        private void OnLeaderboardFail(LeaderboardData a_leaderboardData)
        {
            UnityEngine.Debug.LogError("AppScoreProvider - Loading Leaderboard scores failed");

            //remove listeners
            a_leaderboardData.OnLeaderboardFail -= OnLeaderboardFail;
            a_leaderboardData.OnLeaderboardSuccess -= OnLeaderboardSuccess;

            m_currentStatus = LeaderboardStatusEnum.SCORE_FAILED;

            //tell screen scores are loaded...
            if (LeaderboardStatus != null)
            {
                LeaderboardStatus();
            }
        }

        /// <summary>
        /// If this success arrives after another leaderboard's failure, it overwrites SCORE_FAILED
        /// with COMPLETE.
        /// </summary>
        private void OnLeaderboardSuccess(LeaderboardData a_leaderboardData)
        {
            UnityEngine.Debug.Log("AppScoreProvider - Loading Leaderboard success");

            //remove listeners
            a_leaderboardData.OnLeaderboardFail -= OnLeaderboardFail;
            a_leaderboardData.OnLeaderboardSuccess -= OnLeaderboardSuccess;

            m_currentStatus = LeaderboardStatusEnum.COMPLETE;
            //tell screen scores are loaded...
            if (LeaderboardStatus != null)
            {
                LeaderboardStatus();
            }
        }

        /// <summary>
        /// Matching ignores case: "Weekly" gives WEEKLY, "DECADE" gives FRIENDS, and any other
        /// value, such as "monthly", falls back to WEEKLY.
        /// </summary>
        private ScoreTypeEnum GetScoreTypeFromDateType(string m_dateType)
        {
            //check for weekly
            if (m_dateType.ToLower() == "weekly")
            {
                return ScoreTypeEnum.WEEKLY;
            }
            else if (m_dateType.ToLower() == "decade")
            {
                return ScoreTypeEnum.FRIENDS;
            }

            //default to weekly
            return ScoreTypeEnum.WEEKLY;
        }

        #endregion
    }

}
