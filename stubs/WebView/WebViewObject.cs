// Stand-in for unity-webview's WebViewObject: keeps its visibility; LoadURL contacts nothing and reports the page as loaded; scripts are not run.
using UnityEngine;

public class WebViewObject : MonoBehaviour
{
    public delegate void Callback(string msg);

    Callback onLoaded;
    bool visibility;

    public void Init(Callback cb = null, bool transparent = false, string ua = "", Callback err = null, Callback httpErr = null,
        Callback ld = null, bool enableWKWebView = false, int wkContentMode = 0, Callback started = null, Callback hooked = null)
    {
        onLoaded = ld;
    }

    public void LoadURL(string url)
    {
        if (onLoaded != null)
            onLoaded(url);
    }

    public void EvaluateJS(string js)
    {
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
}
