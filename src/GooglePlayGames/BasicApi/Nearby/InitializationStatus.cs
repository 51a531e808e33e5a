/*
 * Initialization outcomes: success as 0, then version update required and internal error.
 */
namespace GooglePlayGames.BasicApi.Nearby
{
    public enum InitializationStatus
    {
        Success = 0,
        VersionUpdateRequired,
        InternalError
    }
}
