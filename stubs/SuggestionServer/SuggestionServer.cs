// Stand-in for the flow-suggestion service: a prediction service is not rebuilt. It answers the two requests 026's
// MarsService sends: GET management/health (up), and POST mars/predict/4, whose body holds the microflow's graph, the
// activity kinds the IDE allows (whitelist) and the flows to suggest at (predict). For each of those flows it offers the
// kinds of activity the graph already holds that the whitelist allows, in the graph's order, each equally likely, with
// no properties. Run it with the address to serve at, e.g. http://localhost:8143/, and point the IDE's setting
// ObleVioServiceBaseUrl at it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json.Linq;

namespace SuggestionServer
{
    public sealed class SuggestionServer : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly List<(string Path, string Body, string Authorization)> requests = new List<(string, string, string)>();

        public SuggestionServer(string address)
        {
            Address = address.EndsWith("/") ? address : address + "/";
            listener.Prefixes.Add(Address);
            listener.Start();
            new Thread(Serve) { IsBackground = true, Name = "SuggestionServer" }.Start();
        }

        public string Address { get; }

        /// <summary>The path, body and Authorization header of each request served, in order.</summary>
        public IReadOnlyList<(string Path, string Body, string Authorization)> Requests
        {
            get { lock (requests) return requests.ToArray(); }
        }

        public static void Main(string[] args)
        {
            using (new SuggestionServer(args.Length > 0 ? args[0] : "http://localhost:8143/"))
            {
                Console.WriteLine("Serving; press Enter to stop.");
                Console.ReadLine();
            }
        }

        private void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception e) when (e is HttpListenerException || e is ObjectDisposedException)
                {
                    return;
                }
                string body;
                using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                    body = reader.ReadToEnd();
                var path = context.Request.Url.AbsolutePath;
                lock (requests)
                    requests.Add((path, body, context.Request.Headers["Authorization"]));
                using (context.Response)
                {
                    // Disposing the response closes its connection: so the client is told not to keep it for a next request (ReceiveFailure).
                    context.Response.KeepAlive = false;
                    if (context.Request.HttpMethod == "GET" && path.EndsWith("/management/health"))
                        Answer(context.Response, 200, "{\"status\":\"UP\"}");
                    else if (context.Request.HttpMethod == "POST" && path.EndsWith("/mars/predict/4"))
                        Answer(context.Response, 200, Predict(JObject.Parse(body)).ToString());
                    else
                        Answer(context.Response, 404, "{\"error\":\"Not found\"}");
                }
            }
        }

        private static JObject Predict(JObject request)
        {
            var allowed = new HashSet<string>(request["whitelist"]?.Values<string>() ?? Enumerable.Empty<string>());
            var kinds = (request["microflowGraph"]?["objects"] ?? new JArray())
                .Select(o => (string)o["object"]).Where(allowed.Contains).Distinct().ToList();
            return new JObject(new JProperty("recommendations", new JArray(
                (request["predict"] ?? new JArray()).Select(flowId => new JObject(
                    new JProperty("flowId", flowId),
                    new JProperty("objects", new JArray(kinds.Select(kind => new JObject(new JProperty("object", kind))))),
                    new JProperty("probs", new JArray(kinds.Select(_ => 1.0 / kinds.Count))))))));
        }

        private static void Answer(HttpListenerResponse response, int status, string body)
        {
            var bytes = Encoding.UTF8.GetBytes(body);
            response.StatusCode = status;
            response.ContentType = "application/json";
            response.ContentLength64 = bytes.Length;
            response.OutputStream.Write(bytes, 0, bytes.Length);
        }

        public void Dispose() => listener.Close();
    }
}
