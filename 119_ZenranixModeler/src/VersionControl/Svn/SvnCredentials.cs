/*
 * Subversion credentials held as a NetworkCredential with a secure password, plus a flag for
 * keeping them stored. Equality compares only the user name (ordinal, case-sensitive) and the
 * password, not StoreCredentials. It is false for any other credential type.
 */
using System.Net;
using System.Security;
using Zenranix.Modeler.VersionControl.Authentication;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.VersionControl.Svn
{
    public class SvnCredentials : IVersionControlCredentials
    {
        public SvnCredentials(NetworkCredential credentials)
        {
            Credentials = credentials;
        }
        
        public SvnCredentials(string userName, SecureString password)
            : this(new NetworkCredential(userName, password))
        {
        }
        
        /// <summary>
        /// A user name on its own gets an empty secure password, which is how the sign-in form
        /// starts.
        /// </summary>
        public SvnCredentials(string userName)
            : this(userName, string.Empty.ToSecureString())
        {
        }
        
        public NetworkCredential Credentials { get; }
        
        public bool StoreCredentials { get; set; }

        public bool IsEqualTo(IVersionControlCredentials other)
        {
            if (!(other is SvnCredentials otherSvnCredentials))
            {
                return false;
            }

            return Credentials.UserName == otherSvnCredentials.Credentials.UserName
                && Credentials.SecurePassword.IsEqualTo(otherSvnCredentials.Credentials.SecurePassword);
        }
    }
}
