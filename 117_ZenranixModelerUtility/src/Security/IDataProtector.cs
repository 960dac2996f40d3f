using System.Security;

namespace Zenranix.Modeler.Utility.Security
{
    /// <summary>
    /// An implementation of this interface responsible for secure data protection
    /// </summary>
    public interface IDataProtector
    {
        /// <summary>
        /// Encrypts the given string use win32 apis, the output encrypted base64 string can be stored safely in file system
        /// </summary>
        /// <param name="original">The original plain content to be encrypted</param>
        /// <returns>The encrypted string</returns>
        string Encrypt(string original);

	    /// <summary>
	    /// Encrypts the given string using win32 apis, the output encrypted base64 string can be stored safely in file system
	    /// </summary>
	    /// <param name="original">The original plain content to be encrypted</param>
	    /// <returns>The encrypted string</returns>
	    string Encrypt(SecureString original);

        /// <summary>
        /// Decrypts the given encrypted base64 string to plain text use win32 apis
        /// </summary>
        /// <param name="encryptedBase64">The encrypted base64 string to be decrypted</param>
        /// <returns>The decrypted string</returns>
        string Decrypt(string encryptedBase64);

        /// <summary>
        /// Decrypts the given encrypted base64 string use win32 apis
        /// </summary>
        /// <param name="encryptedBase64">The encrypted base64 string to be decrypted</param>
        /// <returns>The decrypted string in secure string buffer</returns>
        SecureString DecryptToSecureString(string encryptedBase64);

    }
}
