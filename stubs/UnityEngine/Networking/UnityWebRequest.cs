// Stand-in for Unity's UnityEngine.Networking.UnityWebRequest: real HTTP through HttpClient on a
// background task; file:// URLs and plain paths are read from disk at once. The setting
// UNITY_HOST_MAP ("api.example.com=127.0.0.1:5005,...") sends a named host to an address on this
// machine over plain http, keeping the original Host header. Any other host off this machine, and
// every HTTP request while Application.internetReachability is NotReachable, fails as a network
// error (no internet here).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    /// <summary>
    /// SendWebRequest reads the body at once from a cached copy or a file URL; otherwise it counts
    /// the request in s_fetching and runs Fetch on the thread pool. Fetch sends a mapped host to
    /// its local address through the one shared HttpClient, keeping the requested Host header. It
    /// stores the body, headers and status code, and also writes a good body to m_cacheFile when
    /// that is set. Every failure goes through Fail, which marks a network error. isDone follows
    /// the operation that the send returns.
    /// </summary>
    public class UnityWebRequest
    {
        static readonly HttpClient s_client = new HttpClient(new HttpClientHandler { UseProxy = false }) { Timeout = Timeout.InfiniteTimeSpan };

        readonly byte[] m_body;
        readonly string m_contentType;
        readonly Dictionary<string, string> m_requestHeaders = new Dictionary<string, string>();
        Dictionary<string, string> m_responseHeaders;
        UnityWebRequestAsyncOperation m_operation;

        /// <summary>The HTTP requests sent and not yet answered (the host gives them real time).</summary>
        internal static int s_fetching;

        /// <summary>Where a bundle fetched by hash is kept; a copy already there is read instead.</summary>
        internal string m_cacheFile;

        internal UnityWebRequest(string a_url, string a_method, byte[] a_body, string a_contentType, DownloadHandler a_downloadHandler)
        {
            url = a_url;
            method = a_method;
            m_body = a_body;
            m_contentType = a_contentType;
            downloadHandler = a_downloadHandler;
        }

        public const string kHttpVerbDELETE = "DELETE";

        public string url { get; private set; }

        public string method { get; set; }

        public DownloadHandler downloadHandler { get; private set; }

        /// <summary>Seconds; 0 waits for ever.</summary>
        public int timeout { get; set; }

        public long responseCode { get; private set; }

        public string error { get; private set; }

        public bool isNetworkError { get; private set; }

        public bool isHttpError
        {
            get { return responseCode >= 400; }
        }

        public bool isDone
        {
            get { return m_operation != null && m_operation.isDone; }
        }

        /// <summary>The body arrives all at once: 0 until done, then 1.</summary>
        public float downloadProgress
        {
            get { return isDone ? 1f : 0f; }
        }

        public static UnityWebRequest Get(string uri)
        {
            return new UnityWebRequest(uri, "GET", null, null, new DownloadHandler());
        }

        public static UnityWebRequest Put(string uri, string bodyData)
        {
            return new UnityWebRequest(uri, "PUT", Encoding.UTF8.GetBytes(bodyData), "application/octet-stream", new DownloadHandler());
        }

        /// <summary>The string is URL-encoded and sent as a form body.</summary>
        public static UnityWebRequest Post(string uri, string postData)
        {
            return new UnityWebRequest(uri, "POST", Encoding.UTF8.GetBytes(WWW.EscapeURL(postData)), "application/x-www-form-urlencoded", new DownloadHandler());
        }

        public void SetRequestHeader(string name, string value)
        {
            m_requestHeaders[name] = value;
        }

        /// <summary>Null until a response has come.</summary>
        public Dictionary<string, string> GetResponseHeaders()
        {
            return m_responseHeaders;
        }

        public UnityWebRequestAsyncOperation Send()
        {
            return SendWebRequest();
        }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            Uri temp_uri;
            Task temp_task = Task.CompletedTask;
            if (m_cacheFile != null && File.Exists(m_cacheFile)) ReadFile(m_cacheFile);
            else if (Uri.TryCreate(url, UriKind.Absolute, out temp_uri) && temp_uri.IsFile) ReadFile(temp_uri.LocalPath);
            else
            {
                // The count goes up before the task starts and comes down in a continuation that
                // runs however Fetch ends, so the host sees the request as pending until Fetch is
                // over.
                Interlocked.Increment(ref s_fetching);
                temp_task = Task.Run(() => Fetch()).ContinueWith(t => Interlocked.Decrement(ref s_fetching));
            }
            m_operation = new UnityWebRequestAsyncOperation(temp_task);
            return m_operation;
        }

        void ReadFile(string a_path)
        {
            try
            {
                downloadHandler.m_data = File.ReadAllBytes(a_path);
                responseCode = 200;
            }
            catch (Exception)
            {
                Fail("Cannot connect to destination host");
            }
        }

        async Task Fetch()
        {
            try
            {
                var temp_uri = new Uri(url);
                var temp_builder = new UriBuilder(temp_uri);
                var temp_mapped = MappedAddress(temp_uri.Host);
                if (temp_mapped != null)
                {
                    var temp_target = new Uri("http://" + temp_mapped);
                    temp_builder.Scheme = "http";
                    temp_builder.Host = temp_target.Host;
                    temp_builder.Port = temp_target.Port;
                }
                if (!temp_builder.Uri.IsLoopback || Application.internetReachability == NetworkReachability.NotReachable)
                {
                    Fail("Cannot resolve destination host");
                    return;
                }
                using (var temp_request = new HttpRequestMessage(new HttpMethod(method), temp_builder.Uri))
                using (var temp_cancel = timeout > 0 ? new CancellationTokenSource(TimeSpan.FromSeconds(timeout)) : new CancellationTokenSource())
                {
                    temp_request.Headers.Host = temp_uri.Authority;
                    if (m_body != null)
                    {
                        temp_request.Content = new ByteArrayContent(m_body);
                        temp_request.Content.Headers.ContentType = MediaTypeHeaderValue.Parse(m_contentType);
                    }
                    foreach (var temp_header in m_requestHeaders)
                    {
                        // A header that request headers refuse, such as Content-Type, is put on
                        // the body instead and replaces any value set there before; with no body
                        // it is dropped.
                        if (temp_request.Headers.TryAddWithoutValidation(temp_header.Key, temp_header.Value) || temp_request.Content == null) continue;
                        temp_request.Content.Headers.Remove(temp_header.Key);
                        temp_request.Content.Headers.TryAddWithoutValidation(temp_header.Key, temp_header.Value);
                    }
                    using (var temp_response = await s_client.SendAsync(temp_request, temp_cancel.Token))
                    {
                        downloadHandler.m_data = await temp_response.Content.ReadAsByteArrayAsync();
                        m_responseHeaders = temp_response.Headers.Concat(temp_response.Content.Headers).ToDictionary(h => h.Key, h => string.Join(", ", h.Value));
                        responseCode = (long)temp_response.StatusCode;
                        if (responseCode >= 400) error = "HTTP/1.1 " + responseCode + " " + temp_response.ReasonPhrase;
                        else if (m_cacheFile != null)
                        {
                            Directory.CreateDirectory(Path.GetDirectoryName(m_cacheFile));
                            File.WriteAllBytes(m_cacheFile, downloadHandler.m_data);
                        }
                    }
                }
            }
            catch (OperationCanceledException)
            {
                Fail("Request timeout");
            }
            catch (HttpRequestException)
            {
                Fail("Cannot connect to destination host");
            }
            catch (Exception e)
            {
                Fail(e.Message);
            }
        }

        void Fail(string a_error)
        {
            isNetworkError = true;
            error = a_error;
        }

        /// <summary>The "host:port" UNITY_HOST_MAP gives a host name, or null.</summary>
        static string MappedAddress(string a_host)
        {
            foreach (var temp_entry in (Environment.GetEnvironmentVariable("UNITY_HOST_MAP") ?? "").Split(','))
            {
                var temp_parts = temp_entry.Split('=');
                if (temp_parts.Length == 2 && string.Equals(temp_parts[0].Trim(), a_host, StringComparison.OrdinalIgnoreCase)) return temp_parts[1].Trim();
            }
            return null;
        }
    }
}
