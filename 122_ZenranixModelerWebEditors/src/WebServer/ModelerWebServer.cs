using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Plugins.Gui;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.WebEditors.WebServer
{
	/// <summary>
	/// Handlers are chosen by path prefix, and when several match, the longest prefix wins.
	/// </summary>
	[RegisterAll]
	public interface IModelerWebServerHandler
	{
		/// <summary>
		/// The prefix that is processed to this handler. For example:
		/// http://localhost:12341/bar will only be handled by requests starting with
		/// http://localhost:12341/ and http://localhost:12341/bar/ and so on.
		/// </summary>
		string Prefix { get; }

		/// <summary>
		/// The actual web server request is then processed here.
		/// This method can expect that the prefix is present in the request URL
		/// </summary>
		void Handle(HttpListenerRequest request, HttpListenerResponse response);
	}

	public interface IModelerWebServer
	{
		int Port { get; }
		string Url { get; }
	}

	[Service]
	public class ModelerWebServer : GuiPluginBase, IModelerWebServer
	{
		private readonly IEnumerable<IModelerWebServerHandler> handlers;
		private readonly IGuiThreadExecutor guiThreadExecutor;
		private HttpListener listener;
		private Thread serverThread;

		public ModelerWebServer(IEnumerable<IModelerWebServerHandler> handlers, IGuiThreadExecutor guiThreadExecutor)
		{
			this.handlers = handlers;
			this.guiThreadExecutor = guiThreadExecutor;
		}

		public int Port { get; private set; }
		public string Url => $"http://localhost:{Port}/";

		public override void Init()
		{
			// Binding to port 0 lets the OS pick a free loopback port. The port is released again
			// before HttpListener claims it, so another process could take it in between.
			var tcpListener = new TcpListener(IPAddress.Loopback, 0);
			tcpListener.Start();
			Port = ((IPEndPoint) tcpListener.LocalEndpoint).Port;
			tcpListener.Stop();

			// Web server setup
			listener = new HttpListener();
			listener.Prefixes.Add(Url);
			listener.Start();

			// Start server thread
			serverThread = new Thread(RunWebServer) {Name = "WebModelerServer", IsBackground = true};
			serverThread.Start();
		}

		private void RunWebServer()
		{
			// The loop exits only when GetContext throws, because this check runs on the server
			// thread itself and is always true there.
			while (serverThread.IsAlive)
			{
				var context = listener.GetContext();
				// Each request gets its own thread, so handlers may run concurrently with each
				// other.
				new Thread(() => HandleRequest(context)).Start();
			}
		}

		private void HandleRequest(HttpListenerContext context)
		{
			var url = context.Request.Url.AbsolutePath;

			// Find handler for this url
			// The longest prefix wins, as for example http://localhost:12345/files/model will have a longest prefix either than http://localhost:12345/files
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
				// The status is set to 200 before the handler runs, so a handler only needs to
				// change it on failure. Any exception turns it into 500.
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

		private static bool CanHandle(IModelerWebServerHandler handler, string url)
		{
			if (url == handler.Prefix)
			{
				return true;
			}

			// Matching is on path segments: prefix "/bar" matches "/bar" and "/bar/x" but not
			// "/barx".
			return url.StartsWith(handler.Prefix.EndsWith("/") ? handler.Prefix : handler.Prefix + "/");
		}
	}
}
