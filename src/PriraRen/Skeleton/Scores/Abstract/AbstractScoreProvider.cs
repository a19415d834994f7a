namespace PriraRen.Skeleton.Scores.Abstract
{
    /// <summary>
    /// A source of leaderboards that ScoreManager holds. A provider without leaderboards of its own
    /// keeps the defaults: no data, and logged scores are not kept.
    /// </summary>
    public abstract class AbstractScoreProvider
    {
        public virtual void Init()
        {
        }

        public virtual LeaderboardData GetLeaderboardData(ScoreTypeEnum a_scoreType)
        {
            return null;
        }

        public virtual PlayerScoreData[] GetScoreData(ScoreTypeEnum a_scoreType)
        {
            return null;
        }

        public virtual void LogScore(int a_score)
        {
        }
    }
}
