// Stand-in for the Facebook SDK's AccessToken: the token of the local sign-in (FB.LogInWithReadPermissions).
namespace Facebook.Unity
{
    public class AccessToken
    {
        public AccessToken(string tokenString, string userId)
        {
            TokenString = tokenString;
            UserId = userId;
        }

        public static AccessToken CurrentAccessToken { get; internal set; }

        public string TokenString { get; private set; }
        public string UserId { get; private set; }

        public override string ToString()
        {
            return "AccessToken UserId:" + UserId;
        }
    }
}
