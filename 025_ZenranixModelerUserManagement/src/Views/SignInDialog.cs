/*
 * Shows sign-in as a web page inside a form and lets that page's script call back into the
 * application through a bound JsObject. The redirect handler owns the AuthorizeContext, and every
 * value taken from it is read through it each time: the URL to load, the offline fallback URL, the
 * user agent and the Result exposed to the page. The constructor builds the JsObject first.
 * CollectControls then sets its Cancel, creates the web view and stores the form, which Close and
 * Cancel later commit or cancel. A reload requested by the page refreshes the context, recomputes
 * Result, reapplies proxy credentials and loads the URL again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Eto.Forms;
using Zenranix.Common;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.UIFramework.WebView;
using IRedirectHandler = Zenranix.Modeler.UIFramework.WebView.IRedirectHandler;
using WebViewSpec = Zenranix.Modeler.UIFramework.WebView.WebViewSpec;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.UserManagement.Views
{
    class SignInDialog : DefaultFormSpec, ISignInWindow
    {
        /// <summary>
        /// Fractions of the application window size. With an application 2000 wide and 1000 high,
        /// the dialog asks for a width of 1800 (before DPI unscaling) and a web view height of 800.
        /// </summary>
        private const double WIDTH_FACTOR = 0.9;
        private const double HEIGHT_FACTOR = 0.8;

        private readonly IApplicationManager applicationManager;
        private readonly IModelerSettingsManager modelerSettingsManager;
        private readonly IProxySettingsDialogFactory proxySettingsDialogFactory;
        private readonly IUrlOpener urlOpener;
        private readonly IEnumerable<ICefSchemeHandler> customSchemeHandlers;
        private readonly AuthorizeRedirectHandler authorizeRedirectHandler;
        private readonly Action onClosed;

        private JsObject objectToBind;
        private WebViewSpec webView;
        private IUIFrameworkForm form;

        /// <summary>
        /// Both properties go through the redirect handler on every read, so after a reload they
        /// see the refreshed context without any field here being updated.
        /// </summary>
        private AuthorizeContext AuthorizeContext => authorizeRedirectHandler.AuthorizeContext;
        private SsoRetrieveContext RetrieveContext => AuthorizeContext.RetrieveContext;

        internal SignInDialog(
            IApplicationManager applicationManager,
            IModelerSettingsManager modelerSettingsManager,
            IProxySettingsDialogFactory proxySettingsDialogFactory,
            IUrlOpener urlOpener,
            IEnumerable<ICefSchemeHandler> customSchemeHandlers,
            AuthorizeRedirectHandler authorizeRedirectHandler,
            Action onClosed)
        {
            this.applicationManager = applicationManager;
            this.modelerSettingsManager = modelerSettingsManager;
            this.proxySettingsDialogFactory = proxySettingsDialogFactory;
            this.urlOpener = urlOpener;
            this.customSchemeHandlers = customSchemeHandlers;
            this.authorizeRedirectHandler = authorizeRedirectHandler;
            this.onClosed = onClosed;
            BuildJsObject();
        }

        public override string Title => "Sign in to Zenranix Studio Pro";

        /// <summary>
        /// The scaled product is converted back to unscaled units: 2000 × 0.9 = 1800 is cast to int
        /// and then passed to DpiUtil.Unscale.
        /// </summary>
        public override int Width => Theming.DpiUtil.Unscale((int)(applicationManager.Width * WIDTH_FACTOR));

        private string UserName => modelerSettingsManager.Settings.ProxyUserName;

        /// <summary>
        /// Decrypted from settings on every read, so a password saved in the proxy dialog is picked
        /// up by the next reload.
        /// </summary>
        private System.Security.SecureString Password => CredentialProtection.DecryptToSecureString(modelerSettingsManager.Settings.EncryptedProxyPassword);

        private void BuildJsObject()
        {
            objectToBind = new JsObject(proxySettingsDialogFactory, urlOpener, modelerSettingsManager);
            // Runs when the page calls Reload, or after proxy settings are saved. The context is
            // refreshed before Result and the credentials are read, and the load is posted to the
            // UI thread because it follows an await. It uses webView, so it relies on
            // CollectControls having run.
            objectToBind.ReloadRequested += async () =>
            {
                await authorizeRedirectHandler.ReloadAsync();
                objectToBind.Result = GetResultFromContext();
                webView.SetProxyAuthentication(UserName, Password);
                Application.Instance.AsyncInvoke(() => webView.Load(AuthorizeContext.Url));
            };
        }

        private Result GetResultFromContext()
        {
            // Failure only when no authorize request was produced and the context is neither
            // offline nor waiting for proxy credentials. For example, an offline context with no
            // request still yields Success.
            if (RetrieveContext.AuthorizeRequest == null && !RetrieveContext.IsOffline && !RetrieveContext.IsProxyAuthenticationRequired)
            {
                return Result.Failure(RetrieveContext.Exception, RetrieveContext.ErrorMessage);
            }
            return Result.Success();
        }

        public bool ShowDialog()
        {
            return DialogUtils.ShowDialog(this);
        }

        public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
        {
            // Kept for Close and Cancel. They use null-conditional calls because the form is only
            // known once this method has run.
            form = uiForm;
            // Lets the page's WorkOffline end the dialog through Cancel.
            objectToBind.Cancel = Cancel;
            objectToBind.Result = GetResultFromContext();
            var height = (int) (applicationManager.Height * HEIGHT_FACTOR);
            // If loading the authorize URL fails, the view goes to the offline SSO URL. The
            // redirect handler and the custom scheme handlers are attached to this view.
            webView = grp.AddWebView(AuthorizeContext.Url)
                .BindJsObject(objectToBind)
                .Margin(0)
                .Height(height)
                .OnLoadErrorGoTo(this.AuthorizeContext.OfflineSsoUrl)
                .SetProxyAuthentication(UserName, Password)
                .SetUserAgent(this.RetrieveContext.UserAgent)
                .OnProxyAuthenticationFailed(() => Dialogs.Info("Proxy authentication failed. Please check your user name and password and try again."))
                .SetRedirectHandler(authorizeRedirectHandler)
                .SetRequestContext(customSchemeHandlers);
        }

        public void Close()
        {
            form?.Commit();
        }

        public void Cancel()
        {
            form?.Cancel();
        }

        public override IEnumerable<ButtonSpec> GetButtons(IUIFrameworkForm uiForm)
        {
            // No form buttons. The dialog ends through the page via the bound object, or through
            // callers of Close and Cancel.
            return Enumerable.Empty<FormButtonSpec>();
        }

        public override void OnClosed()
        {
            onClosed();
        }

        /// <summary>
        /// Object handed to the web view, whose public members page script can call. Members marked
        /// UsedImplicitly are reached from the page rather than from C# here. The exception is
        /// Reload, which OpenProxySettings also calls.
        /// </summary>
        private class JsObject : IJsObject
        {
            private readonly IProxySettingsDialogFactory proxySettingsDialogFactory;
            private readonly IUrlOpener urlOpener;
            private readonly IModelerSettingsManager modelerSettingsManager;
            /// <summary>
            /// Assigned in CollectControls; WorkOffline relies on that having happened.
            /// </summary>
            public Action Cancel { private get; set; }
            public event Action ReloadRequested;
            public string Name { get; }


            public JsObject(
                IProxySettingsDialogFactory proxySettingsDialogFactory,
                IUrlOpener urlOpener,
                IModelerSettingsManager modelerSettingsManager)
            {
                // The name the object is bound under for the page.
                Name = "modeler";
                this.proxySettingsDialogFactory = proxySettingsDialogFactory;
                this.urlOpener = urlOpener;
                this.modelerSettingsManager = modelerSettingsManager;
            }

            [UsedImplicitly]
            public Result Result { get; set; }

            [UsedImplicitly]
            public void ClearFirstTimeUserFlag()
            {
                modelerSettingsManager.Settings.IsFirstTimeUser = false;
            }

            [UsedImplicitly]
            public void WorkOffline()
            {
                Cancel();
            }

            [UsedImplicitly]
            public void OpenProxySettings()
            {
                var dialog = this.proxySettingsDialogFactory.CreateDialog();
                if (DialogUtils.ShowDialog(dialog))
                {
                    // Reloads only when the proxy dialog returns true, so cancelling that dialog
                    // leaves the page as it is.
                    Reload();
                }
            }

            [UsedImplicitly]
            public void Reload()
            {
                // Does nothing if no handler is attached. SignInDialog attaches its reload handler
                // in BuildJsObject.
                ReloadRequested?.Invoke();                
            }

            [UsedImplicitly]
            public void ShowError()
            {
                Utility.ResultUtil.ShowErrorDialog(Result);
            }

            [UsedImplicitly]
            public void ContactSupport()
            {
                urlOpener.OpenUrlWithModelerQuery("https://support.vendor.example");
            }
        }
    }
}
