/*
 * Signs the user in either silently, by refreshing stored tokens, or through a modal form whose
 * redirect handler raises success or failure. On success the tokens are retrieved and stored, the
 * sign-in manager is notified, the form is closed and an analytics event is sent. On failure an
 * info dialog is shown and the form is closed. Dialog and form work in both handlers is run
 * through the GUI thread executor.
 */
using System;
using System.Threading.Tasks;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;
using Zenranix.Modeler.WebServer;

namespace Zenranix.Modeler.UserManagement
{
    [Service]
    internal class SignInUI : ISignInUI
    {
        private static readonly ILogger logger = LogManager.GetCurrentClassLogger();

        private readonly ISignInManager signInManager;
        private readonly ISignInFormFactory signInFormFactory;
        private readonly IGuiThreadExecutor guiThreadExecutor;
        private readonly IDialogs dialogs;
        private readonly ISsoContextCreator ssoContextCreator;
        private readonly IAuthenticationTokensRetriever authenticationTokensRetriever;
        private readonly IAuthenticationTokensRefresher authenticationTokensRefresher;
        private readonly IAnalyticsEventManager analyticsEventManager;
        private readonly IModelerWebServer modelerWebServer;

        /// <summary>
        /// The form currently shown; the callbacks close it, and each ShowSignInForm call replaces
        /// it.
        /// </summary>
        private ISignInForm form;

        public SignInUI(
            ISignInManager signInManager,
            ISignInFormFactory signInFormFactory,
            IGuiThreadExecutor guiThreadExecutor,
            IDialogs dialogs,
            ISsoContextCreator ssoContextCreator,
            IAuthenticationTokensRetriever authenticationTokensRetriever,
            IAuthenticationTokensRefresher authenticationTokensRefresher,
            IAnalyticsEventManager analyticsEventManager,
            IModelerWebServer modelerWebServer)
        {
            this.signInManager = signInManager;
            this.signInFormFactory = signInFormFactory;
            this.guiThreadExecutor = guiThreadExecutor;
            this.dialogs = dialogs;
            this.ssoContextCreator = ssoContextCreator;
            this.authenticationTokensRetriever = authenticationTokensRetriever;
            this.authenticationTokensRefresher = authenticationTokensRefresher;
            this.analyticsEventManager = analyticsEventManager;
            this.modelerWebServer = modelerWebServer;
        }

        /// <summary>
        /// The sign-in manager is notified only when the refresh returns true. Because of
        /// ConfigureAwait(false), that notification may run off the calling thread.
        /// </summary>
        public async Task<bool> SignInUsingStoredTokensAsync()
        {
            var result = await authenticationTokensRefresher.RefreshAsync()
                .ConfigureAwait(false);

            if (result)
            {
                signInManager.OnUserSignedIn();
            }

            return result;
        }

        public void ShowSignInForm()
        {
            // Handlers are attached before the form is shown and detached once ShowDialog returns,
            // so the per-form handler keeps no reference to this service afterwards.
            form = SignInForm();
            form.AuthorizeRedirectHandler.AuthorizeCallbackSucceeded += OnAuthorizeCallbackSucceeded;
            form.AuthorizeRedirectHandler.AuthorizeCallbackFailed += OnAuthorizeCallbackFailed;

            form.ShowDialog();

            form.AuthorizeRedirectHandler.AuthorizeCallbackSucceeded -= OnAuthorizeCallbackSucceeded;
            form.AuthorizeRedirectHandler.AuthorizeCallbackFailed -= OnAuthorizeCallbackFailed;
        }

        private ISignInForm SignInForm()
        {
            // Each form gets its own redirect handler, built from the web server and the context
            // creator.
            var authorizeRedirectHandler = new AuthorizeRedirectHandler(modelerWebServer, ssoContextCreator);
            return signInFormFactory.CreateForm(authorizeRedirectHandler);
        }

        /// <summary>
        /// Logs, then shows the error and closes the form on the GUI thread. It is also used when
        /// token retrieval fails after a successful callback.
        /// </summary>
        private void OnAuthorizeCallbackFailed(string errorMessage, string errorDetails)
        {
            logger.Log(LogLevel.Debug, $"OnAuthorizeCallbackFailed. errorMessage = {errorMessage} errorDetails = {errorDetails}");

            guiThreadExecutor.Execute(() =>
            {
                dialogs.Info(errorMessage, errorDetails);
                form.Close();
            });
        }

        private void OnAuthorizeCallbackSucceeded(SsoRetrieveContext ssoRetrieveContext)
        {
            logger.Log(LogLevel.Debug, "OnAuthorizeCallbackSucceeded");

            // Tokens are retrieved on the thread that raised the callback, before any switch to
            // the GUI thread.
            if (authenticationTokensRetriever.RetrieveAndStoreTokens(ssoRetrieveContext))
            {
                guiThreadExecutor.Execute(() =>
                {
                    signInManager.OnUserSignedIn();
                    form.Close();

                    analyticsEventManager.SendEvent(() => new SignInAnalyticsEvent());
                });
            }
            else
            {
                // A retrieval failure reports the context's error message with empty details.
                OnAuthorizeCallbackFailed(ssoRetrieveContext.ErrorMessage, "");
            }
        }
    }
}
