// Stand-in for the Facebook SDK's result interfaces: one plain result object answers every call.
using System.Collections.Generic;

namespace Facebook.Unity
{
    public interface IResult
    {
        string Error { get; }
        bool Cancelled { get; }
        string RawResult { get; }
        IDictionary<string, object> ResultDictionary { get; }
    }

    public interface ILoginResult : IResult
    {
        AccessToken AccessToken { get; }
    }

    public interface IAccessTokenRefreshResult : IResult
    {
        AccessToken AccessToken { get; }
    }

    public interface IGraphResult : IResult
    {
        UnityEngine.Texture2D Texture { get; }
    }

    public interface IAppRequestResult : IResult
    {
    }

    public interface IShareResult : IResult
    {
    }

    internal class Result : ILoginResult, IAccessTokenRefreshResult, IGraphResult, IAppRequestResult, IShareResult
    {
        public string Error { get; set; }
        public bool Cancelled { get; set; }
        /// <summary>
        /// Always "{}" here, whereas the real SDK gives the raw response text.
        /// </summary>
        public string RawResult { get { return "{}"; } }
        public IDictionary<string, object> ResultDictionary { get; } = new Dictionary<string, object>();
        public AccessToken AccessToken { get; set; }
        public UnityEngine.Texture2D Texture { get; set; }
    }
}
