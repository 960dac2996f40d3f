// Stand-in for the sign-in (OpenID Connect) server: it serves its configuration (where to authorize, where to get tokens)
// as a sign-in server does, and signs nobody in: the authorize page offers no way on, and every code or refresh token handed
// to the token endpoint is refused (invalid_grant). Run it with the address to serve at, e.g. http://localhost:8123/, and
// point the IDE's setting MxId3 at it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace SignInServer
{
    public sealed class SignInServer : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly Thread thread;
        private readonly List<string> requests = new List<string>();

        public SignInServer(string address)
        {
            Address = address.EndsWith("/") ? address : address + "/";
            listener.Prefixes.Add(Address);
            listener.Start();
            thread = new Thread(Serve) { IsBackground = true, Name = "SignInServer" };
            thread.Start();
        }

        public string Address { get; }

        /// <summary>The method and path of each request served, in order.</summary>
        public IReadOnlyList<string> Requests
        {
            get { lock (requests) return requests.ToArray(); }
        }

        public static void Main(string[] args)
        {
            using (new SignInServer(args.Length > 0 ? args[0] : "http://localhost:8123/"))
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
                catch (HttpListenerException)
                {
                    return;
                }
                catch (ObjectDisposedException)
                {
                    return;
                }
                var path = context.Request.Url.AbsolutePath.TrimEnd('/');
                lock (requests)
                    requests.Add(context.Request.HttpMethod + " " + path);
                using (context.Response)
                {
                    if (path.EndsWith("/.well-known/openid-configuration"))
                        Answer(context.Response, 200, "application/json",
                            "{\"issuer\":\"" + Address + "\",\"authorization_endpoint\":\"" + Address + "authorize\",\"token_endpoint\":\"" + Address +
                            "token\",\"jwks_uri\":\"" + Address + "jwks\",\"response_types_supported\":[\"code\"]}");
                    else if (path.EndsWith("/authorize"))
                        Answer(context.Response, 200, "text/html", "<html><body><p>Signing in is not available here.</p></body></html>");
                    else if (path.EndsWith("/token"))
                        Answer(context.Response, 400, "application/json", "{\"error\":\"invalid_grant\",\"error_description\":\"This server signs nobody in.\"}");
                    else if (path.EndsWith("/jwks"))
                        Answer(context.Response, 200, "application/json", "{\"keys\":[]}");
                    else
                        Answer(context.Response, 404, "text/plain", "Not found");
                }
            }
        }

        private static void Answer(HttpListenerResponse response, int status, string contentType, string body)
        {
            var bytes = Encoding.UTF8.GetBytes(body);
            response.StatusCode = status;
            response.ContentType = contentType;
            response.ContentLength64 = bytes.Length;
            response.OutputStream.Write(bytes, 0, bytes.Length);
        }

        public void Dispose()
        {
            listener.Close();
        }
    }
}
