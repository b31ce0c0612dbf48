// Stand-in for the Unity engine: WWW / WWWForm (real requests in the background: file:// reads the
// file, http(s):// only to this machine after Engine.MapUrl; one still on its way fails when the
// device loses its network), AssetBundle and Caching.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using HttpVerb = System.Net.Http.HttpMethod;

namespace UnityEngine
{
    public sealed class WWW : IDisposable
    {
        static HttpClient s_Http;
        static readonly List<WWW> s_Live = new List<WWW>();

        readonly string m_Url;
        readonly object m_Lock = new object();
        readonly CancellationTokenSource m_Cancel = new CancellationTokenSource();
        // Written by the background request.
        bool m_LiveDone;
        float m_LiveProgress;
        string m_LiveError;
        byte[] m_LiveBytes;
        bool m_OverNetwork;
        // What scripts see: taken once at the start of each frame.
        bool m_Done;
        float m_Progress;
        string m_Error;
        byte[] m_Bytes = new byte[0];
        string m_Text;
        AssetBundle m_Bundle;

        public WWW(string url) : this(url, null)
        {
        }

        public WWW(string url, WWWForm form)
        {
            m_Url = url;
            s_Live.Add(this);
            Begin(form?.data);
        }

        public string url => m_Url;
        public bool isDone => m_Done;
        public float progress => m_Progress;
        public string error => m_Error;
        public byte[] bytes => m_Bytes;
        public string data => text;

        public string text
        {
            get
            {
                if (m_Text == null && m_Done)
                {
                    m_Text = new UTF8Encoding(false).GetString(m_Bytes).TrimStart('\uFEFF');
                }
                return m_Text ?? "";
            }
        }

        // The bundle the host registered for this URL's file name.
        public AssetBundle assetBundle
        {
            get
            {
                if (m_Bundle == null && m_Done && m_Error == null
                    && Uri.TryCreate(m_Url, UriKind.Absolute, out Uri uri)
                    && Engine.Bundles.TryGetValue(Path.GetFileName(uri.LocalPath), out Func<string, Object> load))
                {
                    m_Bundle = new AssetBundle(load);
                }
                return m_Bundle;
            }
        }

        public void Dispose()
        {
            m_Cancel.Cancel();
            s_Live.Remove(this);
        }

        void Begin(byte[] post)
        {
            string mapped = Engine.MapUrl != null ? Engine.MapUrl(m_Url) : m_Url;
            if (!Uri.TryCreate(mapped, UriKind.Absolute, out Uri uri))
            {
                Finish(null, "Malformed URL: " + mapped);
                return;
            }
            if (uri.IsFile)
            {
                Task.Run(() => ReadFile(uri.LocalPath));
            }
            else if (uri.Scheme != "http" && uri.Scheme != "https")
            {
                Finish(null, "Unsupported protocol: " + uri.Scheme);
            }
            else if (Engine.Reachability == NetworkReachability.NotReachable)
            {
                Finish(null, "Could not resolve host: " + uri.Host + " (no network)");
            }
            else if (uri.Host != "127.0.0.1" && uri.Host != "localhost")
            {
                Finish(null, "Cannot connect to destination host " + uri.Host);
            }
            else
            {
                m_OverNetwork = true;
                Task.Run(() => Request(uri, post));
            }
        }

        void ReadFile(string path)
        {
            try
            {
                using (FileStream stream = File.OpenRead(path))
                {
                    Finish(ReadAll(stream, stream.Length), null);
                }
            }
            catch (Exception e)
            {
                Finish(null, "Couldn't open file " + path + ": " + e.Message);
            }
        }

        async Task Request(Uri uri, byte[] post)
        {
            try
            {
                if (s_Http == null)
                {
                    Interlocked.CompareExchange(ref s_Http, new HttpClient(new SocketsHttpHandler { UseProxy = false }), null);
                }
                HttpVerb method = post != null ? HttpVerb.Post : HttpVerb.Get;
                using (HttpRequestMessage req = new HttpRequestMessage(method, uri))
                {
                    if (post != null)
                    {
                        req.Content = new ByteArrayContent(post);
                        req.Content.Headers.ContentType = new MediaTypeHeaderValue("application/x-www-form-urlencoded");
                    }
                    using (HttpResponseMessage resp =
                        await s_Http.SendAsync(req, HttpCompletionOption.ResponseHeadersRead, m_Cancel.Token))
                    using (Stream stream = await resp.Content.ReadAsStreamAsync(m_Cancel.Token))
                    {
                        byte[] body = ReadAll(stream, resp.Content.Headers.ContentLength ?? -1);
                        Finish(body, resp.IsSuccessStatusCode ? null : (int)resp.StatusCode + " " + resp.ReasonPhrase);
                    }
                }
            }
            catch (OperationCanceledException)
            {
                Finish(null, "Request aborted");
            }
            catch (Exception e)
            {
                Finish(null, e.Message);
            }
        }

        // Reads in chunks so that progress rises (stays at 0.5 when the length is unknown).
        byte[] ReadAll(Stream stream, long length)
        {
            MemoryStream all = new MemoryStream();
            byte[] buffer = new byte[16384];
            int n;
            while ((n = stream.Read(buffer, 0, buffer.Length)) > 0)
            {
                m_Cancel.Token.ThrowIfCancellationRequested();
                all.Write(buffer, 0, n);
                lock (m_Lock)
                {
                    m_LiveProgress = length > 0 ? Math.Min(0.99f, (float)all.Length / length) : 0.5f;
                }
            }
            return all.ToArray();
        }

        void Finish(byte[] body, string error)
        {
            lock (m_Lock)
            {
                if (m_LiveDone)
                {
                    return;
                }
                m_LiveBytes = body ?? new byte[0];
                m_LiveError = error;
                m_LiveProgress = 1f;
                m_LiveDone = true;
            }
        }

        internal static bool Pending => s_Live.Count > 0;

        internal static void Snapshot()
        {
            foreach (WWW w in s_Live.ToArray())
            {
                if (w.m_OverNetwork && Engine.Reachability == NetworkReachability.NotReachable)
                {
                    w.Finish(null, "Network connection lost");
                    w.m_Cancel.Cancel();
                }
                lock (w.m_Lock)
                {
                    w.m_Progress = w.m_LiveProgress;
                    w.m_Done = w.m_LiveDone;
                    if (w.m_Done)
                    {
                        w.m_Error = w.m_LiveError;
                        w.m_Bytes = w.m_LiveBytes;
                        s_Live.Remove(w);
                    }
                }
            }
        }
    }

    public sealed class WWWForm
    {
        readonly List<KeyValuePair<string, string>> m_Fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value)
        {
            m_Fields.Add(new KeyValuePair<string, string>(fieldName, value ?? ""));
        }

        public void AddField(string fieldName, int i) => AddField(fieldName, i.ToString());

        // The fields url-encoded, as they are posted.
        public byte[] data
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                foreach (KeyValuePair<string, string> f in m_Fields)
                {
                    if (sb.Length > 0)
                    {
                        sb.Append('&');
                    }
                    sb.Append(WebUtility.UrlEncode(f.Key)).Append('=').Append(WebUtility.UrlEncode(f.Value));
                }
                return Encoding.UTF8.GetBytes(sb.ToString());
            }
        }
    }

    public class AssetBundle : Object
    {
        readonly Func<string, Object> m_Load;
        bool m_Unloaded;

        public AssetBundle()
        {
        }

        internal AssetBundle(Func<string, Object> load) => m_Load = load;

        // The prefab the host registered under that name, or null.
        public Object Load(string name) => m_Unloaded || m_Load == null ? null : m_Load(name);

        public Object Load(string name, Type type)
        {
            Object o = Load(name);
            return o != null && type.IsInstanceOfType(o) ? o : null;
        }

        /// <summary>
        /// The argument is ignored, and the only effect is that later Load calls return null. In
        /// Unity, passing true also destroys the objects already loaded from the bundle.
        /// </summary>
        public void Unload(bool unloadAllLoadedObjects) => m_Unloaded = true;
    }

    public static class Caching
    {
        /// <summary>
        /// This is a fixed value in this stub. Unity reports false until its cache has been set up.
        /// </summary>
        public static bool ready => true;
    }
}
