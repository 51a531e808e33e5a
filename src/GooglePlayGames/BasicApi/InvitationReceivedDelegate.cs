using GooglePlayGames.BasicApi.Multiplayer;

namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Delegate to be called when an invitation is received.
    /// </summary>
    /// <param name="invitation">The invitation that was received.</param>
    /// <param name="shouldAutoAccept">
    /// If true, invitation corresponds to a turn-based match, and the
    /// match was AUTO-MATCHED and shouldAutoAccept is true. In that case,
    /// the game should skip the UI for accepting the invitation, and
    /// automatically start playing the game, because there is no one
    /// to accept the invite (the match was automatched).
    /// </param>
    public delegate void InvitationReceivedDelegate(Invitation invitation,
    bool shouldAutoAccept);
}
