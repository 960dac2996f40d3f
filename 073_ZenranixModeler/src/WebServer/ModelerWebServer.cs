/*
 * Runs an HttpListener on localhost and builds URLs that point at it. Init picks the port
 * (explicit argument, then the port option, then a free port), starts the listener and starts a
 * thread that accepts requests. Each request runs on the thread pool and goes to the handler with
 * the longest matching prefix. Stop clears the running flag and stops the listener, which ends the
 * accept loop. The URL builders read listenPort, which only Init sets, so their URLs are only
 * meaningful after Init. WebServerPort defines the hidden option that supplies the port.
 */
using System.Collections.Immutable;
using System.Net;
using System.Net.Sockets;
using System.Text.Json;
using Zenranix.Modeler.Controls;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;
using Zenranix.Modeler.Utility.Logging;
using Zenranix.Modeler.Utility.Versioning;
using Zenranix.Modeler.Utility.Web;

namespace Zenranix.Modeler.WebServer;

[Service]
public class ModelerWebServer : IModelerWebServer
{
	IEnumerable<IModelerWebServerHandler> handlers;
	IOptionProvider optionProvider;
	private readonly IGuiThreadExecutor guiThreadExecutor;
	private readonly IDialogs dialogs;
	private readonly ILogger logger;
	/// <summary>
	/// listener, listenPort, serverThread and isRunning are set by Init and Stop and read by the
	/// accept loop on the server thread.
	/// </summary>
	private HttpListener? listener;
	private int listenPort;
	private Thread? serverThread;
	private bool isRunning;

	public ModelerWebServer(IEnumerable<IModelerWebServerHandler> handlers, IGuiThreadExecutor guiThreadExecutor, IDialogs dialogs, ILogManager logManager, IOptionProvider optionProvider)
	{
		this.handlers = handlers;
		this.optionProvider = optionProvider;
		this.guiThreadExecutor = guiThreadExecutor;
		this.dialogs = dialogs;

		logger = logManager.GetCurrentClassLogger();
	}

	public UriBuilder GetUriBuilder(string path)
	{
		return new UriBuilder("http", "localhost", listenPort, path);
	}

	public string GetUrl(string path)
	{
		return GetUriBuilder(path).ToString();
	}

	public UriBuilder GetFullUriBuilder(string path, IReadOnlyDictionary<string, object>? initialData = null)
	{
		var builder = GetUriBuilder(path);

		// The query carries the theme, the UI culture name, and the name of the common modifier
		// key: "meta" on macOS and "control" everywhere else.
		builder.Query = $"theme={ThemeManager.CurrentTheme}&lng={Localizations.CurrentUICulture.Name}&commonModifier={(System.Runtime.InteropServices.RuntimeInformation.IsOSPlatform(System.Runtime.InteropServices.OSPlatform.OSX) ? "meta" : "control")}";

		// The fragment carries a base64-encoded JSON object: the lowercased theme, the modifier
		// key, then each initialData entry serialized as raw JSON. Browsers don't send fragments
		// to the server, so this data reaches only client-side code.
		var dataStream = new MemoryStream();
		var dataPayload = new Utf8JsonWriter(dataStream);

		dataPayload.WriteStartObject();
		dataPayload.WriteString("theme", ThemeManager.CurrentTheme.ToLowerString());
		dataPayload.WriteString("commonModifier", System.Runtime.InteropServices.RuntimeInformation.IsOSPlatform(System.Runtime.InteropServices.OSPlatform.OSX) ? "meta" : "control");

		if (initialData != null) {
			foreach (var (key, value) in initialData.Select(p => (p.Key, p.Value)))
			{
				dataPayload.WritePropertyName(key);
				// Passing false makes Utf8JsonWriter check that the serialized text is valid JSON
				// before writing it.
				dataPayload.WriteRawValue(WebJsonSerializer.Serialize(value), false);
			}
		}

		dataPayload.WriteEndObject();

		// Disposing flushes the writer, which is needed before dataStream.ToArray() returns the
		// full JSON.
		dataPayload.Dispose();

		builder.Fragment = Convert.ToBase64String(dataStream.ToArray());

		return builder;
	}

	public string GetUIComponentUrl(string uiComponentName, string uiEntryPoint, IReadOnlyDictionary<string, object>? initialData = null)
	{

		var builder = this.GetFullUriBuilder("/component/" + uiComponentName + "/index.html", initialData);

		var uiEntryPointQueryString = "&uiEntryPoint=" + uiEntryPoint;
		builder.Query = builder.Query + "&mode=ui" + uiEntryPointQueryString;

		return builder.ToString();
	}

	/// <summary>
	/// String parameters go into the fragment JSON and are also appended unescaped to the query as
	/// key=value pairs, together with debugLogging=true when DebugComponentHostOption is specified.
	/// </summary>
	public string ObsoleteGetUIComponentUrl(string uiComponentName, string uiEntryPoint, IReadOnlyDictionary<string, string>? queryStringParameters = null)
	{
		UriBuilder builder = GetFullUriBuilder("/component/" + uiComponentName + "/index.html",
			queryStringParameters?.ToImmutableDictionary(pair => pair.Key, pair => (object)pair.Value));

		string uiEntryPointQueryString = "&uiEntryPoint=" + uiEntryPoint;
		string debuggingQueryString = optionProvider.Options.IsOptionSpecified<DebugComponentHostOption>() ? "&debugLogging=true" : "";
		string queryStringParametersString = string.Concat(queryStringParameters?.Select(x => "&" + x.Key + "=" + x.Value) ?? Array.Empty<string>());
		builder.Query = builder.Query + "&mode=ui" + debuggingQueryString + uiEntryPointQueryString + queryStringParametersString;

		return builder.ToString();
	}

	public void Init(int? port, bool isBackground)
	{
		if (port != null)
		{
			listenPort = port.Value;
		}
		else
		{
			// A port option value that is not an integer falls back to a free port.
			if (Int32.TryParse(this.optionProvider.Options.GetOptionValue<WebServerPort>(), out int customPort))
			{
				listenPort = customPort;
			}
			else
			{
				listenPort = GetAvailablePort();
			}
		}

		listener = new HttpListener();
		listener.Prefixes.Add(this.GetUrl(""));
		isRunning = true;

		listener.Start();

		// With isBackground true, this thread does not keep the process alive once all foreground
		// threads have ended.
		serverThread = new Thread(RunWebServer)
		{
			Name = "WebModelerServer",
			IsBackground = isBackground
		};
		serverThread.Start();
	}

	public void Stop()
	{
		isRunning = false;
		this.listener?.Stop();
	}

	private static int GetAvailablePort()
	{
		// Binding the loopback address to port 0 lets the OS pick a free port, which is read and
		// then released for the HttpListener.
		var server = new TcpListener(IPAddress.Loopback, 0);
		server.Start();
		int port = ((IPEndPoint)server.LocalEndpoint).Port;
		server.Stop();
		return port;
	}

	private void RunWebServer()
	{
		while (this.listener != null && this.serverThread?.IsAlive == true && isRunning)
		{
			HttpListenerContext? context;
			try
			{
				// GetContext blocks until a request arrives. Each request is handed to Task.Run so
				// that a slow handler does not hold up the accept loop.
				context = this.listener.GetContext();

				CancellationTokenSource cancellationTokenSource = new CancellationTokenSource();
				CancellationToken token = cancellationTokenSource.Token;

				Task.Run(() => this.HandleRequest(context, token), token);
			}
			catch (HttpListenerException)
			{
				// GetContext() throws when the listener is stopped, so we should stop running.
				// Exceptions thrown otherwise are handled inside HandleRequest(), so there's no need to handle them separately.
				if (isRunning)
					continue;
				break;
			}
		}
	}

	private async Task HandleRequest(HttpListenerContext context, CancellationToken ct)
	{
		try
		{
			// Among the handlers whose prefix matches, the longest prefix wins: with "/component"
			// and "/component/x", the path /component/x/index.html goes to the second. No match
			// returns 404.
			var handler = this.handlers
				.Where(h => CanHandle(h, context.Request.Url!.AbsolutePath))
				.OrderByDescending(h => h.Prefix.Length)
				.FirstOrDefault();

			if (handler == null)
			{
				context.Response.StatusCode = (int)HttpStatusCode.NotFound;
				context.Response.Close();
				return;
			}

			// The status is set to 200 before the handler runs, so handlers only change it for
			// other outcomes.
			context.Response.StatusCode = (int)HttpStatusCode.OK;
			await handler.HandleAsync(context.Request, context.Response, ct);
		}
		catch (HttpListenerException e)
		{
			// HttpListenerException can be thrown whenever an individual request fails, client did not listen etc. In those cases it should just be ignored and handling any other requests should not be impacted.
			logger.DebugException($"HttpListenerException while handling request to {context.Request.RawUrl}, stopping request processing", e);
			return;
		}
		catch (Exception e)
		{
			logger.ErrorException($"Unexpected error while handling request to {context.Request.RawUrl}", e);
			try
			{
				// Changing the status to 500 can throw once headers have gone out, hence the inner
				// catch.
				context.Response.StatusCode = (int)HttpStatusCode.InternalServerError;
			}
			catch (InvalidOperationException)
			{
				// Headers were already sent, so the status can no longer change.
			}
		}

		// After this check, the response is closed on every remaining path, both after a handler
		// succeeds and after an error.
		if (ct.IsCancellationRequested)
		{
			return;
		}

		try
		{
			context.Response.Close();
		}
		catch (Exception ex)
		{
			logger.DebugException($"Error while attempting to close response for request to {context.Request.RawUrl}", ex);
		}
	}

	private static bool CanHandle(IModelerWebServerHandler handler, string url)
	{
		// A prefix matches the exact path or a path continuing after a "/" boundary. Prefix /api
		// matches /api and /api/x but not /apix, and prefix / matches every path starting with /.
		return url == handler.Prefix || url.StartsWith(handler.Prefix.EndsWith("/")
			? handler.Prefix
			: handler.Prefix + "/");
	}
}

/// <summary>
/// Hidden command-line option that takes a value; Init parses it as the listen port when no
/// explicit port is given.
/// </summary>
[Service]
public class WebServerPort : IOptionDefinition
{
	public string Name => "web-server-port";

	public string Description => "Sets the port on which the modeler web server runs";

	public bool TakesValue => true;

	public bool IsHidden => true;
}
