// Stand-in for Firebase Auth: signing in with any credential gives a signed-in user at once; its id comes from STUB_SIGNIN_ID (default "stub-user").
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Firebase.Auth
{
    public class Credential
    {
        internal string Provider;
    }

    public static class GoogleAuthProvider
    {
        /// <summary>
        /// Both tokens are ignored; the real credential carries them for sign-in.
        /// </summary>
        public static Credential GetCredential(string idToken, string accessToken)
        {
            return new Credential { Provider = "google.com" };
        }
    }

    public static class PlayGamesAuthProvider
    {
        public static Credential GetCredential(string serverAuthCode)
        {
            return new Credential { Provider = "playgames.google.com" };
        }
    }

    public interface IUserInfo
    {
        string ProviderId { get; }
        string UserId { get; }
    }

    public class FirebaseUser
    {
        internal FirebaseUser(string providerId, string userId)
        {
            UserId = userId;
            DisplayName = userId;
            ProviderData = new List<IUserInfo> { new ProviderInfo { ProviderId = providerId, UserId = userId } };
        }

        public string UserId { get; private set; }
        public string DisplayName { get; private set; }
        public IEnumerable<IUserInfo> ProviderData { get; private set; }

        class ProviderInfo : IUserInfo
        {
            public string ProviderId { get; set; }
            public string UserId { get; set; }
        }
    }

    public class FirebaseAuth
    {
        static readonly FirebaseAuth _instance = new FirebaseAuth();

        public static FirebaseAuth DefaultInstance { get { return _instance; } }

        public Task<FirebaseUser> SignInWithCredentialAsync(Credential credential)
        {
            string id = Environment.GetEnvironmentVariable("STUB_SIGNIN_ID");
            return Task.FromResult(new FirebaseUser(credential.Provider, string.IsNullOrEmpty(id) ? "stub-user" : id));
        }

        /// <summary>
        /// Does nothing, whereas the real SignOut signs the current user out.
        /// </summary>
        public void SignOut()
        {
        }
    }
}
