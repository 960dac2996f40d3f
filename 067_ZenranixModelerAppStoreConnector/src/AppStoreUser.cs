/*
 * Holds the user name and password of one store account, and rejects a null for either.
 */
using System;
using System.Security;
using Zenranix.Common;

namespace Zenranix.Modeler.AppStoreConnector
{
    public class AppStoreUser
    {
        public AppStoreUser([NotNull] string userName, [NotNull] SecureString password)
        {
            // A null user name or password throws ArgumentNullException at once, so both
            // properties are never null afterwards.
            UserName = userName ?? throw new ArgumentNullException(nameof(userName));
            Password = password ?? throw new ArgumentNullException(nameof(password));
        }

        public string UserName { get; }

        public SecureString Password { get; }
    }
}
