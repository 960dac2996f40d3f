/*
 * Deserialization target holding three tokens as SecureString through SecureStringJsonConverter,
 * plus expiry and error fields kept as plain strings. StoreCredentials takes expiresIn as an int,
 * so ExpiresIn must be converted before storing.
 */
using System.Security;
using Zenranix.Modeler.Utility;
using Newtonsoft.Json;

namespace Zenranix.Modeler.UserManagement
{
    public class TokenResponse
    {
        [JsonConverter(typeof(SecureStringJsonConverter))]
        public SecureString AccessToken { get; set; }
        [JsonConverter(typeof(SecureStringJsonConverter))]
        public SecureString RefreshToken { get; set; }
        [JsonConverter(typeof(SecureStringJsonConverter))]
        public SecureString IdToken { get; set; }
        public string ExpiresIn { get; set; }
        public string Error { get; set; }
        public string ErrorDescription { get; set; }
    }
}
