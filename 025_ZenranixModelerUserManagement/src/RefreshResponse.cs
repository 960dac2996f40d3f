/*
 * JSON shape of a token refresh reply: both tokens are read through a custom converter into secure
 * strings, while the expiry and the error fields stay plain strings.
 */
using System.Security;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Newtonsoft.Json;

namespace Zenranix.Modeler.UserManagement
{
    public class RefreshResponse
    {
        private string _errorDescription;

        [JsonConverter(typeof(SecureStringJsonConverter))] public SecureString AccessToken { get; set; }

        [JsonConverter(typeof(SecureStringJsonConverter))] public SecureString IdToken { get; set; }

        public string ExpiresIn { get; set; }

        public string Error { get; set; }

        public string ErrorDescription
        {
            get => _errorDescription;
            // The setter has no visible callers; the attribute marks it as used implicitly, as by
            // JSON deserialization.
            [UsedImplicitly] set => _errorDescription = value;
        }
    }
}
