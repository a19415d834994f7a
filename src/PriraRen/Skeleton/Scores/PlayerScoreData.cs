namespace PriraRen.Skeleton.Scores
{
    /// <summary>
    /// One row of a leaderboard as the screens show it; Position 1 is first place.
    /// </summary>
    public class PlayerScoreData
    {
        public int Position;
        public string PlayerName;
        public float Score;
        public string AvatarURL;
    }
}
