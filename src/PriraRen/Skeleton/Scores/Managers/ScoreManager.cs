using System.Collections.Generic;
using PriraRen.Skeleton.Scores.Abstract;
using PriraRen.Skeleton.Scores.Providers;

namespace PriraRen.Skeleton.Scores.Managers
{
    /// <summary>
    /// Boot step holding the score providers: the game's Argo leaderboards and the platform's
    /// native ones. It runs after Facebook and Argo, since the Argo provider loads its leaderboards
    /// in Init.
    /// </summary>
    public class ScoreManager : AbstractBootInstance
    {
        public static ScoreManager Instance { get; private set; }

        private List<AbstractScoreProvider> m_providers = new List<AbstractScoreProvider>();

        private void Awake()
        {
            Instance = this;
        }

        public override void Init()
        {
            this.m_providers.Add(new AppScoreProvider());
            this.m_providers.Add(new NativeScoreProvider());

            foreach (AbstractScoreProvider temp_provider in this.m_providers)
            {
                temp_provider.Init();
            }

            this.IsBootFinished = true;
        }

        /// <summary>
        /// Null when no provider of that type is held.
        /// </summary>
        public T GetProvider<T>() where T : AbstractScoreProvider
        {
            return (T)this.m_providers.Find(a_provider => a_provider is T);
        }

        public LeaderboardData GetLeaderboardData<T>(ScoreTypeEnum a_scoreType) where T : AbstractScoreProvider
        {
            return this.GetProvider<T>().GetLeaderboardData(a_scoreType);
        }

        /// <summary>
        /// Every provider gets the score.
        /// </summary>
        public void LogScore(int a_score)
        {
            foreach (AbstractScoreProvider temp_provider in this.m_providers)
            {
                temp_provider.LogScore(a_score);
            }
        }
    }
}
