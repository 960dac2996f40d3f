/*
 * Contract for shared token settings: client id, OpenID configuration, error text, offline, proxy
 * and user-agent state.
 */
namespace Zenranix.Modeler.UserManagement
{
	internal interface ITokensContext
	{
		string ClientId { get; set; }
		OpenIdConfig OpenIdConfig { get; set; }
		string ErrorMessage { get; set; }
		bool IsOffline { get; set; }
		bool IsProxyAuthenticationRequired { get; set; }
		string UserAgent { get; set; }
	}
}
