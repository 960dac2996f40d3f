/*
 * Token-context settings for a refresh: the client id, OpenID configuration, offline and proxy
 * flags, an error message and a user agent.
 */
namespace Zenranix.Modeler.UserManagement {
	internal class RefreshContext : ITokensContext {
		public string ClientId { get; set; }
		public OpenIdConfig OpenIdConfig { get; set; }
		public bool IsOffline { get; set; }
		public bool IsProxyAuthenticationRequired { get; set; }
		public string ErrorMessage { get; set; }
		public string UserAgent { get; set; }
	}
}
