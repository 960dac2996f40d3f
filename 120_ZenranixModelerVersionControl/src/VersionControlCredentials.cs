using Zenranix.Modeler.Utility;
using System.Net;
using System.Security;

namespace Zenranix.Modeler.VersionControl
{
    /// <summary>
    /// Credentials used to authenticate against a remote MX Repository.
    /// </summary>
    public class VersionControlCredentials
    {
        /// <param name="credentials">Network credentials</param>
        public VersionControlCredentials( NetworkCredential credentials ) => Credentials = credentials;

        /// <param name="userName">Username</param>
        /// <param name="password">Password</param>
        public VersionControlCredentials( string userName, SecureString password )
            : this( new NetworkCredential( userName, password ) )
        {
        }

        /// <summary>
        /// Credentials without a password
        /// </summary>
        /// <param name="userName">Username</param>
        public VersionControlCredentials( string userName )
            : this( userName, SecureStringUtil.ToSecureString( string.Empty ) )
        {
        }

        /// <summary>
        /// Network credentials
        /// </summary>
        public NetworkCredential Credentials { get; }

        /// <summary>
        /// If true, then stores credentials for later use (if not already stored)
        /// </summary>
        public bool StoreCredentials { get; set; }

        /// <summary>
        /// Determines whether the different instance of VersionControlCredentials equals to current instance
        /// </summary>
        /// <param name="other">The VersionControlCredentials instance to compare with the current VersionControlCredentials instance</param>
        /// <returns>Returns true if the specified instance is not null, UserName is equal, and Secure Password is equal</returns>
        public bool IsEqualTo(VersionControlCredentials other)
        {
            // A null other is simply unequal. Credentials itself is dereferenced on both sides, so
            // it has to be non-null.
            if (other == null)
            {
                return false;
            }

            // Usernames are compared case-sensitively and ordinally. Passwords are compared
            // through SecureStringUtil, never as plain strings.
            return Credentials.UserName == other.Credentials.UserName && SecureStringUtil.IsEqualTo(Credentials.SecurePassword, other.Credentials.SecurePassword);
        }
    }
}
