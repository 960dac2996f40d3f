// Stand-in for CefSharp (not served): IWebBrowser, the JavaScript object repository and the WPF
// ChromiumWebBrowser control. With no engine the control keeps its address, handlers and bound objects
// and shows an empty area; loading raises no events.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using CefSharp.Event;

namespace CefSharp
{
	public interface IWebBrowser : IDisposable
	{
		string Address { get; }
		bool IsBrowserInitialized { get; }
		IJavascriptObjectRepository JavascriptObjectRepository { get; }
		IRequestHandler RequestHandler { get; set; }
		ILifeSpanHandler LifeSpanHandler { get; set; }
		IContextMenuHandler MenuHandler { get; set; }
		IKeyboardHandler KeyboardHandler { get; set; }
		IDragHandler DragHandler { get; set; }
		IDownloadHandler DownloadHandler { get; set; }
		event EventHandler<LoadErrorEventArgs> LoadError;
		void Load(string url);
	}

	public interface IJavascriptObjectRepository
	{
		event EventHandler<JavascriptBindingEventArgs> ResolveObject;
		void Register(string name, object objectToBind, bool isAsync = false, object options = null);
		bool IsBound(string name);
	}

	public class JavascriptObjectRepository : IJavascriptObjectRepository
	{
		private readonly Dictionary<string, object> objects = new Dictionary<string, object>();

		public event EventHandler<JavascriptBindingEventArgs> ResolveObject;

		/// <summary>
		/// isAsync and options are ignored, so the object is only kept under its name. A later call
		/// with the same name replaces it.
		/// </summary>
		public void Register(string name, object objectToBind, bool isAsync = false, object options = null)
		{
			objects[name] = objectToBind;
		}

		public bool IsBound(string name) => objects.ContainsKey(name);

		/// <summary>
		/// What a page asking for an object by name sets off: the handlers may register it then.
		/// </summary>
		public void Resolve(string name)
		{
			if (!IsBound(name))
				ResolveObject?.Invoke(this, new JavascriptBindingEventArgs(this, name));
		}
	}

	public static class WebBrowserExtensions
	{
		/// <summary>
		/// These extensions have empty bodies. In CefSharp they open DevTools, reload the page and
		/// run the script in the browser's main frame.
		/// </summary>
		public static void ShowDevTools(this IWebBrowser browser)
		{
		}

		public static void Reload(this IWebBrowser browser, bool ignoreCache = false)
		{
		}

		public static void ExecuteScriptAsync(this IWebBrowser browser, string script)
		{
		}

		public static void ExecuteScriptAsync(this IWebBrowser browser, string methodName, params object[] args)
		{
		}
	}
}

namespace CefSharp.Event
{
	public class JavascriptBindingEventArgs : EventArgs
	{
		public JavascriptBindingEventArgs(IJavascriptObjectRepository objectRepository, string name)
		{
			ObjectRepository = objectRepository;
			ObjectName = name;
		}

		public IJavascriptObjectRepository ObjectRepository { get; }

		public string ObjectName { get; }
	}
}

namespace CefSharp.Wpf
{
	public class CefSettings : CefSettingsBase
	{
	}

	public class ChromiumWebBrowser : ContentControl, IWebBrowser
	{
		public static readonly DependencyProperty AddressProperty =
			DependencyProperty.Register(nameof(Address), typeof(string), typeof(ChromiumWebBrowser), new PropertyMetadata(null));

		private bool isBrowserInitialized;

		public ChromiumWebBrowser()
		{
			WpfKeyboardHandler = new Internals.WpfKeyboardHandler(this);
		}

		public ChromiumWebBrowser(string initialAddress)
			: this()
		{
			Address = initialAddress;
		}

		public IBrowserSettings BrowserSettings { get; } = new BrowserSettings();

		public ChromiumWebBrowser(IRequestContext requestContext, string initialAddress, Size size)
			: this(initialAddress)
		{
			RequestContext = requestContext;
		}

		public string Address
		{
			get => (string)GetValue(AddressProperty);
			set => SetValue(AddressProperty, value);
		}

		public bool IsBrowserInitialized => isBrowserInitialized;

		public IJavascriptObjectRepository JavascriptObjectRepository { get; } = new JavascriptObjectRepository();

		public IRequestContext RequestContext { get; set; }

		public IRequestHandler RequestHandler { get; set; }

		public ILifeSpanHandler LifeSpanHandler { get; set; }

		public IContextMenuHandler MenuHandler { get; set; }

		public IKeyboardHandler KeyboardHandler { get; set; }

		public IDragHandler DragHandler { get; set; }

		public IDownloadHandler DownloadHandler { get; set; }

		public IRenderProcessMessageHandler RenderProcessMessageHandler { get; set; }

		public Internals.WpfKeyboardHandler WpfKeyboardHandler { get; set; }

		public event EventHandler<LoadErrorEventArgs> LoadError;

		public event DependencyPropertyChangedEventHandler IsBrowserInitializedChanged;

		/// <summary>
		/// Marks the browser as created (there is no engine to start) and tells the listeners.
		/// </summary>
		public void CreateBrowser(IWindowInfo windowInfo = null, Size size = default)
		{
			if (isBrowserInitialized)
				return;
			isBrowserInitialized = true;
			IsBrowserInitializedChanged?.Invoke(this, new DependencyPropertyChangedEventArgs(UIElement.IsEnabledProperty, false, true));
		}

		/// <summary>
		/// This only stores the address, and the WinForms control below does the same. CefSharp
		/// would navigate the main frame to the url.
		/// </summary>
		public void Load(string url) => Address = url;

		public void ShowDevTools()
		{
		}

		public void Reload(bool ignoreCache = false)
		{
		}

		public void ExecuteScriptAsync(string script)
		{
		}

		public void ExecuteScriptAsync(string methodName, params object[] args)
		{
		}

		public void RegisterJsObject(string name, object objectToBind, object options = null) => JavascriptObjectRepository.Register(name, objectToBind, false, options);

		public void RegisterAsyncJsObject(string name, object objectToBind, object options = null) => JavascriptObjectRepository.Register(name, objectToBind, true, options);

		public bool IsDisposed { get; private set; }

		/// <summary>
		/// This only sets the flag; no browser is closed or released as in CefSharp.
		/// </summary>
		public void Dispose()
		{
			IsDisposed = true;
		}
	}
}

namespace CefSharp.Wpf.Internals
{
	public class WpfKeyboardHandler
	{
		protected readonly ChromiumWebBrowser Owner;

		public WpfKeyboardHandler(ChromiumWebBrowser owner)
		{
			Owner = owner;
		}

		/// <summary>
		/// The body is empty, so no key reaches a browser. CefSharp forwards the key press to the
		/// browser here.
		/// </summary>
		public virtual void HandleKeyPress(KeyEventArgs e)
		{
		}
	}
}

namespace CefSharp.WinForms
{
	public class CefSettings : CefSettingsBase
	{
	}

	public class ChromiumWebBrowser : System.Windows.Forms.Control, IWebBrowser
	{
		public ChromiumWebBrowser()
		{
		}

		public ChromiumWebBrowser(string address)
		{
			Address = address;
		}

		public string Address { get; private set; }

		public bool IsBrowserInitialized { get; private set; }

		public IJavascriptObjectRepository JavascriptObjectRepository { get; } = new JavascriptObjectRepository();

		public IRequestHandler RequestHandler { get; set; }

		public ILifeSpanHandler LifeSpanHandler { get; set; }

		public IContextMenuHandler MenuHandler { get; set; }

		public IKeyboardHandler KeyboardHandler { get; set; }

		public IDragHandler DragHandler { get; set; }

		public IDownloadHandler DownloadHandler { get; set; }

		public event EventHandler<LoadErrorEventArgs> LoadError;

		public void Load(string url) => Address = url;

		public void RegisterJsObject(string name, object objectToBind, object options = null) => JavascriptObjectRepository.Register(name, objectToBind, false, options);

		public void RegisterAsyncJsObject(string name, object objectToBind, object options = null) => JavascriptObjectRepository.Register(name, objectToBind, true, options);

		public void ExecuteScriptAsync(string script)
		{
		}

		public void ExecuteScriptAsync(string methodName, params object[] args)
		{
		}
	}
}
