/*
 * Wraps a NetworkCredential with a flag saying whether the credentials should be stored. Two
 * instances are compared by user name and secure password.
 */
using System.Net;
using System.Security;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.VersionControl
{
    internal class VersionControlCredentials
    {
        public VersionControlCredentials(NetworkCredential credentials)
        {
            Credentials = credentials;
        }

        public VersionControlCredentials(string userName, SecureString password) 
            : this(new NetworkCredential(userName, password)) {}

        /// <summary>
        /// A user name alone gets an empty secure password.
        /// </summary>
        public VersionControlCredentials(string userName) 
            : this(userName, string.Empty.ToSecureString()) {}

        public NetworkCredential Credentials { get; }
        public bool StoreCredentials { get; set; }

        public bool IsEqualTo(VersionControlCredentials other)
        {
            // Null never matches, so a missing previous value always counts as different.
            if (other == null)
            {
                return false;
            }

            return Credentials.UserName == other.Credentials.UserName &&
                Credentials.SecurePassword.IsEqualTo(other.Credentials.SecurePassword);
        }
    }
}
