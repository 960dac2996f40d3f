/*
 * Describes a browser element in a form and creates the CEF control for it. The fluent setters
 * store settings in fields, and CreateControl applies them to a new HtmlControl hosted in a
 * WinForms ElementHost inside an Eto native control host. The page URL is loaded only once the
 * browser reports that it is initialized. Proxy credentials, user agent and Load also reach a
 * control that already exists; the JavaScript object, height, redirect handler, request context
 * and error action take effect only if set before CreateControl runs.
 */
using System.Collections.Generic;
using System.Linq;
using System.Security;
using System.Windows;
using CefSharp;
using CefSharp.Wpf;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;
using Zenranix.Modeler.Utility.DIContainer;
using Zenranix.Modeler.Utility.Logging;

namespace Zenranix.Modeler.UIFramework.WebView
{
    public class WebViewSpec : FluentFormElement<WebViewSpec>
    {
        private static readonly ILogger logger = LogManager.GetCurrentClassLogger();
        private readonly IUrlCensor urlCensor;

        private string url;
        private IJsObject objectToBind;
        private int height;
        /// <summary>
        /// Null until CreateControl runs. The setters use null-conditional calls so they work
        /// before the control exists.
        /// </summary>
        private HtmlControl htmlControl;
        private System.Windows.Forms.Integration.ElementHost htmlControlHost;
        private System.Action onLoadError;
        private System.Action onProxyAuthenticationFailed;
        private IRedirectHandler redirectHandler;
        private IRequestContext requestContext;
        /// <summary>
        /// Read once per spec from the command line. It controls both opening dev tools
        /// automatically and the F12 handler.
        /// </summary>
        private readonly bool enableDevTools;
        private string proxyUserName;
        private SecureString proxyPassword;
        private string userAgent;

        public WebViewSpec(string url)
        {
            this.url = url;
            urlCensor = ServiceLocator.Resolve<IUrlCensor>();
            enableDevTools = ServiceLocator.Resolve<IOptionProvider>().Options.IsOptionSpecified<ChromeDevToolsOption>();
        }

        internal override bool IsResizable { get { return true; }}

        public override IEnumerable<IGroup> Groups { get { return Enumerable.Empty<IGroup>(); } }

        internal override bool IsEquivalentTo(FormElement that)
        {
            var thatElement = that as WebViewSpec;
            if (thatElement == null)
            {
                return false;
            }

            // Equivalence is reference identity of the created control. Two specs whose controls
            // were never created both hold null and so compare equal.
            return htmlControl == thatElement.htmlControl;
        }

        internal override Eto.Forms.Control CreateControl(IUIFrameworkControlInner propertiesControl)
        {
            htmlControl = new HtmlControl();
            // The URL is loaded from this event once the browser reports it is initialized, not
            // directly here.
            htmlControl.IsBrowserInitializedChanged += OnHtmlControlOnIsBrowserInitializedChanged;
            if (objectToBind != null)
            {
                // The object is registered before the page loads, so scripts find it under
                // objectToBind.Name. The third argument registers it as an asynchronous binding.
                htmlControl.JavascriptObjectRepository.Register(objectToBind.Name, objectToBind, true);
            }
            htmlControl.LoadError += OnHtmlControlOnLoadError;
            htmlControl.ProxyAuthenticationFailed += () => onProxyAuthenticationFailed?.Invoke();
            // Credentials and user agent held in fields are copied now, including null values.
            htmlControl.SetProxyAuthentication(proxyUserName, proxyPassword);
            htmlControl.SetUserAgent(userAgent);
            htmlControl.RedirectHandler = redirectHandler;
            
            // Without a custom context, the control uses the global one set up by CefInitializer.
            if (requestContext != null)
            {
               htmlControl.RequestContext = requestContext;
            }

            if (enableDevTools) {
                htmlControl.KeyboardHandler = new DevToolsKeyboardHandler(htmlControl);
            }

            // Height is fixed when the host is created. Calling Height later does not resize it.
            htmlControlHost = new System.Windows.Forms.Integration.ElementHost
            {
                BackColor = System.Drawing.Color.White,
                Child = htmlControl,
                Height = height
            };

            // The WinForms host of the browser is hosted in the Eto form as a native control.
            return new Eto.Forms.NativeControlHost(htmlControlHost);
        }

        private void OnHtmlControlOnIsBrowserInitializedChanged(object sender, DependencyPropertyChangedEventArgs args)
        {
            // Acts only on the change to initialized. url holds the latest value given to the
            // constructor or to Load, so a Load made earlier is kept.
            if ((bool)args.NewValue)
            {
                if (enableDevTools)
                {
                    htmlControl.ShowDevTools();
                }

                htmlControl.Load(url);
            }
        }

        private void OnHtmlControlOnLoadError(object s, LoadErrorEventArgs e)
        {
            var processedUrl = this.urlCensor.CensorParameters(e.FailedUrl);
            logger.Log(LogLevel.Error, $"OnHtmlControlOnLoadError. error = '{e.ErrorText}' code = {e.ErrorCode} url = {processedUrl}");

            if (e.ErrorCode == CefErrorCode.Aborted)
            {
                // Do nothing. Page load was aborted.
                return;
            }
            // Any other failure runs the error action, for example loading the page given to
            // OnLoadErrorGoTo.
            onLoadError?.Invoke();
        }

        internal override void UpdateControl(IUIFrameworkControlInner propertiesControl,
                                            Eto.Forms.Control control,
                                            FormElement oldElement)
        {
        }

        public WebViewSpec SetProxyAuthentication(string userName, SecureString password)
        {
            proxyUserName = userName;
            proxyPassword = password;
            // If the control already exists, the new values reach its request handler at once.
            // Otherwise CreateControl applies them.
            htmlControl?.SetProxyAuthentication(proxyUserName, proxyPassword);
            return this;
        }

        public WebViewSpec SetUserAgent(string customUserAgent)
        {
            userAgent = customUserAgent;
            htmlControl?.SetUserAgent(customUserAgent);
            return this;
        }

        public void Load(string _url)
        {
            url = _url;
            // Before the control exists, only the stored URL changes, and it is loaded once the
            // browser initializes.
            htmlControl?.Load(url);
        }

        public WebViewSpec BindJsObject(IJsObject _objectToBind)
        {
            objectToBind = _objectToBind;
            return this;
        }

        public WebViewSpec Height(int _height)
        {
            height = _height;
            return this;
        }

        public WebViewSpec OnLoadErrorGoTo(string errorUrl)
        {
            // The lambda reads htmlControl only when an error occurs, so OnLoadErrorGoTo can be
            // called before the control is created.
            onLoadError = () => htmlControl?.Load(errorUrl);
            return this;
        }

        public WebViewSpec OnProxyAuthenticationFailed(System.Action action)
        {
            onProxyAuthenticationFailed = action;
            return this;
        }

        public WebViewSpec SetRedirectHandler(IRedirectHandler handler)
        {
            redirectHandler = handler;
            return this;
        }

        public WebViewSpec SetRequestContext(IEnumerable<ICefSchemeHandler> customSchemeHandlers)
        {
            // Creates a request context separate from the global one and registers every given
            // scheme handler on it. It is applied only if this is called before CreateControl.
            requestContext = new RequestContext(new RequestContextSettings { CachePath = "" });
            foreach (var schemeHandler in customSchemeHandlers)
            {
                requestContext.RegisterSchemeHandlerFactory(schemeHandler.SchemeName, "", new CustomSchemeHandlerFactory(schemeHandler));
            }
            return this;
        }
    }
}
