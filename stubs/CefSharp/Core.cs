// Stand-in for CefSharp (not served): the browser, frame, request and callback interfaces, enums and
// the settings/initialisation entry points. With no Chromium engine, Cef.Initialize records the
// settings and nothing runs.
using System.Collections.Specialized;
using System.Security.Cryptography.X509Certificates;

namespace CefSharp
{
	public enum CefReturnValue { Cancel = 0, Continue = 1, ContinueAsync = 2 }

	public enum CefErrorCode { None = 0, Failed = -2, Aborted = -3, InvalidArgument = -4, InvalidHandle = -5, FileNotFound = -6, TimedOut = -7, ConnectionRefused = -102, NameNotResolved = -105, InternetDisconnected = -106, CertInvalid = -207 }

	public enum CefTerminationStatus { AbnormalTermination, ProcessWasKilled, ProcessCrashed, OutOfMemory }

	public enum UrlRequestStatus { Unknown = 0, Success, IoPending, Canceled, Failed }

	public enum WindowOpenDisposition { Unknown, CurrentTab, SingletonTab, NewForegroundTab, NewBackgroundTab, NewPopup, NewWindow, SaveToDisk, OffTheRecord, IgnoreAction }

	public enum KeyType { RawKeyDown = 0, KeyDown, KeyUp, Char }

	[Flags]
	public enum CefEventFlags : uint { None = 0, CapsLockOn = 1, ShiftDown = 2, ControlDown = 4, AltDown = 8, LeftMouseButton = 16, MiddleMouseButton = 32, RightMouseButton = 64, CommandDown = 128, NumLockOn = 256, IsKeyPad = 512, IsLeft = 1024, IsRight = 2048 }

	public enum CefMenuCommand { NotFound = -1, Back = 100, Forward = 101, Reload = 102, StopLoad = 104, Undo = 110, Redo = 111, Cut = 112, Copy = 113, Paste = 114, Delete = 115, SelectAll = 116, Find = 130, Print = 131, ViewSource = 132, CustomFirst = 220, CustomLast = 250 }

	public enum LogSeverity { Default = 0, Verbose = 1, Info = 2, Warning = 3, Error = 4, Fatal = 5, Disable = 99 }

	public enum CefState { Default = 0, Enabled, Disabled }

	public interface IBrowser : IDisposable
	{
		IFrame MainFrame { get; }
		bool IsDisposed { get; }
	}

	public interface IFrame : IDisposable
	{
		string Url { get; }
		string Name { get; }
		bool IsMain { get; }
		void LoadUrl(string url);
		void ExecuteJavaScriptAsync(string code, string scriptUrl = "about:blank", int startLine = 1);
	}

	public interface IRequest
	{
		string Url { get; set; }
		string Method { get; set; }
		NameValueCollection Headers { get; set; }
		void SetHeaderByName(string name, string value, bool overwrite);
		string GetHeaderByName(string name);
	}

	public interface IResponse
	{
		int StatusCode { get; set; }
		string StatusText { get; set; }
		string MimeType { get; set; }
		NameValueCollection Headers { get; set; }
	}

	public interface ICallback : IDisposable
	{
		void Continue();
		void Cancel();
	}

	public interface IRequestCallback : IDisposable
	{
		void Continue(bool allow);
		void Cancel();
	}

	public interface IAuthCallback : IDisposable
	{
		void Continue(string username, string password);
		void Cancel();
	}

	public interface ISelectClientCertificateCallback : IDisposable
	{
		void Select(X509Certificate2 selectedCert);
	}

	public interface IRunContextMenuCallback : IDisposable
	{
		void Cancel();
		void Continue(CefMenuCommand commandId, CefEventFlags eventFlags);
	}

	public interface ISslInfo
	{
		X509Certificate2 X509Certificate { get; }
	}

	public interface IContextMenuParams
	{
		int XCoord { get; }
		int YCoord { get; }
		string LinkUrl { get; }
		string SelectionText { get; }
	}

	public interface IMenuModel
	{
		int Count { get; }
		bool Clear();
		bool Remove(CefMenuCommand commandId);
		bool AddItem(CefMenuCommand commandId, string label);
		bool AddSeparator();
	}

	public interface IPopupFeatures
	{
	}

	public interface IWindowInfo
	{
	}

	public interface IBrowserSettings
	{
		CefState Javascript { get; set; }
		string DefaultEncoding { get; set; }
	}

	public class BrowserSettings : IBrowserSettings
	{
		public CefState Javascript { get; set; }
		public string DefaultEncoding { get; set; }
	}

	public interface IDragData
	{
		bool IsLink { get; }
		bool IsFile { get; }
		string LinkUrl { get; }
		IList<string> FileNames { get; }
	}

	public class DraggableRegion
	{
		public int X { get; set; }
		public int Y { get; set; }
		public int Width { get; set; }
		public int Height { get; set; }
		public bool Draggable { get; set; }
	}

	public interface IResponseFilter : IDisposable
	{
	}

	public interface ICookieAccessFilter
	{
	}

	public interface IDownloadHandler
	{
	}

	public interface IJavascriptCallback : IDisposable
	{
		bool CanExecute { get; }
		Task<JavascriptResponse> ExecuteAsync(params object[] parms);
	}

	public class JavascriptResponse
	{
		public string Message { get; set; }
		public bool Success { get; set; }
		public object Result { get; set; }
	}

	public class LoadErrorEventArgs : EventArgs
	{
		public LoadErrorEventArgs(IBrowser browser, IFrame frame, CefErrorCode errorCode, string errorText, string failedUrl)
		{
			Browser = browser;
			Frame = frame;
			ErrorCode = errorCode;
			ErrorText = errorText;
			FailedUrl = failedUrl;
		}

		public IBrowser Browser { get; }
		public IFrame Frame { get; }
		public CefErrorCode ErrorCode { get; }
		public string ErrorText { get; }
		public string FailedUrl { get; }
	}

	public class CefCustomScheme
	{
		public string SchemeName { get; set; }
		public string DomainName { get; set; }
		public ISchemeHandlerFactory SchemeHandlerFactory { get; set; }
	}

	public abstract class CefSettingsBase
	{
		private readonly List<CefCustomScheme> schemes = new List<CefCustomScheme>();

		public string BrowserSubprocessPath { get; set; }
		public string CachePath { get; set; }
		public string RootCachePath { get; set; }
		public string LogFile { get; set; }
		public LogSeverity LogSeverity { get; set; }
		public int RemoteDebuggingPort { get; set; }
		public string Locale { get; set; }
		public string UserAgent { get; set; }
		public bool MultiThreadedMessageLoop { get; set; } = true;
		public IDictionary<string, string> CefCommandLineArgs { get; } = new Dictionary<string, string>();
		public IEnumerable<CefCustomScheme> CefCustomSchemes => schemes;

		public void RegisterScheme(CefCustomScheme scheme) => schemes.Add(scheme);
	}

	public class RequestContextSettings
	{
		public string CachePath { get; set; }
		public bool PersistSessionCookies { get; set; }
	}

	public interface IRequestContext
	{
		bool RegisterSchemeHandlerFactory(string schemeName, string domainName, ISchemeHandlerFactory factory);
	}

	public class RequestContext : IRequestContext
	{
		private readonly Dictionary<string, ISchemeHandlerFactory> factories = new Dictionary<string, ISchemeHandlerFactory>();

		public RequestContext()
			: this(new RequestContextSettings())
		{
		}

		public RequestContext(RequestContextSettings settings)
		{
			Settings = settings;
		}

		public RequestContextSettings Settings { get; }

		public bool RegisterSchemeHandlerFactory(string schemeName, string domainName, ISchemeHandlerFactory factory)
		{
			factories[schemeName + "://" + domainName] = factory;
			return true;
		}
	}

	public static class CefSharpSettings
	{
		public static bool ShutdownOnExit { get; set; } = true;
		public static TimeSpan WcfTimeout { get; set; }
		public static bool WcfEnabled { get; set; }
		public static bool SubprocessExitIfParentProcessClosed { get; set; }
	}

	/// <summary>
	/// The engine's entry points: with no Chromium here, initialising records the settings only.
	/// </summary>
	public static class Cef
	{
		public static bool IsInitialized { get; private set; }

		public static CefSettingsBase Settings { get; private set; }

		public static bool Initialize(CefSettingsBase settings) => Initialize(settings, true, browserProcessHandler: null);

		/// <summary>
		/// performDependencyCheck and browserProcessHandler are ignored, and the result is always
		/// true. CefSharp starts the Chromium processes here and returns false when that fails.
		/// </summary>
		public static bool Initialize(CefSettingsBase settings, bool performDependencyCheck, object browserProcessHandler)
		{
			Settings = settings;
			IsInitialized = true;
			return true;
		}

		/// <summary>
		/// This only clears the flag. CefSharp shuts down the engine and closes its browsers.
		/// </summary>
		public static void Shutdown()
		{
			IsInitialized = false;
		}
	}
}

namespace CefSharp.Enums
{
	[Flags]
	public enum DragOperationsMask : uint { None = 0, Copy = 1, Link = 2, Generic = 4, Private = 8, Move = 16, Delete = 32, Every = uint.MaxValue }
}
