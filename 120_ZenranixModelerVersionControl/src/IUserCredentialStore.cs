using System;
using System.Net;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.VersionControl
{
    /// <summary>
    /// Stores user credentials by usage scope (Uri in our case)
    /// </summary>
    public interface IUserCredentialStore
    {
        /// <summary>
        /// Credentials are keyed by URI, so the same host under a different URI is stored
        /// separately.
        /// </summary>
        Result<NetworkCredential> Load(Uri uri);

        Result Save(Uri uri, string userName, string password);

        Result Remove(Uri uri);
    }
}
