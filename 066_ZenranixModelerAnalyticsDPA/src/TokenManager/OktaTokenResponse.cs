/*
 * Token response fields with an int lifetime; the token manager reads into its own nested class of
 * this name instead.
 */
namespace Zenranix.Modeler.Analytics.DPA.TokenManager
{
    internal class OktaTokenResponse
    {
        public string TokenType { get; set; }
        public int ExpiresIn { get; set; }
        public string AccessToken { get; set; }
        public string Scope { get; set; }

    }
}
