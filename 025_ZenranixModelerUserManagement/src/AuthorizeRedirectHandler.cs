/*
 * Catches the browser's redirect back from sign-in and turns it into a success carrying the
 * authorization code, or a failure carrying the provider's error. The constructor chooses between
 * two modes. The public constructor builds an SsoRetrieveContext lazily and checks scheme, query
 * and state itself, raising AuthorizeCallbackSucceeded or AuthorizeCallbackFailed. The internal
 * constructor forwards every redirect to a call-back handler along with its AuthorizeContext. Url
 * gives the starting page: the authorize URL, an offline page or an error page. Handle returns a
 * replacement page URL, or null to let the redirect through unchanged.
 */
using System;
using System.Collections.Specialized;
using System.Linq;
using System.Web;

using Zenranix.Common.Util;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;
using Zenranix.Modeler.WebServer;

namespace Zenranix.Modeler.UserManagement
{
    public class AuthorizeRedirectHandler : IRedirectHandler, UIFramework.WebView.IRedirectHandler
    {
        private static readonly ILogger logger = LogManager.GetCurrentClassLogger();

        private readonly IModelerWebServer server;
        private readonly ISsoContextCreator ssoContextCreator;
        private readonly IAuthorizeCallBackHandler callBackHandler;
        private readonly IContextCreator contextCreator;

        private const string REDIRECT_SCHEME = "ssoredirect";
        private const string STATE = "state";
        private const string CODE = "code";

        /// <summary>
        /// Filled on the first read of SsoRetrieveContext or by Reload. Only the public constructor
        /// sets ssoContextCreator, which Reload needs.
        /// </summary>
        private SsoRetrieveContext _ssoRetrieveContext;

        public SsoRetrieveContext SsoRetrieveContext
        {
            get
            {
                // On the first read, Reload blocks until the context creator has finished.
                if (_ssoRetrieveContext == null)
                {
                    Reload();
                }

                return _ssoRetrieveContext;
            }
            private set => _ssoRetrieveContext = value;
        }

        /// <summary>
        /// Order matters here. A failed context gives the error page first. If there is an
        /// authorize request, its URL is used even when the context is also offline or behind a
        /// proxy. Only without one does the offline page apply.
        /// </summary>
        public string Url
        {
            get
            {
                if (ResultFromSsoRetrieveContext.Failed)
                {
                    return ErrorUrl;
                }

                if (this.SsoRetrieveContext.AuthorizeRequest != null)
                {
                    return this.SsoRetrieveContext.AuthorizeRequest.Url;
                }
                if (this.SsoRetrieveContext.IsOffline || this.SsoRetrieveContext.IsProxyAuthenticationRequired)
                {
                    return OfflineSsoUrl;
                }

                return ErrorUrl;
            }
        }

        /// <summary>
        /// Paths of the sign-in pages, resolved through the modeler web server.
        /// </summary>
        public string OfflineSsoUrl => server.GetUrl("/sso/OfflineSso.html");
        private string ErrorUrl => server.GetUrl("/sso/Error.html");
        private string SsoRedirectFailureUrl => server.GetUrl("/sso/SsoRedirectFailure.html");
        private string SsoRedirectSuccessUrl => server.GetUrl("/sso/SsoRedirectSuccess.html");

        /// <summary>
        /// Fails only when there is no authorize request and the context is neither offline nor
        /// waiting on proxy authentication. The failure carries the context's exception and error
        /// message. The offline and proxy cases count as success because Url has a page for each of
        /// them.
        /// </summary>
        public Result ResultFromSsoRetrieveContext
        {
            get
            {
                if (this.SsoRetrieveContext.AuthorizeRequest == null &&
                    this.SsoRetrieveContext.IsOffline == false &&
                    this.SsoRetrieveContext.IsProxyAuthenticationRequired == false)
                {
                    return Result.Failure(this.SsoRetrieveContext.Exception, this.SsoRetrieveContext.ErrorMessage);
                }

                return Result.Success();
            }
        }

        public AuthorizeRedirectHandler(IModelerWebServer server, ISsoContextCreator ssoContextCreator)
        {
            this.server = server;
            this.ssoContextCreator = ssoContextCreator;
        }

        /// <summary>
        /// The handler of the embedded sign-in dialog (Views.SignInDialog): the call back handler handles the redirects
        /// against the authorize context, which ReloadAsync makes anew.
        /// </summary>
        internal AuthorizeRedirectHandler(IAuthorizeCallBackHandler callBackHandler, IContextCreator contextCreator, AuthorizeContext authorizeContext)
        {
            this.callBackHandler = callBackHandler;
            this.contextCreator = contextCreator;
            AuthorizeContext = authorizeContext;
        }

        internal AuthorizeContext AuthorizeContext { get; private set; }

        /// <summary>
        /// Only the internal constructor sets contextCreator, so this applies to the
        /// call-back-handler mode alone.
        /// </summary>
        public async System.Threading.Tasks.Task ReloadAsync()
        {
            AuthorizeContext = await contextCreator.CreateAuthorizeContextAsync().ConfigureAwait(false);
        }

        public event Action<string, string> AuthorizeCallbackFailed;
        public event Action<SsoRetrieveContext> AuthorizeCallbackSucceeded;

        /// <summary>
        /// Blocks on the async creator through .Result, so any exception from it arrives wrapped in
        /// an AggregateException.
        /// </summary>
        public void Reload()
        {
            this.SsoRetrieveContext = ssoContextCreator.CreateRetrieveContextAsync().Result;
        }

        /// <returns>
        /// The url of a temporary page to redirect to.
        /// This is never the same Url than the redirectUrl that was the parameter.
        /// </returns>
        public string Handle(string redirectUrl)
        {
            // In the internal mode the call-back handler decides everything, including the
            // returned URL.
            if (callBackHandler != null)
            {
                return callBackHandler.Handle(AuthorizeContext, redirectUrl);
            }

            // Null means the redirect is not a sign-in callback. A non-absolute URL or a different
            // scheme passes through unchanged in the web view.
            if (!Uri.TryCreate(redirectUrl, UriKind.Absolute, out var uri))
            {
                return null;
            }

            if (!StringUtil.EqualsIgnoreCase(uri.Scheme, REDIRECT_SCHEME))
            {
                return null;
            }

            // Example: a callback with the query ?code=abc&state=xyz parses to code=abc and
            // state=xyz. A query without both keys, such as ?error=access_denied, leads to the
            // failure page.
            var queryDictionary = HttpUtility.ParseQueryString(uri.Query);

            if (!ValidateQueryParams(queryDictionary))
            {
                HandleError(queryDictionary);
                return SsoRedirectFailureUrl;
            }

            // A state that differs from the one sent with the authorize request returns null, so
            // the redirect is not taken as this sign-in's answer. The comparison is ordinal and
            // case-sensitive.
            if (queryDictionary[STATE] != this.SsoRetrieveContext.State)
            {
                return null;
            }

            HandleSuccess(queryDictionary);
            return SsoRedirectSuccessUrl;
        }

        /// <summary>
        /// The web view's form of <see cref="Handle(string)"/>: a returned URL replaces the redirect,
        /// null leaves it as it is.
        /// </summary>
        void UIFramework.WebView.IRedirectHandler.Handle(ref string url)
        {
            var proceedWithRedirectionUrl = Handle(url);

            if (!string.IsNullOrEmpty(proceedWithRedirectionUrl))
            {
                url = proceedWithRedirectionUrl;
            }
        }

        /// <summary>
        /// Sets the code on the shared retrieve context before raising the event, so subscribers
        /// receive a context ready for the code exchange.
        /// </summary>
        private void HandleSuccess(NameValueCollection queryDictionary)
        {
            this.SsoRetrieveContext.Code = queryDictionary[CODE];
            AuthorizeCallbackSucceeded?.Invoke(this.SsoRetrieveContext);
        }

        /// <summary>
        /// Both keys must be present, though their values may be empty. An OAuth error redirect
        /// carries no code, so it fails here and HandleError reports it.
        /// </summary>
        private static bool ValidateQueryParams(NameValueCollection queryDictionary)
        {
            var keys = queryDictionary.AllKeys;
            return keys.Contains(CODE) && keys.Contains(STATE);
        }

        /// <summary>
        /// A missing error gives a generic message and a missing description gives an empty string.
        /// Both are logged and then passed to AuthorizeCallbackFailed subscribers.
        /// </summary>
        private void HandleError(NameValueCollection queryDictionary)
        {
            var error = GetValue("error", queryDictionary, "Malformed authorization redirect.");
            var errorDescription = GetValue("error_description", queryDictionary, "");

            LoggerUtil.Error(logger, error + Environment.NewLine + errorDescription);
            AuthorizeCallbackFailed?.Invoke(error, errorDescription);
        }

        /// <summary>
        /// Returns the default only when the key is absent. A key present with an empty value
        /// returns that empty value.
        /// </summary>
        private static string GetValue(string key, NameValueCollection collection, string defaultValue)
        {
            if (!collection.AllKeys.Contains(key))
            {
                return defaultValue;
            }

            return collection[key];
        }
    }
}
