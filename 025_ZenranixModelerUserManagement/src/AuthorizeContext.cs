/*
 * Holds one sign-in attempt's retrieve context and chooses the page to show. That is the authorize
 * request URL when one was built, the offline page when the configuration was unreachable or
 * needed proxy authentication, and otherwise the error page.
 */
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.UserManagement {
	internal class AuthorizeContext {
		public SsoRetrieveContext RetrieveContext { get; set; }

		public string Url {
			get {
				if (ResultFromRetrieveContext.Failed) {
					return ErrorUrl;
				}

				if (RetrieveContext.AuthorizeRequest != null) {
					return RetrieveContext.AuthorizeRequest.Url;
				}

				if (RetrieveContext.IsOffline || RetrieveContext.IsProxyAuthenticationRequired) {
					return OfflineSsoUrl;
				}

				return ErrorUrl;
			}
		}

		public SignInErrorState? ErrorState { get; internal set; }

		public string OfflineSsoUrl => "sso://Resources/OfflineSso.html";
		public string ErrorUrl => "sso://Resources/Error.html";
		public string SsoRedirectFailureUrl => "sso://Resources/SsoRedirectFailure.html";
		public string SsoRedirectSuccessUrl => "sso://Resources/SsoRedirectSuccess.html";

		/// <summary>
		/// Failure exactly when no authorize request exists and neither the offline nor the proxy
		/// flag is set; it carries the exception and message recorded on the retrieve context.
		/// </summary>
		public Result ResultFromRetrieveContext {
			get {
				if (RetrieveContext.AuthorizeRequest == null &&
					!RetrieveContext.IsOffline &&
					!RetrieveContext.IsProxyAuthenticationRequired) {
					return Result.Failure(RetrieveContext.Exception,RetrieveContext.ErrorMessage);
				}

				return Result.Success();
			}
		}
	}
}
