/*
 * Token-context data for retrieving tokens: besides the client id, configuration, flags, error
 * message and user agent, it holds the authorize request, state, code verifier, authorization code
 * and any exception.
 */
using System;

namespace Zenranix.Modeler.UserManagement {
	internal class RetrieveContext : ITokensContext {
		public string ClientId { get; set; }
		public OpenIdConfig OpenIdConfig { get; set; }
		public AuthorizeRequest AuthorizeRequest { get; set; }
		public string State { get; set; }
		public string CodeVerifier { get; set; }
		public bool IsOffline { get; set; }
		public bool IsProxyAuthenticationRequired { get; set; }
		public string ErrorMessage { get; set; }
		public Exception Exception { get; set; }
		public string Code { get; set; }
		public string UserAgent { get; set; }
	}
}
