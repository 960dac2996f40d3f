/*
 * Turns strings into Base64 text protected with the Windows data protection API under the current
 * user's scope, and back again. Encrypt encodes the text as UTF-8, protects the bytes and
 * Base64-encodes the result, and Decrypt reverses those steps. The static methods do the work and
 * the IDataProtector members forward to them, so injected and static callers get the same results.
 * Data protected here can only be unprotected under the same user account with the same entropy
 * array.
 */
using System;
using System.Security;
using System.Security.Cryptography;
using System.Text;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Security;

namespace Zenranix.Modeler.UserManagement
{
    [Service]
    public class CredentialProtection : IDataProtector
    {
        private static readonly byte[] aditionalEntropy = { 0, 0, 0 };

        public static string Encrypt([NotNull] string original)
        {
            var bytes = Encoding.UTF8.GetBytes(original);
            var protectedBytes = Protect(bytes);

            return Convert.ToBase64String(protectedBytes);
        }

        public static string Encrypt([NotNull] SecureString original)
        {
            return Encrypt(SecureStringUtil.ToUnsecuredString(original));
        }

        public static string Decrypt([NotNull] string encryptedBase64)
        {
            // Null or empty input returns an empty string without calling the protection API.
            // Malformed Base64 throws FormatException, and a failed unprotect throws
            // CryptographicException.
            if (string.IsNullOrEmpty(encryptedBase64))
            {
                return "";
            }
            var encryptedValue = Convert.FromBase64String(encryptedBase64);
            var decryptedValue = Unprotect(encryptedValue);

            return Encoding.UTF8.GetString(decryptedValue);
        }

        public static SecureString DecryptToSecureString([NotNull] string encryptedBase64)
        {
            return SecureStringUtil.ToSecureString(encryptedBase64 == "" ? "" : Decrypt(encryptedBase64));
        }

        string IDataProtector.Encrypt(string original) => Encrypt(original);
        string IDataProtector.Encrypt(SecureString original) => Encrypt(original);
        string IDataProtector.Decrypt(string encryptedBase64) => Decrypt(encryptedBase64);
        SecureString IDataProtector.DecryptToSecureString(string encryptedBase64) => DecryptToSecureString(encryptedBase64);

        private static byte[] Protect(byte[] data)
        {
            return ProtectedData.Protect(data, aditionalEntropy, DataProtectionScope.CurrentUser);
        }

        private static byte[] Unprotect(byte[] data)
        {
            return ProtectedData.Unprotect(data, aditionalEntropy, DataProtectionScope.CurrentUser);
        }
    }
}
