namespace GooglePlayGames.BasicApi
{

    /// <summary>
    /// Which leaderboard collection to consider.
    /// </summary>
    public enum LeaderboardCollection
    {
        /// <summary>The public leaderboard.</summary>
        Public = 1,

        /// <summary>
        /// The "social" leaderboard -- the one that only shows
        /// the scores of the people in your circles.
        /// </summary>
        Social = 2
    }
}
