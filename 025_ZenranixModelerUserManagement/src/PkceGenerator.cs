/*
 * Produces PKCE values: a fresh random code verifier and its S256 code challenge, both base64url
 * text.
 */
using System;
using System.Security.Cryptography;
using System.Text;

using Zenranix.Common;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.UserManagement
{
    [Service]
    internal class PkceGenerator : IPkceGenerator
    {
        private readonly IRandomByteGenerator randomByteGenerator;

        public PkceGenerator([NotNull] IRandomByteGenerator randomByteGenerator)
        {
            this.randomByteGenerator = randomByteGenerator ?? throw new ArgumentNullException(nameof(randomByteGenerator));
        }

        /// <summary>
        /// Each read draws 32 new random bytes, so two reads give different verifiers and the
        /// caller must keep the one it used. 32 bytes encode to 44 base64 characters, which becomes
        /// 43 once the single "=" is removed.
        /// </summary>
        public string CodeVerifier
        {
            get
            {
                var randomBytes = new byte[32];
                randomByteGenerator.GetBytes(randomBytes);
                return GetBase64Url(randomBytes);
            }
        }

        /// <summary>
        /// Takes the SHA-256 of the verifier's UTF-8 bytes. The 32-byte hash again encodes to 43
        /// characters.
        /// </summary>
        public string GetCodeChallenge(string codeVerifier)
        {
            return GetBase64Url(GetSha256Hash(System.Text.Encoding.UTF8.GetBytes(codeVerifier)));
        }

        /// <summary>
        /// Turns standard base64 into base64url: "+" becomes "-", "/" becomes "_", and padding is
        /// removed.
        /// </summary>
        private static string GetBase64Url(byte[] randomBytes)
        {
            return Convert.ToBase64String(randomBytes)
                .Replace('+', '-')
                .Replace('/', '_')
                .Replace("=", "");
        }

        private static byte[] GetSha256Hash(byte[] bytes)
        {
            var sha256 = new SHA256Managed();
            return sha256.ComputeHash(bytes);
        }
    }
}
