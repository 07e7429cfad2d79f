// Stand-in for UnityEngine.Networking.UnityWebRequest and its handlers: http over HttpClient, redirected by UNITY_STUB_WEB.
using System;
using System.Collections.Generic;
using System.Text;
using System.Web;

namespace UnityEngine.Networking
{
    public class UnityWebRequest : IDisposable
    {
        public const string kHttpVerbGET = "GET";
        public const string kHttpVerbPOST = "POST";

        readonly Dictionary<string, string> _headers = new Dictionary<string, string>();
        WebTransfer _transfer;

        public UnityWebRequest() { }
        public UnityWebRequest(string url) { this.url = url; }
        public UnityWebRequest(string url, string method) { this.url = url; this.method = method; }

        public UnityWebRequest(string url, string method, DownloadHandler downloadHandler, UploadHandler uploadHandler)
        {
            this.url = url;
            this.method = method;
            this.downloadHandler = downloadHandler;
            this.uploadHandler = uploadHandler;
        }

        public string url { get; set; }
        public string method { get; set; } = kHttpVerbGET;
        public DownloadHandler downloadHandler { get; set; }
        public UploadHandler uploadHandler { get; set; }
        /// <summary>
        /// Never passed to the transfer, so it has no effect in this stub; in Unity a nonzero
        /// timeout aborts the request after that many seconds.
        /// </summary>
        public int timeout { get; set; }
        public bool chunkedTransfer { get; set; }
        public bool disposeDownloadHandlerOnDispose { get; set; } = true;

        public bool isDone { get { return _transfer != null && _transfer.Done; } }
        public bool isNetworkError { get { return isDone && _transfer.NetworkError; } }
        public bool isHttpError { get { return isDone && _transfer.Status >= 400; } }
        public long responseCode { get { return isDone ? _transfer.Status : 0; } }
        public string error { get { return isDone ? _transfer.Error : null; } }
        /// <summary>
        /// Jumps from 0 to 1 when the transfer finishes; Unity reports the fraction received while
        /// a download runs.
        /// </summary>
        public float downloadProgress { get { return isDone ? 1f : 0f; } }
        public float uploadProgress { get { return isDone ? 1f : 0f; } }
        public ulong downloadedBytes { get { return isDone ? (ulong)(_transfer.Data?.Length ?? 0) : 0UL; } }

        public static UnityWebRequest Get(string uri) { return new UnityWebRequest(uri, kHttpVerbGET, new DownloadHandlerBuffer(), null); }

        public static UnityWebRequest Post(string uri, WWWForm formData)
        {
            var r = new UnityWebRequest(uri, kHttpVerbPOST, new DownloadHandlerBuffer(), new UploadHandlerRaw(formData.data));
            foreach (KeyValuePair<string, string> h in formData.headers) r.SetRequestHeader(h.Key, h.Value);
            return r;
        }

        public static UnityWebRequest Post(string uri, string postData)
        {
            var r = new UnityWebRequest(uri, kHttpVerbPOST, new DownloadHandlerBuffer(), new UploadHandlerRaw(Encoding.UTF8.GetBytes(HttpUtility.UrlEncode(postData) ?? "")));
            r.SetRequestHeader("Content-Type", "application/x-www-form-urlencoded");
            return r;
        }

        public static UnityWebRequest Post(string uri, Dictionary<string, string> formFields)
        {
            var form = new WWWForm();
            foreach (KeyValuePair<string, string> f in formFields) form.AddField(f.Key, f.Value);
            return Post(uri, form);
        }

        public void SetRequestHeader(string name, string value) { _headers[name] = value; }
        public string GetRequestHeader(string name) { return _headers.TryGetValue(name, out string v) ? v : null; }

        public Dictionary<string, string> GetResponseHeaders() { return isDone ? _transfer.Headers : null; }

        public string GetResponseHeader(string name)
        {
            Dictionary<string, string> h = GetResponseHeaders();
            return h != null && h.TryGetValue(name, out string v) ? v : null;
        }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            var headers = new Dictionary<string, string>(_headers);
            if (uploadHandler?.contentType != null && !headers.ContainsKey("Content-Type")) headers["Content-Type"] = uploadHandler.contentType;
            _transfer = new WebTransfer(url, method, uploadHandler?.data, headers);
            _transfer.Task.ContinueWith(t => downloadHandler?.Receive(_transfer.Data));
            var op = new UnityWebRequestAsyncOperation(this);
            op._isDone = () => isDone && (downloadHandler == null || downloadHandler.isDone);
            return op;
        }

        public UnityWebRequestAsyncOperation Send() { return SendWebRequest(); }

        /// <summary>
        /// Does nothing in this stub, so a started transfer still runs to completion; in Unity,
        /// Abort stops the request as soon as it can.
        /// </summary>
        public void Abort() { }

        /// <summary>
        /// Empty in this stub, so disposeDownloadHandlerOnDispose is never acted on; Unity's
        /// Dispose releases the request and, when that flag is set, its download handler.
        /// </summary>
        public void Dispose() { }

        public static string EscapeURL(string s) { return WWW.EscapeURL(s); }
        public static string EscapeURL(string s, Encoding e) { return WWW.EscapeURL(s, e); }
        public static string UnEscapeURL(string s) { return WWW.UnEscapeURL(s); }
        public static string UnEscapeURL(string s, Encoding e) { return WWW.UnEscapeURL(s, e); }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        internal UnityWebRequestAsyncOperation(UnityWebRequest request) { webRequest = request; }

        public UnityWebRequest webRequest { get; private set; }
    }

    public abstract class DownloadHandler : IDisposable
    {
        byte[] _data;
        volatile bool _done;

        internal void Receive(byte[] d)
        {
            _data = d ?? new byte[0];
            ReceiveData(_data, _data.Length);
            _done = true;
        }

        protected virtual bool ReceiveData(byte[] data, int dataLength) { return true; }

        public bool isDone { get { return _done; } }
        public byte[] data { get { return _data; } }
        public string text { get { return _data == null ? null : Encoding.UTF8.GetString(_data); } }

        public void Dispose() { }
    }

    public sealed class DownloadHandlerBuffer : DownloadHandler
    {
    }

    public abstract class UploadHandler : IDisposable
    {
        public byte[] data { get; protected set; }
        public string contentType { get; set; }

        public void Dispose() { }
    }

    public sealed class UploadHandlerRaw : UploadHandler
    {
        public UploadHandlerRaw(byte[] data) { this.data = data; }
    }
}
