namespace GooglePlayGames.BasicApi.Multiplayer
{
    /// <summary>
    /// Delegate to be called when an match is ready to play.
    /// </summary>
    /// <param name="match">The match that is ready.</param>
    /// <param name="shouldAutoLaunch">
    /// If true, match corresponds to a turn-based match, and the
    /// match was AUTO-MATCHED. In that case,
    /// the game should skip the UI for showing the match inbox, because the
    /// player was automatically matched with someone. 
    /// </param>
    public delegate void MatchDelegate(TurnBasedMatch match, bool shouldAutoLaunch);
}
