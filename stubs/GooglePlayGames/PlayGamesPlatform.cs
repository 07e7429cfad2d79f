// Stand-in for Google Play Games: configuration and activation are accepted; the server auth code and id token are fixed local strings.
namespace GooglePlayGames
{
    using GooglePlayGames.BasicApi;

    public class PlayGamesPlatform
    {
        static PlayGamesPlatform _instance;

        public static bool DebugLogEnabled { get; set; }

        public static PlayGamesPlatform Instance
        {
            get
            {
                if (_instance == null)
                    _instance = new PlayGamesPlatform();
                return _instance;
            }
        }

        /// <summary>
        /// The configuration is ignored and a fresh instance is made. The real platform builds its
        /// client from the configuration, including the server auth code request.
        /// </summary>
        public static void InitializeInstance(PlayGamesClientConfiguration configuration)
        {
            _instance = new PlayGamesPlatform();
        }

        public static PlayGamesPlatform Activate()
        {
            return Instance;
        }

        public string GetServerAuthCode()
        {
            return "stub-server-auth-code";
        }

        public void SignOut()
        {
        }
    }

    public class PlayGamesLocalUser
    {
        public string GetIdToken()
        {
            return "stub-id-token";
        }
    }
}

namespace GooglePlayGames.BasicApi
{
    public class PlayGamesClientConfiguration
    {
        public class Builder
        {
            /// <summary>
            /// The forceRefresh flag is ignored, and Build returns an empty configuration.
            /// </summary>
            public Builder RequestServerAuthCode(bool forceRefresh)
            {
                return this;
            }

            public PlayGamesClientConfiguration Build()
            {
                return new PlayGamesClientConfiguration();
            }
        }
    }
}
