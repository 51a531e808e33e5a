/*
 * Supplies a platform configuration and a token client built with a reset flag.
 */
namespace GooglePlayGames
{
    interface IClientImpl
    {
        GooglePlayGames.Native.PInvoke.PlatformConfiguration
            CreatePlatformConfiguration();

        TokenClient CreateTokenClient(bool reset);
    }
}
