/*
 * Deserialization target for a token endpoint reply. The three tokens go through
 * SecureStringJsonConverter into SecureString, while the expiry and the two error fields stay
 * plain strings.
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
