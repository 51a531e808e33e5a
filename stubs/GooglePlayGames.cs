// Sign-in service stand-in for the Google Play Games plug-in: the configuration builder and the
// platform's activation, which only logs. The other types that the game's files name are empty
// declarations: nothing calls them. No Google service is reached.
namespace GooglePlayGames
{
    using GooglePlayGames.BasicApi;

    public class PlayGamesPlatform
    {
        static PlayGamesClientConfiguration s_Configuration;

        public static bool DebugLogEnabled;

        public static void InitializeInstance(PlayGamesClientConfiguration configuration)
        {
            s_Configuration = configuration;
        }

        public static PlayGamesPlatform Activate()
        {
            // Each call only logs and returns a new instance, unlike the real plug-in, which
            // returns its shared instance and makes it Social.Active.
            UnityEngine.Debug.Log("PlayGamesPlatform activated (stand-in): saved games " + s_Configuration.EnableSavedGames
                + ", Google+ " + s_Configuration.RequireGooglePlus + ", debug log " + DebugLogEnabled);
            return new PlayGamesPlatform();
        }
    }
}

namespace GooglePlayGames.BasicApi
{
    public class PlayGamesClientConfiguration
    {
        public bool EnableSavedGames { get; private set; }
        public bool RequireGooglePlus { get; private set; }

        public class Builder
        {
            PlayGamesClientConfiguration m_Configuration = new PlayGamesClientConfiguration();

            public Builder EnableSavedGames()
            {
                m_Configuration.EnableSavedGames = true;
                return this;
            }

            public Builder RequireGooglePlus()
            {
                m_Configuration.RequireGooglePlus = true;
                return this;
            }

            public PlayGamesClientConfiguration Build() { return m_Configuration; }
        }
    }

    public enum ResponseStatus { }
}

namespace GooglePlayGames.BasicApi.Events
{
    public interface IEvent { }
}

namespace GooglePlayGames.BasicApi.Multiplayer
{
    public class Invitation { }
    public class TurnBasedMatch { }
}

namespace GooglePlayGames.BasicApi.Nearby
{
    public struct EndpointDetails { }
}

namespace GooglePlayGames.Native.PInvoke
{
    public class PlatformConfiguration { }
}

namespace Com.Google.Android.Gms.Common.Api
{
    public class Status { }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ISocialPlatform { }
}
