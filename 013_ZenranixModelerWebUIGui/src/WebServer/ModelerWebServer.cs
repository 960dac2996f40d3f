using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Zenranix.Modeler.Plugins.Gui;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.WebUI.Gui.WebServer
{
    /// <summary>
    /// Hosts the web server for the web modeler. It handles different paths by using any
    /// <see cref="IModelerWebServerHandler"/> instance available in the service registry that
    /// indicates which prefix it handles. For any incoming request, handlers are evaluated in
    /// order of decreasing prefix length and use the first that matches.
    /// </summary>
    [Service]
    public class ModelerWebServer : GuiPluginBase, IModelerWebServer
    {
        private readonly IEnumerable<IModelerWebServerHandler> handlers;
        private readonly Core.Gui.IGuiThreadExecutor guiThreadExecutor;

        private HttpListener listener;
        private Thread serverThread;

        public ModelerWebServer(IEnumerable<IModelerWebServerHandler> handlers, Core.Gui.IGuiThreadExecutor guiThreadExecutor)
        {
            this.handlers = handlers;
            this.guiThreadExecutor = guiThreadExecutor;
        }

        public int Port { get; private set; }

        public string Url => $"http://localhost:{Port}/";

        public override void Init()
        {
            // Binding a listener to port 0 makes the OS pick a free loopback port; it is read back
            // and released so HttpListener can claim the same port.
            var tcpListener = new TcpListener(IPAddress.Loopback, 0);
            tcpListener.Start();
            this.Port = ((IPEndPoint)tcpListener.LocalEndpoint).Port;
            tcpListener.Stop();

            this.listener = new HttpListener();
            this.listener.Prefixes.Add(this.Url);
            this.listener.Start();

            // A background thread does not keep the process alive when the GUI exits.
            serverThread = new Thread(this.RunWebServer) { Name = "WebModelerServer", IsBackground = true };
            serverThread.Start();
        }

        private void RunWebServer()
        {
            while (serverThread.IsAlive)
            {
                var context = listener.GetContext();
                // Each request gets its own thread, so a slow handler does not block GetContext
                // for the next request.
                new Thread(() => this.HandleRequest(context)).Start();
            }
        }

        private void HandleRequest(HttpListenerContext context)
        {
            var url = context.Request.Url.AbsolutePath;

            // Several prefixes may match a path; the longest one wins, so "/api/x" beats "/api"
            // for "/api/x/y".
            var handler = this.handlers
                .Where(h => CanHandle(h, url))
                .OrderByDescending(h => h.Prefix.Length)
                .FirstOrDefault();

            if (handler == null)
            {
                context.Response.StatusCode = 404;
                context.Response.Close();
                return;
            }

            try
            {
                // The status is set before the handler runs so a handler that writes nothing still
                // answers 200; a handler may override it.
                context.Response.StatusCode = 200;

                handler.Handle(context.Request, context.Response);
            }
            catch (Exception)
            {
                try
                {
                    context.Response.StatusCode = 500;
                }
                catch (InvalidOperationException)
                {
                    // Headers were already sent, so the status can no longer be changed.
                }
            }

            context.Response.Close();
        }

        /// <summary>
        /// A prefix matches the path exactly or as a whole segment: "/img" matches "/img" and
        /// "/img/a.png" but not "/images".
        /// </summary>
        private static bool CanHandle(IModelerWebServerHandler handler, string url)
        {
            if (url == handler.Prefix)
                return true;

            return url.StartsWith(handler.Prefix.EndsWith("/") ? handler.Prefix : handler.Prefix + "/");
        }
    }
}
