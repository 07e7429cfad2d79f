// Stand-in for unity-webview's WebViewObject: keeps its visibility; LoadURL contacts nothing and reports the page as loaded; Apple's sign-in page signs the user of STUB_SIGNIN_ID in and posts its answer to the page's redirect_uri, whose body a script hands to the message callback.
using System;
using System.Text;
using UnityEngine;

public class WebViewObject : MonoBehaviour
{
    public delegate void Callback(string msg);

    Callback onMessage;
    Callback onLoaded;
    bool visibility;
    string body = "";

    public void Init(Callback cb = null, bool transparent = false, string ua = "", Callback err = null, Callback httpErr = null,
        Callback ld = null, bool enableWKWebView = false, int wkContentMode = 0, Callback started = null, Callback hooked = null)
    {
        onMessage = cb;
        onLoaded = ld;
    }

    public void LoadURL(string url)
    {
        body = "";
        if (onLoaded != null)
            onLoaded(url);
        string redirect = Parameter(url, "redirect_uri");
        if (url.Contains("appleid.apple.com/auth/authorize") && redirect != null)
        {
            // The user signs in on Apple's page, which posts code and id_token (a JWT naming the
            // user's e-mail) to redirect_uri; that page shows what it was posted.
            string user = Environment.GetEnvironmentVariable("STUB_SIGNIN_ID") ?? "stub-user";
            string claims = "{\"iss\":\"https://appleid.apple.com\",\"aud\":\"" + Parameter(url, "client_id") + "\",\"sub\":\"" + user
                + "\",\"email\":\"" + user + "@privaterelay.appleid.com\"}";
            body = "code=c" + Guid.NewGuid().ToString("N") + "&id_token=" + Base64("{\"alg\":\"RS256\"}") + "." + Base64(claims) + "." + Base64(user);
            if (onLoaded != null)
                onLoaded(redirect);
        }
    }

    // Scripts are not run; one that calls Unity with the page's body (window.Unity.call) reaches the message callback.
    public void EvaluateJS(string js)
    {
        int at = js.IndexOf("Unity.call('");
        if (at >= 0 && js.Contains("innerHTML") && onMessage != null)
            onMessage(js.Substring(at + 12, js.IndexOf('\'', at + 12) - at - 12) + body);
    }

    public void SetMargins(int left, int top, int right, int bottom, bool relative = false)
    {
    }

    public void SetVisibility(bool v)
    {
        visibility = v;
    }

    public bool GetVisibility()
    {
        return visibility;
    }

    static string Parameter(string url, string name)
    {
        foreach (string pair in url.Substring(url.IndexOf('?') + 1).Split('&'))
        {
            if (pair.StartsWith(name + "="))
                return pair.Substring(name.Length + 1);
        }
        return null;
    }

    static string Base64(string text)
    {
        return Convert.ToBase64String(Encoding.UTF8.GetBytes(text)).TrimEnd('=');
    }
}
