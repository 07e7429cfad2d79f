// Stand-in for UnityEngine.WWW, WWWForm, AssetBundle and Caching: http over HttpClient, redirected by UNITY_STUB_WEB.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using System.Web;

namespace UnityEngine
{
    // The transfer behind WWW and UnityWebRequest. With env UNITY_STUB_WEB = base url, every http(s) url goes to
    // that base (path and query kept); without it, no host is contacted and the request fails. file:// urls read the file.
    internal sealed class WebTransfer
    {
        static readonly HttpClient s_client = new HttpClient();

        public readonly Task Task;
        public byte[] Data;
        public string Error;
        public long Status;
        public bool NetworkError;
        public Dictionary<string, string> Headers;

        static readonly List<Task> s_pending = new List<Task>();

        public bool Done { get { return Task.IsCompleted; } }

        public WebTransfer(string url, string method, byte[] body, Dictionary<string, string> headers)
        {
            Task = Task.Run(() => Run(url, method, body, headers));
            lock (s_pending) s_pending.Add(Task);
        }

        // Called by each frame: lets every transfer started so far finish (up to 30 s), so a request is done by the next frame.
        internal static void WaitPending()
        {
            Task[] tasks;
            lock (s_pending)
            {
                tasks = s_pending.ToArray();
                s_pending.Clear();
            }
            if (tasks.Length > 0) Task.WaitAll(tasks, 30000);
        }

        // The address a http(s) url is sent to: UNITY_STUB_WEB with the url's path and query; null when unset.
        public static string Redirect(string url)
        {
            string web = Environment.GetEnvironmentVariable("UNITY_STUB_WEB");
            if (string.IsNullOrEmpty(web) || !Uri.TryCreate(url, UriKind.Absolute, out Uri u)) return null;
            return web.TrimEnd('/') + u.PathAndQuery;
        }

        async Task Run(string url, string method, byte[] body, Dictionary<string, string> headers)
        {
            try
            {
                if (!Uri.TryCreate(url, UriKind.Absolute, out Uri u)) throw new HttpRequestException("Malformed URL");
                if (u.IsFile)
                {
                    Data = await File.ReadAllBytesAsync(u.LocalPath);
                    Status = 200;
                    Headers = new Dictionary<string, string>();
                    return;
                }
                string target = u.Scheme == "http" || u.Scheme == "https" ? Redirect(url) : null;
                if (target == null) throw new HttpRequestException("Cannot resolve destination host");
                var req = new HttpRequestMessage(new HttpMethod(method), target);
                if (body != null) req.Content = new ByteArrayContent(body);
                if (headers != null)
                    foreach (KeyValuePair<string, string> h in headers)
                    {
                        if (h.Key.Equals("Content-Type", StringComparison.OrdinalIgnoreCase))
                        {
                            req.Content ??= new ByteArrayContent(new byte[0]);
                            req.Content.Headers.Remove("Content-Type");
                            req.Content.Headers.TryAddWithoutValidation("Content-Type", h.Value);
                        }
                        else if (!req.Headers.TryAddWithoutValidation(h.Key, h.Value))
                        {
                            req.Content ??= new ByteArrayContent(new byte[0]);
                            req.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
                        }
                    }
                using (HttpResponseMessage res = await s_client.SendAsync(req))
                {
                    Data = await res.Content.ReadAsByteArrayAsync();
                    Status = (long)res.StatusCode;
                    Headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                    Headers["STATUS"] = "HTTP/" + res.Version + " " + (int)res.StatusCode + " " + res.ReasonPhrase;
                    foreach (var h in res.Headers) Headers[h.Key] = string.Join(", ", h.Value);
                    foreach (var h in res.Content.Headers) Headers[h.Key] = string.Join(", ", h.Value);
                    if (Status >= 400) Error = (int)res.StatusCode + " " + res.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                NetworkError = true;
                Error = e is HttpRequestException ? e.Message : e.GetType().Name + ": " + e.Message;
                Data = new byte[0];
                Headers = new Dictionary<string, string>();
            }
        }
    }

    public class WWW : CustomYieldInstruction, IDisposable
    {
        readonly WebTransfer _transfer;
        Texture2D _texture;
        AssetBundle _bundle;
        readonly string _cacheKey;

        public WWW(string url) : this(url, "GET", null, null) { }
        public WWW(string url, WWWForm form) : this(url, "POST", form.data, form.headers) { }
        public WWW(string url, byte[] postData) : this(url, "POST", postData, null) { }
        public WWW(string url, byte[] postData, Dictionary<string, string> headers) : this(url, postData == null ? "GET" : "POST", postData, headers) { }

        WWW(string url, string method, byte[] body, Dictionary<string, string> headers, string cacheKey = null)
        {
            this.url = url;
            _cacheKey = cacheKey;
            _transfer = new WebTransfer(url, method, body, headers);
        }

        /// <summary>
        /// Always downloads again, and the key only goes into Caching once assetBundle is read
        /// without error, whereas Unity serves a cached version from disk.
        /// </summary>
        public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url, "GET", null, null, url + "#" + version); }
        /// <summary>
        /// The crc is ignored, whereas Unity rejects a bundle whose checksum differs.
        /// </summary>
        public static WWW LoadFromCacheOrDownload(string url, int version, uint crc) { return LoadFromCacheOrDownload(url, version); }

        public string url { get; private set; }
        public bool isDone { get { return _transfer.Done; } }
        /// <summary>
        /// Jumps from 0 to 1 on completion, whereas Unity reports the fraction received in between.
        /// </summary>
        public float progress { get { return isDone ? 1f : 0f; } }
        public float uploadProgress { get { return isDone ? 1f : 0f; } }
        public int bytesDownloaded { get { return isDone ? bytes.Length : 0; } }
        public override bool keepWaiting { get { return !isDone; } }

        void Wait()
        {
            if (!_transfer.Done) _transfer.Task.Wait();
        }

        public string error
        {
            get
            {
                if (!isDone) return null;
                return _transfer.Error;
            }
        }

        public byte[] bytes
        {
            get
            {
                // Blocks until the transfer ends, whereas Unity's WWW returns an empty array for a
                // remote download that is still in progress.
                Wait();
                return _transfer.Data ?? new byte[0];
            }
        }

        public string text { get { return isDone ? Encoding.UTF8.GetString(bytes) : ""; } }

        public Dictionary<string, string> responseHeaders
        {
            get { return isDone ? _transfer.Headers : new Dictionary<string, string>(); }
        }

        public Texture2D texture
        {
            get
            {
                if (_texture == null)
                {
                    _texture = new Texture2D(2, 2);
                    _texture.LoadImage(bytes);
                }
                return _texture;
            }
        }

        /// <summary>
        /// Returns the same readable, cached texture, whereas Unity gives a separate non-readable
        /// one.
        /// </summary>
        public Texture2D textureNonReadable { get { return texture; } }

        /// <summary>
        /// Ignores the downloaded bytes and returns an empty clip, whereas Unity decodes the audio.
        /// </summary>
        public AudioClip GetAudioClip() { return new AudioClip(); }

        public AssetBundle assetBundle
        {
            get
            {
                if (_bundle == null && isDone && error == null)
                {
                    _bundle = new AssetBundle(bytes) { name = url };
                    if (_cacheKey != null) Caching.Add(_cacheKey);
                }
                return _bundle;
            }
        }

        public void LoadImageIntoTexture(Texture2D tex) { tex.LoadImage(bytes); }

        /// <summary>
        /// Does nothing and the transfer keeps running, whereas Unity aborts and frees the request.
        /// </summary>
        public void Dispose() { }

        public static string EscapeURL(string s) { return EscapeURL(s, Encoding.UTF8); }
        public static string EscapeURL(string s, Encoding e) { return s == null ? null : HttpUtility.UrlEncode(s, e); }
        public static string UnEscapeURL(string s) { return UnEscapeURL(s, Encoding.UTF8); }
        public static string UnEscapeURL(string s, Encoding e) { return s == null ? null : HttpUtility.UrlDecode(s, e); }
    }

    public class WWWForm
    {
        readonly List<(string name, byte[] data, string fileName, string mime)> _fields = new List<(string, byte[], string, string)>();
        readonly string _boundary = "----unitystub" + Guid.NewGuid().ToString("N");
        bool _multipart;

        public void AddField(string fieldName, string value) { AddField(fieldName, value, Encoding.UTF8); }
        public void AddField(string fieldName, string value, Encoding e) { _fields.Add((fieldName, e.GetBytes(value ?? ""), null, null)); }
        public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }

        public void AddBinaryData(string fieldName, byte[] contents) { AddBinaryData(fieldName, contents, null, null); }
        public void AddBinaryData(string fieldName, byte[] contents, string fileName) { AddBinaryData(fieldName, contents, fileName, null); }

        public void AddBinaryData(string fieldName, byte[] contents, string fileName, string mimeType)
        {
            _multipart = true;
            _fields.Add((fieldName, contents ?? new byte[0], fileName ?? fieldName + ".dat", mimeType ?? "application/octet-stream"));
        }

        public Dictionary<string, string> headers
        {
            get
            {
                return new Dictionary<string, string>
                {
                    { "Content-Type", _multipart ? "multipart/form-data; boundary=\"" + _boundary + "\"" : "application/x-www-form-urlencoded" }
                };
            }
        }

        public byte[] data
        {
            get
            {
                var ms = new MemoryStream();
                if (!_multipart)
                {
                    var sb = new StringBuilder();
                    foreach (var f in _fields)
                    {
                        if (sb.Length > 0) sb.Append('&');
                        sb.Append(HttpUtility.UrlEncode(f.name)).Append('=').Append(HttpUtility.UrlEncode(f.data));
                    }
                    return Encoding.UTF8.GetBytes(sb.ToString());
                }
                foreach (var f in _fields)
                {
                    string head = "--" + _boundary + "\r\nContent-Disposition: form-data; name=\"" + f.name + "\"";
                    if (f.fileName != null) head += "; filename=\"" + f.fileName + "\"\r\nContent-Type: " + f.mime;
                    else head += "\r\nContent-Type: text/plain; charset=\"utf-8\"";
                    byte[] hb = Encoding.UTF8.GetBytes(head + "\r\n\r\n");
                    ms.Write(hb, 0, hb.Length);
                    ms.Write(f.data, 0, f.data.Length);
                    ms.Write(new byte[] { 13, 10 }, 0, 2);
                }
                byte[] end = Encoding.UTF8.GetBytes("--" + _boundary + "--\r\n");
                ms.Write(end, 0, end.Length);
                return ms.ToArray();
            }
        }
    }

    // An asset bundle is kept as its downloaded bytes; assets loaded from it are blank placeholders.
    public class AssetBundle : Object
    {
        static readonly List<AssetBundle> s_loaded = new List<AssetBundle>();

        public AssetBundle(byte[] data)
        {
            bytes = data;
            s_loaded.Add(this);
        }

        public byte[] bytes { get; private set; }
        /// <summary>
        /// Always true here, whereas Unity reports true only for a bundle built from scenes.
        /// </summary>
        public bool isStreamedSceneAssetBundle { get { return true; } }

        /// <summary>
        /// The flag is ignored and no loaded assets are destroyed, unlike Unity when it is true.
        /// </summary>
        public void Unload(bool unloadAllLoadedObjects)
        {
            s_loaded.Remove(this);
            _destroyed = true;
        }
    }

    // The bundle cache: remembers which url and version were downloaded in this process.
    public static class Caching
    {
        static readonly HashSet<string> s_cached = new HashSet<string>();

        public static bool ready { get { return true; } }
        public static long maximumAvailableDiskSpace { get; set; } = long.MaxValue;
        /// <summary>
        /// Always 0 and nothing is written to disk, whereas Unity reports the cache's disk use.
        /// </summary>
        public static long spaceOccupied { get { return 0; } }
        public static bool compressionEnabled { get; set; } = true;

        internal static void Add(string key) { s_cached.Add(key); }

        public static bool IsVersionCached(string url, int version) { return s_cached.Contains(url + "#" + version); }

        public static bool ClearCache()
        {
            s_cached.Clear();
            return true;
        }

        public static bool CleanCache() { return ClearCache(); }
    }
}
