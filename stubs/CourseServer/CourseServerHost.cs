// Stand-in for the app's backend: an HTTP server on 127.0.0.1 that serves the shipped data files and
// answers the API paths the code calls from what each request carries.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using System.Web;

namespace CourseServer
{
    /// <summary>
    /// GET /a/b.json    → the file a/b.json from the first data folder that has it.
    /// GET|POST /path   → the template api/path.json from a data folder, with each ${name} replaced by the
    ///                    request's query or form value of that name (empty when the request has none);
    ///                    ${host} is this server's own address, as the request named it.
    /// GET|POST /       → the template api/index.json, the same way.
    /// Anything else    → 404.
    /// </summary>
    public class CourseServerHost : IDisposable
    {
        readonly HttpListener listener = new HttpListener();
        readonly string[] dataDirs;

        public int port { get; private set; }

        /// <summary>http://127.0.0.1:port, without a trailing slash</summary>
        public string baseUrl
        {
            get { return "http://127.0.0.1:" + port; }
        }

        CourseServerHost(int port, string[] dataDirs)
        {
            this.port = port;
            this.dataDirs = dataDirs;
        }

        /// <summary>
        /// Starts serving; port 0 takes a free port.
        /// </summary>
        public static CourseServerHost Start(int port, params string[] dataDirs)
        {
            if (port == 0)
            {
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }
            var host = new CourseServerHost(port, dataDirs);
            host.listener.Prefixes.Add(host.baseUrl + "/");
            host.listener.Start();
            Task.Run(host.Loop);
            Console.WriteLine("[CourseServer] " + host.baseUrl + " serving " + string.Join(", ", dataDirs));
            return host;
        }

        async Task Loop()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = await listener.GetContextAsync();
                }
                catch (Exception)
                {
                    return;
                }
                _ = Task.Run(() => Answer(context));
            }
        }

        void Answer(HttpListenerContext context)
        {
            var response = context.Response;
            try
            {
                var path = Uri.UnescapeDataString(context.Request.Url.AbsolutePath).TrimStart('/');
                var file = FindFile(path);
                if (file != null)
                {
                    Write(response, 200, ContentType(file), File.ReadAllBytes(file));
                    return;
                }
                // the base address itself is the API path "index"
                var api = path.TrimEnd('/');
                var template = FindFile("api/" + (api.Length == 0 ? "index" : api) + ".json");
                if (template != null)
                {
                    var values = ReadParameters(context.Request);
                    values["host"] = "http://" + context.Request.UserHostName;
                    var text = FillTemplate(File.ReadAllText(template), values);
                    Write(response, 200, "application/json; charset=utf-8", Encoding.UTF8.GetBytes(text));
                    return;
                }
                Write(response, 404, "text/plain", Encoding.UTF8.GetBytes("not found: " + path));
            }
            catch (Exception ex)
            {
                Write(response, 500, "text/plain", Encoding.UTF8.GetBytes(ex.Message));
            }
        }

        string FindFile(string path)
        {
            if (path.Length == 0 || path.Contains(".."))
            {
                return null;
            }
            foreach (var dir in dataDirs)
            {
                var file = Path.Combine(dir, path);
                if (File.Exists(file))
                {
                    return file;
                }
            }
            return null;
        }

        static Dictionary<string, string> ReadParameters(HttpListenerRequest request)
        {
            var values = new Dictionary<string, string>();
            var query = request.QueryString;
            foreach (string key in query.AllKeys)
            {
                if (key != null)
                {
                    values[key] = query[key];
                }
            }
            if (request.HasEntityBody)
            {
                string body;
                using (var reader = new StreamReader(request.InputStream, Encoding.UTF8))
                {
                    body = reader.ReadToEnd();
                }
                var form = HttpUtility.ParseQueryString(body);
                foreach (string key in form.AllKeys)
                {
                    if (key != null)
                    {
                        values[key] = form[key];
                    }
                }
            }
            return values;
        }

        static string FillTemplate(string text, Dictionary<string, string> values)
        {
            var sb = new StringBuilder();
            int i = 0;
            while (i < text.Length)
            {
                int start = text.IndexOf("${", i, StringComparison.Ordinal);
                int end = start < 0 ? -1 : text.IndexOf('}', start);
                if (end < 0)
                {
                    sb.Append(text, i, text.Length - i);
                    break;
                }
                sb.Append(text, i, start - i);
                var name = text.Substring(start + 2, end - start - 2);
                string value;
                // ${url} stays for the app, which puts its own base URL there
                if (name == "url")
                {
                    sb.Append("${url}");
                }
                else if (values.TryGetValue(name, out value))
                {
                    sb.Append(JsonEscape(value));
                }
                i = end + 1;
            }
            return sb.ToString();
        }

        static string JsonEscape(string value)
        {
            var quoted = System.Text.Json.JsonSerializer.Serialize(value ?? "");
            return quoted.Substring(1, quoted.Length - 2);
        }

        static string ContentType(string file)
        {
            switch (Path.GetExtension(file).ToLowerInvariant())
            {
                case ".json": return "application/json; charset=utf-8";
                case ".txt": return "text/plain; charset=utf-8";
                case ".mp3": return "audio/mpeg";
                case ".mp4": return "video/mp4";
                case ".png": return "image/png";
                case ".jpg": return "image/jpeg";
                default: return "application/octet-stream";
            }
        }

        static void Write(HttpListenerResponse response, int status, string contentType, byte[] body)
        {
            try
            {
                response.StatusCode = status;
                response.ContentType = contentType;
                response.ContentLength64 = body.Length;
                response.OutputStream.Write(body, 0, body.Length);
                response.OutputStream.Close();
            }
            catch (Exception)
            {
            }
        }

        public void Dispose()
        {
            if (listener.IsListening)
            {
                listener.Stop();
            }
            listener.Close();
        }
    }
}
