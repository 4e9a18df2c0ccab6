// Stand-in for UnityEngine.Networking (UnityWebRequest, download handlers): real HTTP through HttpClient and local files, finished on the frame loop.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    // Fetches a URL on a background task and hands the answer to the main thread with EngineLoop.
    internal static class WebLoad
    {
        private static readonly HttpClient s_client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };

        internal sealed class Answer
        {
            internal long status;
            internal byte[] data;
            internal string error;
            internal bool connectionError;
        }

        internal static void Start(string url, string method, byte[] body, Dictionary<string, string> headers, Action<Answer> done)
        {
            int epoch = EngineLoop.epoch;
            Task task = Task.Run(async () =>
            {
                Answer a = new Answer();
                try
                {
                    string file = LocalPath(url);
                    if (file != null)
                    {
                        if (File.Exists(file))
                        {
                            a.data = File.ReadAllBytes(file);
                            a.status = 200;
                        }
                        else
                        {
                            a.connectionError = true;
                            a.error = "Cannot connect to destination host";
                            a.data = new byte[0];
                        }
                    }
                    else
                    {
                        using (var req = new HttpRequestMessage(new HttpMethod(method ?? "GET"), url))
                        {
                            if (body != null)
                            {
                                req.Content = new ByteArrayContent(body);
                            }
                            if (headers != null)
                            {
                                foreach (KeyValuePair<string, string> h in headers)
                                {
                                    if (!req.Headers.TryAddWithoutValidation(h.Key, h.Value) && req.Content != null)
                                    {
                                        req.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
                                    }
                                }
                            }
                            using (HttpResponseMessage resp = await s_client.SendAsync(req).ConfigureAwait(false))
                            {
                                a.status = (long)resp.StatusCode;
                                a.data = await resp.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                                if (a.status >= 400)
                                {
                                    a.error = "HTTP/1.1 " + a.status + " " + resp.ReasonPhrase;
                                }
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    a.connectionError = true;
                    a.error = e is TaskCanceledException ? "Request timeout" : "Cannot connect to destination host";
                    a.data = a.data ?? new byte[0];
                }
                EngineLoop.PostIfEpoch(epoch, () => done(a));
            });
            EngineLoop.TrackBackground(task);
        }

        // "file://" URLs and plain absolute paths are read from disk.
        internal static string LocalPath(string url)
        {
            if (url.StartsWith("file:", StringComparison.OrdinalIgnoreCase))
            {
                string p = Uri.UnescapeDataString(url.Substring(5));
                while (p.StartsWith("//"))
                {
                    p = p.Substring(1);
                }
                return p;
            }
            if (url.StartsWith("/"))
            {
                return url;
            }
            return null;
        }

        internal static string FileName(string url)
        {
            string s = url;
            int q = s.IndexOf('?');
            if (q >= 0)
            {
                s = s.Substring(0, q);
            }
            int slash = s.LastIndexOf('/');
            return slash >= 0 ? s.Substring(slash + 1) : s;
        }

        // The clip's real length for WAV data, one second for anything else.
        internal static AudioClip MakeClip(string url, byte[] data)
        {
            float seconds = 1f;
            if (data != null && data.Length >= 44 && data[0] == 'R' && data[1] == 'I' && data[2] == 'F' && data[3] == 'F')
            {
                int byteRate = BitConverter.ToInt32(data, 28);
                int i = 12;
                while (i + 8 <= data.Length && byteRate > 0)
                {
                    int size = BitConverter.ToInt32(data, i + 4);
                    if (data[i] == 'd' && data[i + 1] == 'a' && data[i + 2] == 't' && data[i + 3] == 'a')
                    {
                        seconds = size / (float)byteRate;
                        break;
                    }
                    i += 8 + size + (size & 1);
                }
            }
            return AudioClip.OfSeconds(Path.GetFileNameWithoutExtension(FileName(url)), seconds);
        }
    }

    public class UnityWebRequest : IDisposable
    {
        public enum Result
        {
            InProgress,
            Success,
            ConnectionError,
            ProtocolError,
            DataProcessingError,
        }

        public const string kHttpVerbGET = "GET";
        public const string kHttpVerbPOST = "POST";

        private readonly Dictionary<string, string> m_headers = new Dictionary<string, string>();
        private UnityWebRequestAsyncOperation m_operation;
        private bool m_aborted;

        public UnityWebRequest()
        {
            method = kHttpVerbGET;
        }

        public UnityWebRequest(string url) : this()
        {
            this.url = url;
        }

        public UnityWebRequest(string url, string method) : this(url)
        {
            this.method = method;
        }

        public static UnityWebRequest Get(string uri)
        {
            return new UnityWebRequest(uri, kHttpVerbGET) { downloadHandler = new DownloadHandlerBuffer() };
        }

        public string url { get; set; }
        public string method { get; set; }
        /// <summary>
        /// timeout is stored but never read. Every request times out after the shared HttpClient's
        /// 30 seconds. In Unity, 0 (the default) means no limit, and a set value aborts the request
        /// after that many seconds.
        /// </summary>
        public int timeout { get; set; }
        public DownloadHandler downloadHandler { get; set; }
        public byte[] uploadData { get; set; }
        public Result result { get; private set; } = Result.InProgress;
        public string error { get; private set; }
        public long responseCode { get; private set; }

        public bool isDone
        {
            get { return result != Result.InProgress; }
        }

        public bool isNetworkError
        {
            get { return result == Result.ConnectionError; }
        }

        public bool isHttpError
        {
            get { return result == Result.ProtocolError; }
        }

        public void SetRequestHeader(string name, string value)
        {
            m_headers[name] = value;
        }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            if (m_operation != null)
            {
                return m_operation;
            }
            m_operation = new UnityWebRequestAsyncOperation(this);
            WebLoad.Start(url, method, uploadData, m_headers, Finish);
            return m_operation;
        }

        private void Finish(WebLoad.Answer a)
        {
            if (m_aborted)
            {
                return;
            }
            responseCode = a.status;
            if (downloadHandler != null)
            {
                downloadHandler.Receive(url, a.data);
            }
            if (a.connectionError)
            {
                result = Result.ConnectionError;
            }
            else if (a.status >= 400)
            {
                result = Result.ProtocolError;
            }
            else
            {
                result = Result.Success;
            }
            error = a.error;
            m_operation.SetDone();
        }

        public void Abort()
        {
            if (isDone)
            {
                return;
            }
            m_aborted = true;
            result = Result.ConnectionError;
            error = "Request aborted";
            m_operation?.SetDone();
        }

        /// <summary>
        /// Dispose does nothing here. In Unity it releases the request's native resources,
        /// including its handlers, and the request must not be used afterwards.
        /// </summary>
        public void Dispose()
        {
        }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        internal UnityWebRequestAsyncOperation(UnityWebRequest request)
        {
            webRequest = request;
        }

        public UnityWebRequest webRequest { get; private set; }
    }

    public static class UnityWebRequestMultimedia
    {
        public static UnityWebRequest GetAudioClip(string uri, AudioType audioType)
        {
            return new UnityWebRequest(uri, UnityWebRequest.kHttpVerbGET) { downloadHandler = new DownloadHandlerAudioClip(uri, audioType) };
        }
    }

    public class DownloadHandler : IDisposable
    {
        private byte[] m_data;

        public byte[] data
        {
            get { return m_data; }
        }

        public string text
        {
            get { return m_data == null ? null : Encoding.UTF8.GetString(m_data); }
        }

        public bool isDone { get; private set; }

        internal virtual void Receive(string url, byte[] bytes)
        {
            m_data = bytes;
            isDone = true;
        }

        public void Dispose()
        {
        }
    }

    public sealed class DownloadHandlerBuffer : DownloadHandler
    {
    }

    public sealed class DownloadHandlerAudioClip : DownloadHandler
    {
        private AudioClip m_clip;

        /// <summary>
        /// audioType is ignored and nothing is decoded. The clip is built only from a name and a
        /// length: the WAV data chunk's size divided by the header's byte rate, or one second for
        /// any other data. Unity decodes the download into sample data of the given type.
        /// </summary>
        public DownloadHandlerAudioClip(string url, AudioType audioType)
        {
        }

        public AudioClip audioClip
        {
            get { return m_clip; }
        }

        internal override void Receive(string url, byte[] bytes)
        {
            base.Receive(url, bytes);
            m_clip = WebLoad.MakeClip(url, bytes);
        }

        public static AudioClip GetContent(UnityWebRequest www)
        {
            DownloadHandlerAudioClip h = www.downloadHandler as DownloadHandlerAudioClip;
            return h == null ? null : h.audioClip;
        }
    }
}
