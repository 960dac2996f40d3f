/*
 * Context for refreshing tokens: client id, OpenID configuration and user agent, plus the offline,
 * proxy and error outcome of the configuration request.
 */
namespace Zenranix.Modeler.UserManagement
{
    public class SsoRefreshContext : ISsoContext
    {
        public string ClientId { get; set; }
        public OpenIdConfig OpenIdConfig { get; set; }
        public bool IsOffline { get; set; }
        public bool IsProxyAuthenticationRequired { get; set; }
        public string ErrorMessage { get; set; }
        public string UserAgent { get; set; }
    }
}
