/*
 * Runs a local HTTP server on a port picked at startup and dispatches each request to the matching
 * handler with the longest prefix. Init sets the port field, so GetUrl only gives a usable address
 * after Init. A background thread accepts requests and starts one thread per request.
 */
using Zenranix.Modeler.Plugins.Gui;
using System;
using System.Threading;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Linq;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Core.Gui;

namespace Zenranix.Modeler.WebServer
{
    [Service]
    public class ModelerWebServer : GuiPluginBase, IModelerWebServer
    {
        private readonly IEnumerable<IModelerWebServerHandler> handlers;
        private readonly IGuiThreadExecutor guiThreadExecutor;
        private HttpListener listener;
        private int port;
        private Thread serverThread;

        public ModelerWebServer(IEnumerable<IModelerWebServerHandler> handlers, IGuiThreadExecutor guiThreadExecutor)
        {
            this.handlers = handlers;
            this.guiThreadExecutor = guiThreadExecutor;
        }

        public string GetUrl(string path)
        {
            UriBuilder uriBuilder = new UriBuilder("http", "localhost", port, path);
            return uriBuilder.ToString();
        }

        public override void Init()
        {
            // Binding port 0 on loopback lets the OS assign a free port, which is read back and
            // then released so HttpListener can claim it.
            TcpListener tcpListener = new TcpListener(IPAddress.Loopback, 0);
            tcpListener.Start();
            port = ((IPEndPoint)tcpListener.LocalEndpoint).Port;
            tcpListener.Stop();

            listener = new HttpListener();
            // GetUrl("") yields the root address ending in "/", the form HttpListener requires for
            // a prefix.
            listener.Prefixes.Add(GetUrl(""));
            listener.Start();

            serverThread = new Thread(RunWebServer);
            serverThread.Name = "WebModelerServer";
            // A background thread does not keep the process alive on exit.
            serverThread.IsBackground = true;
            serverThread.Start();
        }

        private void RunWebServer()
        {
            while (serverThread.IsAlive)
            {
                // GetContext blocks until a request arrives; each request gets its own thread, so
                // a slow handler does not hold up accepting the next one.
                var context = listener.GetContext();
                new Thread(() => HandleRequest(context)).Start();
            }
        }

        private void HandleRequest(HttpListenerContext context)
        {
            var url = context.Request.Url.AbsolutePath;
            // Among matching handlers the longest prefix wins, so for "/api/docs/x" a "/api/docs"
            // handler beats "/api".
            var handler = handlers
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
                // 200 is set before Handle, so a handler only changes the status for other
                // outcomes, such as a 404.
                context.Response.StatusCode = 200;
                handler.Handle(context.Request, context.Response);
            }
            catch (Exception)
            {
                // Setting the status throws InvalidOperationException once the handler has begun
                // sending; the response is then aborted instead.
                try
                {
                    context.Response.StatusCode = 500;
                }
                catch (InvalidOperationException)
                {
                    context.Response.Abort();
                }
            }
            context.Response.Close();
        }

        /// <summary>
        /// Matches the prefix exactly or as a whole path segment: "/api" accepts "/api" and
        /// "/api/x" but not "/apix". A prefix already ending in "/" is used as it is.
        /// </summary>
        private static bool CanHandle(IModelerWebServerHandler handler, string url)
        {
            if (url == handler.Prefix)
            {
                return true;
            }

            return url.StartsWith(handler.Prefix.EndsWith("/") ? handler.Prefix : handler.Prefix + "/");
        }
    }
}
