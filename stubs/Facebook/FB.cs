// Stand-in for the Facebook SDK's FB entry points: a local sign-in that answers through the callbacks at once; the user id comes from STUB_SIGNIN_ID.
using System;
using System.Collections.Generic;

namespace Facebook.Unity
{
    public delegate void FacebookDelegate<T>(T result) where T : IResult;
    public delegate void InitDelegate();
    public delegate void HideUnityDelegate(bool isUnityShown);

    public enum HttpMethod
    {
        GET,
    }

    public static class FB
    {
        public static bool IsInitialized { get; private set; }
        public static bool IsLoggedIn { get { return AccessToken.CurrentAccessToken != null; } }

        internal static string UserId
        {
            get
            {
                string id = Environment.GetEnvironmentVariable("STUB_SIGNIN_ID");
                return string.IsNullOrEmpty(id) ? "stub-user" : id;
            }
        }

        public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity = null)
        {
            IsInitialized = true;
            if (onInitComplete != null)
                onInitComplete();
        }

        /// <summary>
        /// Permissions are ignored and no login dialog opens, unlike the real SDK.
        /// </summary>
        public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
        {
            AccessToken.CurrentAccessToken = new AccessToken("stub-token-" + UserId, UserId);
            if (callback != null)
                callback(new Result { AccessToken = AccessToken.CurrentAccessToken });
        }

        public static void LogOut()
        {
            AccessToken.CurrentAccessToken = null;
        }

        /// <summary>
        /// Query, method and form data are ignored, whereas the real FB.API sends them to the Graph
        /// API.
        /// </summary>
        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback, IDictionary<string, string> formData = null)
        {
            // Graph answers: the signed-in user's id, no friends, a blank picture.
            Result result = new Result { Texture = new UnityEngine.Texture2D(1, 1) };
            result.ResultDictionary["id"] = UserId;
            if (callback != null)
                callback(result);
        }

        /// <summary>
        /// Nothing is sent; the callback gets an empty, error-free result instead of the real
        /// request dialog's answer.
        /// </summary>
        public static void AppRequest(string message, IEnumerable<string> to, IEnumerable<object> filters, IEnumerable<string> excludeIds,
            int? maxRecipients, string data, string title, FacebookDelegate<IAppRequestResult> callback)
        {
            if (callback != null)
                callback(new Result());
        }

        public static void FeedShare(string toId, Uri link, string linkName, string linkCaption, string linkDescription,
            Uri picture, string mediaSource, FacebookDelegate<IShareResult> callback)
        {
            if (callback != null)
                callback(new Result());
        }

        public static class Mobile
        {
            public static void RefreshCurrentAccessToken(FacebookDelegate<IAccessTokenRefreshResult> callback)
            {
                Result result = new Result { AccessToken = AccessToken.CurrentAccessToken };
                if (result.AccessToken == null)
                    result.Error = "not logged in";
                if (callback != null)
                    callback(result);
            }
        }
    }
}
