using System;
using System.Net;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.VersionControl
{
    /// <summary>
    /// Entries are keyed by uri.Host alone, which in .NET excludes scheme, port and path. Two URIs
    /// that differ only in those parts share one credential entry, so saving for one changes what
    /// loading the other returns.
    /// </summary>
    public interface IUserCredentialStore
    {
        /// <summary>
        /// Uses the Modeler's UserSettings UserKeyValue repository to load credentials. The credentials are encrypted.
        /// </summary>
        /// <param name="uri">uri.Host is used as the keyvalue key, meaning that credentials are loaded and stored depending on the host.</param>
        /// <returns>Result that contains the loaded credentials, or an error message if an error occurred.</returns>
        Result<NetworkCredential> Load(Uri uri);

        /// <summary>
        /// Uses the Modeler's UserSettings UserKeyValue repository to save credentials. The credentials are encrypted.
        /// </summary>
        /// <param name="uri">uri.Host is used as the keyvalue key, meaning that credentials are loaded and stored depending on the host.</param>
        /// <param name="userName">As part of the KeyValue value, the userName is set and gotten.</param>
        /// <param name="password">As part of the KeyValue value, the password is set and gotten.</param>
        /// <returns>Result that contains an error message if an error occurred.</returns>
        Result Save(Uri uri, string userName, string password);

        /// <summary>
        /// Uses the Modeler's UserSettings UserKeyValue repository to remove credentials.
        /// </summary>
        /// <param name="uri">uri.Host is used as the keyvalue key, meaning that credentials are loaded and stored using the host as the search term.</param>
        /// <returns>Result that contains an error message if an error occurred.</returns>
        Result Remove(Uri uri);
    }
}
