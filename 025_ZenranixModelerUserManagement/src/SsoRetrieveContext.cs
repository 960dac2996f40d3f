/*
 * State for one interactive sign-in. Besides the shared fields it holds the authorize request, the
 * state value and code verifier the creator generated, an exception from a failed initialization,
 * and a Code value the creator leaves unset.
 */
using System;

namespace Zenranix.Modeler.UserManagement
{
    public class SsoRetrieveContext : ISsoContext
    {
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
