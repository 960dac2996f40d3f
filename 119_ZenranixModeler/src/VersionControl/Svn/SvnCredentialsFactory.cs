/*
 * Creates Subversion credentials from a user name and a secure password. StoreCredentials stays at
 * its default of false.
 */
using System.Security;
using Zenranix.Modeler.VersionControl.Authentication;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.VersionControl.Svn
{
    [Service]
    internal class SvnCredentialsFactory : IVersionControlCredentialsFactory
    {
        public IVersionControlCredentials Create(string userName, SecureString password)
        {
            return new SvnCredentials(userName, password);
        }
    }
}
