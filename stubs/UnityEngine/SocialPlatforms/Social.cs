// Stand-in for UnityEngine.Social and SocialPlatforms: a local user that signs in at once; a platform (e.g. Play Games) may replace Social.Active.
using System;

namespace UnityEngine.SocialPlatforms
{
    public interface IUserProfile
    {
        string userName { get; }
        string id { get; }
        Texture2D image { get; }
    }

    public interface ILocalUser : IUserProfile
    {
        void Authenticate(Action<bool> callback);
        bool authenticated { get; }
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ShowAchievementsUI();
    }

    public class Local : ISocialPlatform
    {
        sealed class User : ILocalUser
        {
            public string userName { get { return "Player"; } }
            /// <summary>
            /// The ID is fixed and readable even before Authenticate, unlike Unity's Local, which
            /// sets its user's ID on Authenticate; the tests expect a Game Center login as
            /// ap@local-user.
            /// </summary>
            public string id { get { return "local-user"; } }
            public Texture2D image { get { return null; } }
            public bool authenticated { get; private set; }

            public void Authenticate(Action<bool> callback)
            {
                authenticated = true;
                callback?.Invoke(true);
            }
        }

        readonly User _user = new User();

        public ILocalUser localUser { get { return _user; } }
        public void ShowAchievementsUI() { }
    }
}

namespace UnityEngine.SocialPlatforms.GameCenter
{
    public class GameCenterPlatform : Local
    {
        public static void ShowDefaultAchievementCompletionBanner(bool value) { }
    }
}

namespace UnityEngine
{
    public static class Social
    {
        public static SocialPlatforms.ISocialPlatform Active { get; set; } = new SocialPlatforms.Local();
        public static SocialPlatforms.ILocalUser localUser { get { return Active.localUser; } }
        public static void ShowAchievementsUI() { Active.ShowAchievementsUI(); }
    }
}
