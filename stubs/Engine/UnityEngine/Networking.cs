// Stand-in for UnityEngine.Networking and WWW: real HTTP requests, after the setting UNITY_URL_MAP has mapped the
// code's addresses onto this machine ("https://gameapi.example/=http://127.0.0.1:5080/;..."). No request leaves it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    /// <summary>One HTTP exchange, run off the main thread; the game reads it once isDone is set.</summary>
    internal sealed class Exchange
    {
        static HttpClient client = new HttpClient();

        public volatile bool done;
        public long received;
        public long length = -1;
        public byte[] body = new byte[0];
        public string error;
        public Dictionary<string, string> headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public static string Map(string url)
        {
            foreach (string pair in (Environment.GetEnvironmentVariable("UNITY_URL_MAP") ?? "").Split(';', StringSplitOptions.RemoveEmptyEntries))
            {
                string[] parts = pair.Split('=', 2);
                if (url.StartsWith(parts[0])) return parts[1] + url.Substring(parts[0].Length);
            }
            return url;
        }

        /// <summary>The address is mapped when the game sends the request, not when the request leaves.</summary>
        public Exchange(string url, string method, byte[] upload, Dictionary<string, string> requestHeaders)
        {
            string target = Map(url);
            Task.Run(async () =>
            {
                try
                {
                    Uri uri = new Uri(target);
                    // Only a loopback address is sent; any other ends in this error, where Unity
                    // would contact the host.
                    if (!uri.IsLoopback) throw new HttpRequestException("Cannot resolve destination host");
                    HttpRequestMessage request = new HttpRequestMessage(new HttpMethod(method), uri);
                    if (upload != null) request.Content = new ByteArrayContent(upload);
                    foreach (KeyValuePair<string, string> h in requestHeaders)
                        if (!request.Headers.TryAddWithoutValidation(h.Key, h.Value)) request.Content?.Headers.TryAddWithoutValidation(h.Key, h.Value);
                    using HttpResponseMessage response = await client.SendAsync(request, HttpCompletionOption.ResponseHeadersRead);
                    foreach (var h in response.Headers.Concat(response.Content.Headers)) headers[h.Key] = string.Join(",", h.Value);
                    length = response.Content.Headers.ContentLength ?? -1;
                    MemoryStream buffer = new MemoryStream();
                    using Stream stream = await response.Content.ReadAsStreamAsync();
                    byte[] chunk = new byte[16384];
                    for (int n; (n = await stream.ReadAsync(chunk, 0, chunk.Length)) > 0; received += n) buffer.Write(chunk, 0, n);
                    body = buffer.ToArray();
                    if (!response.IsSuccessStatusCode) error = $"HTTP/1.1 {(int)response.StatusCode} {response.ReasonPhrase}";
                }
                catch (Exception e)
                {
                    error = e.Message;
                }
                done = true;
            });
        }
    }

    public class UnityWebRequest : IDisposable
    {
        private readonly Dictionary<string, string> requestHeaders = new Dictionary<string, string>();
        private Exchange exchange;

        public string url;
        public string method;
        public UploadHandler uploadHandler;
        public DownloadHandler downloadHandler;

        public UnityWebRequest(string url) : this(url, "GET") { }

        public UnityWebRequest(string url, string method)
        {
            this.url = url;
            this.method = method;
        }

        public void SetRequestHeader(string name, string value) => requestHeaders[name] = value;

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            // Each call starts a new exchange; Unity throws when a request that was already sent
            // is sent again.
            exchange = new Exchange(url, method, uploadHandler?.data, requestHeaders);
            return new UnityWebRequestAsyncOperation(this);
        }

        public bool isDone
        {
            get
            {
                if (exchange == null || !exchange.done) return false;
                // The download handler gets its bytes only when isDone is read after the exchange
                // ends, and all at once; Unity fills it as data arrives.
                if (downloadHandler != null && downloadHandler.data == null) downloadHandler.data = exchange.body;
                return true;
            }
        }

        public string error => isDone ? exchange.error : null;

        public string GetResponseHeader(string name) => isDone && exchange.headers.TryGetValue(name, out string v) ? v : null;

        /// <summary>Nothing native to release here.</summary>
        public void Dispose() { }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        public UnityWebRequest webRequest { get; }

        internal UnityWebRequestAsyncOperation(UnityWebRequest request) { webRequest = request; }

        public override bool isDone => webRequest.isDone;
    }

    public abstract class UploadHandler
    {
        internal byte[] data;
    }

    public sealed class UploadHandlerRaw : UploadHandler
    {
        public UploadHandlerRaw(byte[] data) { this.data = data; }
    }

    public class DownloadHandler
    {
        internal byte[] data;

        public string text => data == null ? null : System.Text.Encoding.UTF8.GetString(data);
    }

    public sealed class DownloadHandlerBuffer : DownloadHandler { }

    /// <summary>Nothing is drawn: a downloaded image becomes a blank texture.</summary>
    public sealed class DownloadHandlerTexture : DownloadHandler
    {
        public Texture2D texture => data == null ? null : new Texture2D();
    }

    public abstract class CertificateHandler
    {
        /// <summary>
        /// The base accepts every certificate here, and no request in this stub asks it; Unity's
        /// base returns false, which rejects the certificate.
        /// </summary>
        protected virtual bool ValidateCertificate(byte[] certificateData) => true;
    }
}

namespace UnityEngine
{
    using UnityEngine.Networking;

    /// <summary>A GET download whose progress can be read while it runs.</summary>
    public class WWW : CustomYieldInstruction, IDisposable
    {
        private readonly Exchange exchange;

        public WWW(string url) { exchange = new Exchange(url, "GET", null, new Dictionary<string, string>()); }

        public bool isDone => exchange.done;

        public override bool keepWaiting => !isDone;

        public float progress => isDone ? 1 : exchange.length > 0 ? (float)exchange.received / exchange.length : 0;

        public byte[] bytes => isDone ? exchange.body : new byte[0];

        public string error => isDone ? exchange.error : null;

        /// <summary>Nothing native to release here.</summary>
        public void Dispose() { }
    }
}
