// Stand-in for CefSharp (not served): the handler interfaces a browser is given and the handler base
// classes. With no engine, nothing calls the handlers; the interfaces list only the members the parts
// name through them.
using System.IO;
using System.Security.Cryptography.X509Certificates;

namespace CefSharp
{
	public interface IRequestHandler
	{
	}

	public interface IResourceRequestHandler
	{
	}

	public interface ILifeSpanHandler
	{
	}

	public interface IContextMenuHandler
	{
	}

	public interface IDragHandler
	{
	}

	/// <summary>Told when a frame's JavaScript context is made, before the page's own scripts run.</summary>
	public interface IRenderProcessMessageHandler
	{
		void OnContextCreated(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame);
	}

	public interface IKeyboardHandler
	{
		bool OnPreKeyEvent(IWebBrowser chromiumWebBrowser, IBrowser browser, KeyType type, int windowsKeyCode, int nativeKeyCode, CefEventFlags modifiers, bool isSystemKey, ref bool isKeyboardShortcut);
		bool OnKeyEvent(IWebBrowser chromiumWebBrowser, IBrowser browser, KeyType type, int windowsKeyCode, int nativeKeyCode, CefEventFlags modifiers, bool isSystemKey);
	}

	public interface IResourceHandler : IDisposable
	{
	}

	public interface ISchemeHandlerFactory
	{
		IResourceHandler Create(IBrowser browser, IFrame frame, string schemeName, IRequest request);
	}

	/// <summary>
	/// Serves a response from a stream with a MIME type (what a scheme handler returns).
	/// </summary>
	public class ResourceHandler : IResourceHandler
	{
		public ResourceHandler(string mimeType = "text/html", Stream stream = null, bool autoDisposeStream = false, string charset = null)
		{
			MimeType = mimeType;
			Stream = stream;
			AutoDisposeStream = autoDisposeStream;
			Charset = charset;
		}

		public string MimeType { get; set; }

		public Stream Stream { get; set; }

		public bool AutoDisposeStream { get; set; }

		public string Charset { get; set; }

		public int StatusCode { get; set; } = 200;

		public string StatusText { get; set; } = "OK";

		public virtual CefReturnValue ProcessRequestAsync(IRequest request, ICallback callback)
		{
			callback?.Continue();
			return CefReturnValue.Continue;
		}

		public virtual void Dispose()
		{
			if (AutoDisposeStream)
				Stream?.Dispose();
			Stream = null;
		}
	}
}

namespace CefSharp.Handler
{
	public class RequestHandler : IRequestHandler
	{
		protected virtual bool OnBeforeBrowse(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request, bool userGesture, bool isRedirect) => false;

		protected virtual bool OnOpenUrlFromTab(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, string targetUrl, WindowOpenDisposition targetDisposition, bool userGesture) => false;

		protected virtual IResourceRequestHandler GetResourceRequestHandler(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request, bool isNavigation, bool isDownload, string requestInitiator, ref bool disableDefaultHandling) => null;

		protected virtual bool GetAuthCredentials(IWebBrowser chromiumWebBrowser, IBrowser browser, string originUrl, bool isProxy, string host, int port, string realm, string scheme, IAuthCallback callback) => false;

		protected virtual bool OnCertificateError(IWebBrowser chromiumWebBrowser, IBrowser browser, CefErrorCode errorCode, string requestUrl, ISslInfo sslInfo, IRequestCallback callback) => false;

		protected virtual bool OnSelectClientCertificate(IWebBrowser chromiumWebBrowser, IBrowser browser, bool isProxy, string host, int port, X509Certificate2Collection certificates, ISelectClientCertificateCallback callback) => false;

		protected virtual void OnPluginCrashed(IWebBrowser chromiumWebBrowser, IBrowser browser, string pluginPath)
		{
		}

		protected virtual void OnRenderViewReady(IWebBrowser chromiumWebBrowser, IBrowser browser)
		{
		}

		protected virtual void OnRenderProcessTerminated(IWebBrowser chromiumWebBrowser, IBrowser browser, CefTerminationStatus status)
		{
		}
	}

	public class ResourceRequestHandler : IResourceRequestHandler
	{
		protected virtual ICookieAccessFilter GetCookieAccessFilter(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request) => null;

		protected virtual CefReturnValue OnBeforeResourceLoad(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request, IRequestCallback callback) => CefReturnValue.Continue;

		protected virtual IResourceHandler GetResourceHandler(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request) => null;

		protected virtual void OnResourceRedirect(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request, IResponse response, ref string newUrl)
		{
		}

		protected virtual bool OnResourceResponse(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request, IResponse response) => false;

		protected virtual IResponseFilter GetResourceResponseFilter(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request, IResponse response) => null;

		protected virtual void OnResourceLoadComplete(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request, IResponse response, UrlRequestStatus status, long receivedContentLength)
		{
		}

		protected virtual bool OnProtocolExecution(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request) => false;

		public virtual void Dispose()
		{
		}
	}
}
