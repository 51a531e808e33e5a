namespace GooglePlayGames.BasicApi
{

    /// <summary>
    /// How to start the leaderboard.
    /// </summary>
    public enum LeaderboardStart
    {
        /// <summary>Start at the top of the leaderboard.</summary>
        TopScores = 1,

        /// <summary>Start at the player's entry in the leaderboard.</summary>
        PlayerCentered = 2,
    }
}
