/*
 * Fields shared by both SSO context kinds: client settings plus the offline, proxy and error
 * outcome of fetching the OpenID configuration.
 */
namespace Zenranix.Modeler.UserManagement
{
    internal interface ISsoContext
    {
        string ClientId { get; set; }
        OpenIdConfig OpenIdConfig { get; set; }
        string ErrorMessage { get; set; }
        bool IsOffline { get; set; }
        bool IsProxyAuthenticationRequired { get; set; }
        string UserAgent { get; set; }
    }
}
