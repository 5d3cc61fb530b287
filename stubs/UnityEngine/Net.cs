// Stand-in for Unity's WWW, WWWForm, AssetBundle, Caching and TouchScreenKeyboard. WWW makes real HTTP requests in the background; the
// game's fixed server address is sent instead to the host:port of the GAME_SERVER setting, and without that setting
// a request fails as an unreachable server does.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public void AddField(string name, string value) { fields.Add(new KeyValuePair<string, string>(name, value ?? "")); }
        public void AddField(string name, int value) { AddField(name, value.ToString()); }
        public Dictionary<string, string> headers { get { return new Dictionary<string, string> { { "Content-Type", "application/x-www-form-urlencoded" } }; } }
        public byte[] data { get { return Encoding.UTF8.GetBytes(string.Join("&", fields.Select(f => Uri.EscapeDataString(f.Key) + "=" + Uri.EscapeDataString(f.Value)))); } }
    }

    public class WWW : IDisposable
    {
        public const string FixedServer = "203.0.113.10";
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        internal static int pending;
        byte[] body = new byte[0];
        long received, length = -1;
        public string url { get; private set; }
        public bool isDone { get; private set; }
        public float progress { get { return isDone ? 1f : length > 0 ? (float)received / length : 0f; } }
        public string error { get; private set; }
        public string text { get { return Encoding.UTF8.GetString(body); } }
        public byte[] bytes { get { return body; } }
        public Dictionary<string, string> responseHeaders { get; private set; } = new Dictionary<string, string>();
        public AssetBundle assetBundle { get; private set; }
        public Texture2D texture { get { Texture2D t = new Texture2D(4, 4); t.LoadImage(body); return t; } }

        public WWW(string url) : this(url, (byte[])null) { }
        public WWW(string url, WWWForm form) : this(url, form.data) { }
        /// <summary>
        /// The headers argument is dropped and only the body is sent, unlike Unity, which adds
        /// these headers to the request.
        /// </summary>
        public WWW(string url, byte[] postData, Dictionary<string, string> headers) : this(url, postData) { }
        /// <summary>The request runs in the background while frames go on; isDone when it has finished.</summary>
        public WWW(string url, byte[] postData) : this(url, postData, false) { }
        WWW(string url, byte[] postData, bool assetBundleWanted)
        {
            this.url = url;
            Uri target = Target(url);
            if (target == null) { error = "Could not resolve host: " + new Uri(url).Host; isDone = true; return; }
            Interlocked.Increment(ref pending);
            Task.Run(async () =>
            {
                try
                {
                    HttpRequestMessage req = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, target);
                    if (postData != null) req.Content = new ByteArrayContent(postData) { Headers = { { "Content-Type", "application/x-www-form-urlencoded" } } };
                    HttpResponseMessage res = await client.SendAsync(req, HttpCompletionOption.ResponseHeadersRead);
                    foreach (var h in res.Headers) responseHeaders[h.Key.ToUpperInvariant()] = string.Join(",", h.Value);
                    length = res.Content.Headers.ContentLength ?? -1;
                    MemoryStream all = new MemoryStream();
                    using (Stream s = await res.Content.ReadAsStreamAsync())
                    {
                        byte[] chunk = new byte[8192];
                        int n;
                        while ((n = await s.ReadAsync(chunk, 0, chunk.Length)) > 0) { all.Write(chunk, 0, n); received += n; }
                    }
                    body = all.ToArray();
                    if (!res.IsSuccessStatusCode) error = (int)res.StatusCode + " " + res.ReasonPhrase;
                }
                catch (Exception e) { error = "Failed to connect: " + (e.InnerException ?? e).Message; }
                if (error == null && assetBundleWanted) assetBundle = new AssetBundle { name = url.Substring(url.LastIndexOf('/') + 1) };
                isDone = true;
                Interlocked.Decrement(ref pending);
            });
        }
        /// <summary>The GAME_SERVER setting (host:port), or null.</summary>
        public static string ServerSetting() { string s = Environment.GetEnvironmentVariable("GAME_SERVER"); return string.IsNullOrWhiteSpace(s) ? null : s.Trim(); }
        static Uri Target(string url)
        {
            UriBuilder b = new UriBuilder(url);
            if (b.Host != FixedServer) return null;
            string s = ServerSetting();
            if (s == null) return null;
            string[] hp = s.Split(':');
            b.Host = hp[0];
            b.Port = hp.Length > 1 ? int.Parse(hp[1]) : 80;
            return b.Uri;
        }
        /// <summary>
        /// The version is ignored and nothing is cached, so every call downloads again, unlike
        /// Unity, which serves a cached bundle of the same version.
        /// </summary>
        public static WWW LoadFromCacheOrDownload(string url, int version)
        {
            return new WWW(url, null, true);
        }
        public void Dispose() { }
    }

    public class AssetBundle : Object
    {
        /// <summary>
        /// Looks the name up through Resources.Load rather than in the bundle's own contents, as
        /// Unity does.
        /// </summary>
        public Object Load(string name) { return Resources.Load(name); }
        public void Unload(bool all) { }
    }
    public static class Caching
    {
        public static bool CleanCache() { return true; }
        public static bool ready { get { return true; } }
    }

    public enum TouchScreenKeyboardType { Default, ASCIICapable, NumbersAndPunctuation, URL, NumberPad, PhonePad, NamePhonePad, EmailAddress }
    public class TouchScreenKeyboard
    {
        static TouchScreenKeyboard open;
        public string text { get; set; }
        public bool active { get; set; }
        public bool done { get; private set; }
        /// <summary>
        /// Always false in this stub, unlike Unity, which reports a cancelled keyboard.
        /// </summary>
        public bool wasCanceled { get { return false; } }
        public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType type = TouchScreenKeyboardType.Default, bool autocorrection = true, bool multiline = false, bool secure = false, bool alert = false, string placeholder = "")
        {
            open = new TouchScreenKeyboard { text = text ?? "", active = true };
            return open;
        }
        /// <summary>The host's typed text becomes the open keyboard's text, which then closes as done.</summary>
        internal static bool Type(string t)
        {
            if (open == null || !open.active) return false;
            open.text = t; open.done = true; open.active = false;
            return true;
        }
    }
}
