// Stand-in for UnityEngine's WWW and WWWForm (HttpClient GETs to hosts mapped on this machine).
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    /// <summary>
    /// The request runs on a background task. Only hosts named in the setting GAME_WWW_HOSTS
    /// ("name=host:port;...") are reached, at that address over http with the original Host header
    /// (redirects are not followed); any other host fails at once, as if offline.
    /// </summary>
    public class WWW : CustomYieldInstruction, IDisposable
    {
        private static readonly HttpClient s_Client = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false, UseProxy = false }) { Timeout = TimeSpan.FromSeconds(30) };
        private static int s_Pending;

        private volatile bool m_IsDone;
        private string m_Error;
        private byte[] m_Bytes = new byte[0];

        /// <summary>Requests still running, for a host or test that waits for the network.</summary>
        public static int pendingCount => Volatile.Read(ref s_Pending);

        /// <summary>The engine waits each frame for running requests (answered on this machine), up to 5 s.</summary>
        internal static void Settle()
        {
            for (int i = 0; i < 5000 && pendingCount > 0; i++) Thread.Sleep(1);
        }

        public WWW(string url)
        {
            this.url = url;
            Uri uri;
            if (!Uri.TryCreate(url, UriKind.Absolute, out uri)) Finish(null, "Malformed URL");
            else if (MapHost(uri) == null) Finish(null, "Cannot resolve destination host");
            else
            {
                Interlocked.Increment(ref s_Pending);
                Task.Run(() => Send(uri));
            }
        }

        public string url { get; private set; }
        public bool isDone => m_IsDone;
        /// <summary>Null on success; "404 Not Found" and the like for an HTTP error status.</summary>
        public string error => m_IsDone ? m_Error : null;
        public byte[] bytes => m_Bytes;
        public string text => Encoding.UTF8.GetString(m_Bytes);

        /// <summary>A new texture decoded from the body (a blank 2x2 one if it is no image).</summary>
        public Texture2D texture
        {
            get
            {
                Texture2D tex = new Texture2D(2, 2);
                tex.LoadImage(m_Bytes);
                return tex;
            }
        }

        public override bool keepWaiting => !m_IsDone;

        public void Dispose() { }

        private void Finish(byte[] body, string error)
        {
            m_Bytes = body ?? new byte[0];
            m_Error = error;
            m_IsDone = true;
        }

        /// <summary>The mapped "host:port" for an http(s) URI, or null.</summary>
        private static string MapHost(Uri uri)
        {
            if (uri.Scheme != Uri.UriSchemeHttp && uri.Scheme != Uri.UriSchemeHttps) return null;
            string map = Environment.GetEnvironmentVariable("GAME_WWW_HOSTS") ?? string.Empty;
            foreach (string pair in map.Split(';', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries))
            {
                int eq = pair.IndexOf('=');
                if (eq > 0 && string.Equals(pair.Substring(0, eq).Trim(), uri.Host, StringComparison.OrdinalIgnoreCase))
                    return pair.Substring(eq + 1).Trim();
            }
            return null;
        }

        private async Task Send(Uri uri)
        {
            try
            {
                HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Get, "http://" + MapHost(uri) + uri.PathAndQuery);
                request.Headers.Host = uri.Authority;
                using (HttpResponseMessage response = await s_Client.SendAsync(request))
                {
                    int code = (int)response.StatusCode;
                    byte[] body = await response.Content.ReadAsByteArrayAsync();
                    Finish(body, code >= 400 ? code + " " + response.ReasonPhrase : null);
                }
            }
            catch (TaskCanceledException) { Finish(null, "Request timeout"); }
            catch (Exception) { Finish(null, "Cannot connect to destination host"); }
            finally { Interlocked.Decrement(ref s_Pending); }
        }
    }

    /// <summary>Keeps its fields and its file; FB.API reads them (the game posts a form only there).</summary>
    public class WWWForm
    {
        internal readonly Dictionary<string, string> fields = new Dictionary<string, string>();
        internal byte[] file;

        public void AddField(string fieldName, string value) { fields[fieldName] = value ?? string.Empty; }

        public void AddBinaryData(string fieldName, byte[] contents, string fileName = null, string mimeType = null) { file = contents; }
    }
}
