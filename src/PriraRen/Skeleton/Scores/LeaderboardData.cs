/*
 * Wraps one leaderboard id and tracks its fetch through CurrentStatus. The status is UNINITIALISED
 * after construction and LOADING once RefreshData starts. It becomes COMPLETE or SCORE_FAILED from
 * whichever callback ArgoManager invokes. A successful reply replaces ScoreData with converted
 * entries before the success event fires, so handlers read the new scores.
 */
using System;
using Normeno.SDK.Argo.Models;
using PriraRen.Skeleton.Argo;
using ZALVOTEC.Models;

namespace PriraRen.Skeleton.Scores
{
    /// <summary>
    /// One Argo leaderboard: RefreshData fetches its top ranks (the friends board for a friends-only
    /// one) and reports through OnLeaderboardSuccess or OnLeaderboardFail. While Argo is not
    /// connected nothing is fetched and the status stays LOADING.
    /// </summary>
    public class LeaderboardData
    {
        /// <summary>
        /// Each refresh asks for offset 0 and a count of 15, which is the top of the board.
        /// </summary>
        private const int SCORE_COUNT = 15;

        public event Action<LeaderboardData> OnLeaderboardSuccess;
        public event Action<LeaderboardData> OnLeaderboardFail;

        public string Id { get; private set; }
        public ScoreTypeEnum ScoreType { get; private set; }
        public PlayerScoreData[] ScoreData { get; private set; }
        public LeaderboardStatusEnum CurrentStatus { get; private set; }

        private bool m_friendsOnly;

        public LeaderboardData(ScoreTypeEnum a_scoreType, string a_id, bool a_friendsOnly)
        {
            this.ScoreType = a_scoreType;
            this.Id = a_id;
            this.m_friendsOnly = a_friendsOnly;
            this.CurrentStatus = LeaderboardStatusEnum.UNINITIALISED;
        }

        public void RefreshData()
        {
            // Set before the request, so a callback that runs at once still leaves its own final
            // status in place.
            this.CurrentStatus = LeaderboardStatusEnum.LOADING;

            if (this.m_friendsOnly)
            {
                ArgoManager.Instance.GetFriendsLeaderboardScores(this.Id, 0, SCORE_COUNT, this.OnScoresReceived, this.OnScoresFailed);
            }
            else
            {
                ArgoManager.Instance.GetLeaderboardScores(this.Id, 0, SCORE_COUNT, this.OnScoresReceived, this.OnScoresFailed);
            }
        }

        private void OnScoresReceived(Leaderboard a_leaderboard)
        {
            LeaderboardEntry[] temp_entries = a_leaderboard.entries ?? new LeaderboardEntry[0];
            // Each server entry is copied field by field. A reply with no entries array gives an
            // empty ScoreData rather than null.
            this.ScoreData = Array.ConvertAll(temp_entries, a_entry => new PlayerScoreData { Position = a_entry.position, PlayerName = a_entry.username, Score = a_entry.score, AvatarURL = a_entry.avatarUrl });
            this.CurrentStatus = LeaderboardStatusEnum.COMPLETE;

            if (this.OnLeaderboardSuccess != null)
            {
                this.OnLeaderboardSuccess(this);
            }
        }

        private void OnScoresFailed(HTTPResponse a_response)
        {
            // ScoreData is not cleared here, so listeners still see the scores of the last
            // successful refresh, or null if there has been none.
            this.CurrentStatus = LeaderboardStatusEnum.SCORE_FAILED;

            if (this.OnLeaderboardFail != null)
            {
                this.OnLeaderboardFail(this);
            }
        }
    }
}
