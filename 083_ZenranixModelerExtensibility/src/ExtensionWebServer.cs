using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using Zenranix.StudioPro.ExtensionsAPI.UI;
using Zenranix.StudioPro.ExtensionsAPI.UI.WebServer;

namespace Zenranix.Modeler.Extensibility
{
    /// <summary>
    /// The web server of a loaded extension's web content (its WebServerExtension): a listener on a
    /// free loopback port, whose routes the extension adds in InitializeWebServer; a request goes to
    /// the route whose prefix its path starts with. The extension's UI extensions learn the base URL
    /// as their WebServerBaseUrl.
    /// </summary>
    public class ExtensionWebServer : IWebServer
    {
        private static readonly Dictionary<WebServerExtension, ExtensionWebServer> Servers = new Dictionary<WebServerExtension, ExtensionWebServer>();

        private readonly Dictionary<string, HandleWebRequestAsync> routes = new Dictionary<string, HandleWebRequestAsync>();
        private readonly HttpListener listener = new HttpListener();

        private ExtensionWebServer()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            BaseUrl = new Uri($"http://localhost:{port}/");
            listener.Prefixes.Add(BaseUrl.ToString());
        }

        public Uri BaseUrl { get; }

        /// <summary>
        /// The base URLs of the web servers running, per extension.
        /// </summary>
        public static IReadOnlyDictionary<WebServerExtension, Uri> BaseUrls => Servers.ToDictionary(server => server.Key, server => server.Value.BaseUrl);

        /// <summary>
        /// Starts a web server for each web server extension that has none yet.
        /// </summary>
        public static void Serve(IEnumerable<object> extensions)
        {
            foreach (var extension in extensions.OfType<WebServerExtension>().Where(extension => !Servers.ContainsKey(extension)))
            {
                var server = new ExtensionWebServer();
                extension.InitializeWebServer(server);
                server.listener.Start();
                new Thread(server.Run) { IsBackground = true, Name = "ExtensionWebServer" }.Start();
                Servers[extension] = server;
                // The extension's web content is served for all its UI extensions (of its assembly).
                foreach (var uiExtension in extensions.OfType<UIExtensionBase>().Where(e => e.GetType().Assembly == extension.GetType().Assembly))
                {
                    uiExtension.InitWebServerBaseUrl(server.BaseUrl);
                }
            }
        }

        /// <summary>
        /// Raises an event of the IDE to the UI extensions' subscriptions: ExtensionLoaded once they have
        /// their app and their web server; UserSignedIn and UserSignedOut as the IDE's sign-in manager
        /// raises them.
        /// </summary>
        public static void Raise<TEvent>(IEnumerable<object> extensions) where TEvent : Zenranix.StudioPro.ExtensionsAPI.UI.Events.IEvent, new()
        {
            foreach (var subscription in extensions.OfType<UIExtensionBase>().SelectMany(e => e.GetSubscriptionsFor<TEvent>()).ToList())
            {
                subscription.Invoke(new TEvent());
            }
        }

        public void AddRoute(string urlPrefix, HandleWebRequestAsync requestHandler) => routes[urlPrefix.Trim('/')] = requestHandler;

        private void Run()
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

                Task.Run(() => Handle(context));
            }
        }

        private async Task Handle(HttpListenerContext context)
        {
            var path = context.Request.Url.AbsolutePath.Trim('/');
            var route = routes.Where(r => r.Key.Length == 0 || path == r.Key || path.StartsWith(r.Key + "/")).OrderByDescending(r => r.Key.Length).Select(r => r.Value).FirstOrDefault();
            try
            {
                if (route == null)
                {
                    context.Response.StatusCode = (int)HttpStatusCode.NotFound;
                }
                else
                {
                    await route(context.Request, context.Response, CancellationToken.None);
                }
            }
            catch (Exception)
            {
                context.Response.StatusCode = (int)HttpStatusCode.InternalServerError;
            }
            finally
            {
                try
                {
                    context.Response.Close();
                }
                catch (Exception)
                {
                    // The route closed the response itself.
                }
            }
        }
    }
}
