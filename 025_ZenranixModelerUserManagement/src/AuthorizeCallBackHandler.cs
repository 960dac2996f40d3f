/*
 * Processes the browser's redirect back from sign-in. It checks the callback URL and its scheme,
 * requires code and state and a matching state, then exchanges the code for tokens through the
 * token retriever. The returned string is the page to show next. Null means the URL is not a
 * callback for this sign-in. The failure page means the callback was malformed or the exchange
 * failed. The success page follows a stored token set. Failures are reported through
 * AuthorizeCallBackFailed with an error and a description, and success through
 * AuthorizeCallBackSucceeded.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Zenranix.Common.Util;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;

namespace Zenranix.Modeler.UserManagement {

	[Service]
	internal class AuthorizeCallBackHandler : IAuthorizeCallBackHandler {

		private static readonly ILogger logger = LogManager.GetCurrentClassLogger();

		private readonly IContextCreator contextCreator;
		private readonly IAuthorizeRequestCreator authorizeRequestCreator;
		private readonly IAuthenticationTokensRetriever authenticationTokensRetriever;
		private readonly ISignInManager signInManager;
		private readonly IAnalyticsEventManager analyticsEventManager;

		private const string STATE = "state";
		private const string CODE = "code";

		public event Action<string, string> AuthorizeCallBackFailed;
		public event Action AuthorizeCallBackSucceeded;

		public AuthorizeCallBackHandler(IContextCreator contextCreator, IAuthorizeRequestCreator authorizeRequestCreator, IAuthenticationTokensRetriever authenticationTokensRetriever, ISignInManager signInManager, IAnalyticsEventManager analyticsEventManager) {
			this.contextCreator = contextCreator;
			this.authorizeRequestCreator = authorizeRequestCreator;
			this.authenticationTokensRetriever = authenticationTokensRetriever;
			this.signInManager = signInManager;
			this.analyticsEventManager = analyticsEventManager;
		}

		/// <summary>
		/// Builds a fresh context, which may fetch the OpenID configuration, and binds it with this
		/// handler into a redirect handler, so each sign-in attempt carries its own state and code
		/// verifier.
		/// </summary>
		public async Task<AuthorizeRedirectHandler> CreateAuthorizeRedirectHandlerAsync() {
			AuthorizeContext authorizeContext  = await contextCreator.CreateAuthorizeContextAsync().ConfigureAwait(false);
			return new AuthorizeRedirectHandler(this, contextCreator, authorizeContext);
		}

		public string Handle(AuthorizeContext authorizeContext, string callBackUrl) {
			if (!Uri.TryCreate(callBackUrl, UriKind.Absolute, out var uri)) {
				return null;
			}

			// Validate the scheme
			if (!StringUtil.EqualsIgnoreCase(uri.Scheme, authorizeRequestCreator.CallBackScheme)) {
				return null;
			}

			var query = System.Web.HttpUtility.ParseQueryString(uri.Query);
			// A missing code or state counts as an error redirect: the provider's error and
			// error_description values, if present, are reported before the failure page is
			// returned.
			if (!ValidateQueryParams(query)) {
				HandleError(query);
				return authorizeContext.SsoRedirectFailureUrl;
			}

			// Return early if the state doesn't match
			if (query[STATE] != authorizeContext.RetrieveContext.State) {
				return null;
			}

			LoggerUtil.Debug(logger, "Getting SSO tokens...");

			// The code is stored on the retrieve context, which is the object handed to the token
			// retriever next.
			authorizeContext.RetrieveContext.Code = query[CODE];

			if (authenticationTokensRetriever.RetrieveAndStoreTokens(authorizeContext.RetrieveContext)) {
				LoggerUtil.Debug(logger, "Getting SSO tokens succeeded, raising UserSignedIn event.");
				// Runs only after the tokens were stored, then analytics and the success event
				// follow in that order.
				signInManager.OnUserSignedIn();
				analyticsEventManager.SendEvent(() => new SignInAnalyticsEvent());

				AuthorizeCallBackSucceeded?.Invoke();
			}
			else {
				// A failed exchange returns the failure page URL; ErrorMessage carries the reason.
				AuthorizeCallBackFailed?.Invoke(authorizeContext.RetrieveContext.ErrorMessage, "");
				return authorizeContext.SsoRedirectFailureUrl;
			}

			return authorizeContext.SsoRedirectSuccessUrl;
		}

		private static bool ValidateQueryParams(System.Collections.Specialized.NameValueCollection queryDictionary) {
			var allKeys = queryDictionary.AllKeys;
			// Keys are matched case-sensitively, so a query with "Code" or "STATE" fails
			// validation.
			return allKeys.Contains(CODE) && allKeys.Contains(STATE);
		}

		private void HandleError(System.Collections.Specialized.NameValueCollection queryDictionary) {
			var error = GetValue("error", queryDictionary, "Malformed authorization redirect.");
			var errorDescription = GetValue("error_description", queryDictionary, "");

			AuthorizeCallBackFailed?.Invoke(error, errorDescription);
		}

		private static string GetValue(string key, System.Collections.Specialized.NameValueCollection collection, string defaultValue) {
			// An absent key yields the default; a key repeated in the query yields its values
			// joined with commas.
			return collection.AllKeys.Contains(key) ? collection[key] : defaultValue;
		}
	}

}
