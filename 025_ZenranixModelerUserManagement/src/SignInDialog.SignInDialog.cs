/*
 * Shows single sign-on in a modal web-view dialog and lets the loaded page call back into the
 * application. SignInDialogFactory holds the injected services and hands them to a new
 * SignInDialog on each CreateDialog call. The caller must set SsoRetrieveContext before the form
 * calls CollectControls, because both the start URL and the Result shown to the page are read from
 * it there. The page talks back through a JsObject: it can cancel, reload, open proxy settings,
 * show the error or clear the first-time flag. A reload recomputes Result and the URL from the
 * context and applies the proxy credentials again.
 */
using Zenranix.Common;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.UIFramework.WebView;
using IRedirectHandler = Zenranix.Modeler.UIFramework.WebView.IRedirectHandler;
using WebViewSpec = Zenranix.Modeler.UIFramework.WebView.WebViewSpec;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Main;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Zenranix.Modeler.UserManagement
{
    [Service]
    internal class SignInDialogFactory : ISignInDialogFactory
    {
        /// <summary>
        /// The AuthorizeRedirectHandler passed to CreateDialog is handed to the dialog as its
        /// IRedirectHandler, and customSchemeHandlers is passed on unchanged as the web view's
        /// request context.
        /// </summary>
        public SignInDialogFactory(
            IProxySettingsDialogFactory proxySettingsDialogFactory,
            IUrlOpener urlOpener,
            IApplicationManager applicationManager,
            IModelerSettingsManager modelerSettingsManager,
            IEnumerable<ICefSchemeHandler> customSchemeHandlers)
        {
            this.proxySettingsDialogFactory = proxySettingsDialogFactory;
            this.urlOpener = urlOpener;
            this.applicationManager = applicationManager;
            this.modelerSettingsManager = modelerSettingsManager;
            this.customSchemeHandlers = customSchemeHandlers;
        }

        public ISignInDialog CreateDialog(AuthorizeRedirectHandler authorizeRedirectHandler)
        {
            return new SignInDialog(
                applicationManager,
                modelerSettingsManager,
                proxySettingsDialogFactory,
                urlOpener,
                authorizeRedirectHandler,
                customSchemeHandlers);
        }

        private readonly IProxySettingsDialogFactory proxySettingsDialogFactory;
        private readonly IUrlOpener urlOpener;
        private readonly IApplicationManager applicationManager;
        private readonly IModelerSettingsManager modelerSettingsManager;
        private readonly IEnumerable<ICefSchemeHandler> customSchemeHandlers;
    }

    internal interface ISignInDialogFactory
    {
        ISignInDialog CreateDialog(AuthorizeRedirectHandler authorizeRedirectHandler);
    }

    /// <summary>
    /// Has no buttons, so the dialog ends through Close, Cancel or the page calling WorkOffline.
    /// </summary>
    internal class SignInDialog : DefaultFormSpec, ISignInDialog
    {
        internal SignInDialog(
            IApplicationManager applicationManager,
            IModelerSettingsManager modelerSettingsManager,
            IProxySettingsDialogFactory proxySettingsDialogFactory,
            IUrlOpener urlOpener,
            IRedirectHandler authorizeRedirectHandler,
            IEnumerable<ICefSchemeHandler> customSchemeHandlers)
        {
            this.applicationManager = applicationManager;
            this.modelerSettingsManager = modelerSettingsManager;
            this.proxySettingsDialogFactory = proxySettingsDialogFactory;
            this.urlOpener = urlOpener;
            this.authorizeRedirectHandler = authorizeRedirectHandler;
            this.customSchemeHandlers = customSchemeHandlers;
            // objectToBind is created here rather than in CollectControls, so it exists and its
            // reload handler is attached before the form is built.
            BuildJsObject();
        }

        public event Action ReloadRequested;

        public SsoRetrieveContext SsoRetrieveContext { private get; set; }

        public override string Title => "Sign in to Zenranix Studio Pro";

        /// <summary>
        /// Takes 90% of the application width before unscaling; for example, a width of 2000 gives
        /// 1800, which is then passed to DpiUtil.Unscale.
        /// </summary>
        public override int Width => DpiUtil.Unscale((int)(applicationManager.Width * 0.9));

        private string UserName => modelerSettingsManager.Settings.ProxyUserName;

        /// <summary>
        /// Decrypted again from settings on each read, so credentials changed in the proxy dialog
        /// take effect on the next reload.
        /// </summary>
        private System.Security.SecureString Password =>
            CredentialProtection.DecryptToSecureString(modelerSettingsManager.Settings.EncryptedProxyPassword);

        /// <summary>
        /// An authorize request wins over every other state, so a context that is both offline and
        /// has a request loads the request URL. The error page is used only when there is no
        /// request, the context is not offline and no proxy authentication is required.
        /// </summary>
        private string Url
        {
            get
            {
                if (SsoRetrieveContext.AuthorizeRequest != null)
                {
                    return SsoRetrieveContext.AuthorizeRequest.Url;
                }
                if (SsoRetrieveContext.IsOffline || SsoRetrieveContext.IsProxyAuthenticationRequired)
                {
                    return "sso://Resources/OfflineSso.html";
                }
                return "sso://Resources/Error.html";
            }
        }

        private void BuildJsObject()
        {
            objectToBind =
                new JsObject(
                    proxySettingsDialogFactory,
                    urlOpener,
                    modelerSettingsManager);
            // webView is assigned only in CollectControls, so this handler relies on the form
            // having been built before the page asks for a reload. Outer subscribers run first, so
            // a context they set during the event is the one Result and Url are recomputed from.
            objectToBind.ReloadRequested += () =>
            {
                ReloadRequested?.Invoke();
                objectToBind.Result = GetResultFromContext();
                webView.SetProxyAuthentication(UserName, Password);
                // Not sure why, but reload does not work properly in my tests
                webView.Load(Url);
            };
        }

        /// <summary>
        /// Mirrors the branches of Url: Result is a failure exactly when the error page is loaded,
        /// which lets ShowError on that page display the stored exception and message.
        /// </summary>
        private Result GetResultFromContext()
        {
            if (SsoRetrieveContext.AuthorizeRequest == null && !SsoRetrieveContext.IsOffline && !SsoRetrieveContext.IsProxyAuthenticationRequired)
            {
                return Result.Failure(SsoRetrieveContext.Exception, SsoRetrieveContext.ErrorMessage);
            }
            return Result.Success();
        }

        public bool ShowDialog()
        {
            return DialogUtils.ShowDialog(this);
        }

        public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
        {
            form = uiForm;
            // Cancel is passed to the JsObject here so that WorkOffline on the page cancels this
            // form; before this point the delegate is unset.
            objectToBind.Cancel = Cancel;
            objectToBind.Result = GetResultFromContext();
            // Height is 80% of the application height and, unlike Width, is not passed through
            // DpiUtil.Unscale; for example, 1000 gives 800.
            int height = (int)(applicationManager.Height * 0.8);
            webView = grp.AddWebView(Url)
                .BindJsObject(objectToBind)
                .Margin(0)
                .Height(height)
                .OnLoadErrorGoTo("sso://Resources/OfflineSso.html")
                .SetProxyAuthentication(UserName, Password)
                .SetUserAgent(SsoRetrieveContext.UserAgent)
                .OnProxyAuthenticationFailed(() => 
                        Dialogs.Info("Proxy authentication failed. Please check your user name and password and try again."))
                .SetRedirectHandler(authorizeRedirectHandler)
                .SetRequestContext(customSchemeHandlers);
        }

        /// <summary>
        /// The null-conditional calls make Close and Cancel do nothing before CollectControls has
        /// stored the form.
        /// </summary>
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
            return Enumerable.Empty<FormButtonSpec>();
        }

        /// <summary>
        /// Methods marked UsedImplicitly have no C# callers here and are called from the page's
        /// script.
        /// </summary>
        private class JsObject : IJsObject
        {
            public event Action ReloadRequested;

            public Action Cancel { private get; set; }

            public JsObject(
                IProxySettingsDialogFactory proxySettingsDialogFactory,
                IUrlOpener urlOpener,
                IModelerSettingsManager modelerSettingsManager)
            {
                this.proxySettingsDialogFactory = proxySettingsDialogFactory;
                this.urlOpener = urlOpener;
                this.modelerSettingsManager = modelerSettingsManager;
            }

            public string Name { get; } = "modeler";

            /// <summary>
            /// Set at build time and again on every reload from GetResultFromContext, so ShowError
            /// shows the state of the most recent context.
            /// </summary>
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
                // The page is reloaded only when the proxy dialog returns true; a dismissed dialog
                // leaves the current page as it is.
                if (DialogUtils.ShowDialog(proxySettingsDialogFactory.CreateDialog()))
                {
                    Reload();
                }
            }

            [UsedImplicitly]
            public void Reload()
            {
                ReloadRequested?.Invoke();
            }

            [UsedImplicitly]
            public void ShowError()
            {
                ResultUtil.ShowErrorDialog(Result);
            }

            [UsedImplicitly]
            public void ContactSupport()
            {
                // OpenUrlWithModelerQuery is given the support address, so the support page opens
                // through the URL opener instead of inside this web view.
                urlOpener.OpenUrlWithModelerQuery("https://support.zenranix.com");
            }

            private readonly IProxySettingsDialogFactory proxySettingsDialogFactory;
            private readonly IUrlOpener urlOpener;
            private readonly IModelerSettingsManager modelerSettingsManager;
        }

        private JsObject objectToBind;
        private WebViewSpec webView;
        private IUIFrameworkForm form;
        private readonly IApplicationManager applicationManager;
        private readonly IModelerSettingsManager modelerSettingsManager;
        private readonly IProxySettingsDialogFactory proxySettingsDialogFactory;
        private readonly IUrlOpener urlOpener;
        private readonly IRedirectHandler authorizeRedirectHandler;
        private readonly IEnumerable<ICefSchemeHandler> customSchemeHandlers;
    }

    /// <summary>
    /// Callers set the context, then call ShowDialog, and may call Close or Cancel to end the
    /// dialog from outside. They can listen to ReloadRequested to refresh the context before the
    /// page is loaded again.
    /// </summary>
    internal interface ISignInDialog
    {
        event Action ReloadRequested;
        SsoRetrieveContext SsoRetrieveContext { set; }

        bool ShowDialog();
        void Close();
        void Cancel();
    }
}
