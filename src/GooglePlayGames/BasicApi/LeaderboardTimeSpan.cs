namespace GooglePlayGames.BasicApi
{

    /// <summary>
    /// Which leaderboard time span to consider.
    /// </summary>
    public enum LeaderboardTimeSpan
    {
        /// <summary>Consider only daily scores.</summary>
        Daily = 1,

        /// <summary>Consider only weekly scores.</summary>
        Weekly = 2,

        /// <summary>Consider all-time scores.</summary>
        AllTime = 3
    }
}
