// Stand-in for the Pro service: it answers GET /v1/analytics/settings (066's AnalyticsDPASettingsProvider) with usage
// sending off and no endpoint, so the IDE sends no analytics; every other path is not found. It serves http://localhost/
// (or the address given): the provider asks the setting ProService's host at the scheme's default port.
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using System.Threading;

namespace ProServiceServer
{
    public sealed class ProServiceServer : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly List<string> requests = new List<string>();

        public ProServiceServer(string address)
        {
            Address = address.EndsWith("/") ? address : address + "/";
            listener.Prefixes.Add(Address);
            listener.Start();
            new Thread(Serve) { IsBackground = true, Name = "ProServiceServer" }.Start();
        }

        public string Address { get; }

        /// <summary>The method and path (with query) of each request served, in order.</summary>
        public IReadOnlyList<string> Requests
        {
            get { lock (requests) return requests.ToArray(); }
        }

        public static void Main(string[] args)
        {
            using (new ProServiceServer(args.Length > 0 ? args[0] : "http://localhost/"))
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
                lock (requests)
                    requests.Add(context.Request.HttpMethod + " " + context.Request.Url.PathAndQuery);
                using (context.Response)
                {
                    // Disposing the response closes its connection: so the client is told not to keep it for a next request (ReceiveFailure).
                    context.Response.KeepAlive = false;
                    var found = context.Request.HttpMethod == "GET" && context.Request.Url.AbsolutePath.TrimEnd('/').EndsWith("/v1/analytics/settings");
                    var body = Encoding.UTF8.GetBytes(found ? "{\"SendEvents\":false}" : "{\"error\":\"Not found\"}");
                    context.Response.StatusCode = found ? 200 : 404;
                    context.Response.ContentType = "application/json";
                    context.Response.ContentLength64 = body.Length;
                    context.Response.OutputStream.Write(body, 0, body.Length);
                }
            }
        }

        public void Dispose() => listener.Close();
    }
}
