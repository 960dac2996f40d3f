/*
 * Immutable pair of a proxy user name and a password held as a SecureString.
 */
using System.Security;

namespace Zenranix.Modeler.Utility.Rest
{
    public class ProxySettings
    {
        public string UserName { get; }

        public SecureString Password { get; }

        public ProxySettings(string userName, SecureString password)
        {
            UserName = userName;
            Password = password;
        }
    }
}
