using System;
using Zenranix.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration
{
    public interface IAskForCredentials
    {
        /// <summary>
        /// Asks for credentials for a specified URI.
        /// </summary>
        /// <param name="uri">The uri that needs to be authenticated.</param>
        /// <param name="realm">The realm, used so the server can provide a more fitting description on the requested credentials</param>
        /// <param name="again"><c>true</c> to state that this is a second try for the same domain and realm.</param>
        /// <returns>
        /// Credentials
        /// </returns>
        Option<UsernamePassword> Ask(Uri uri, string realm, bool again = false);
        /// <summary>
        /// Takes the same uri and realm pair as Ask, so remembered credentials match what was asked
        /// for.
        /// </summary>
        void Remember(Uri uri, string realm, UsernamePassword credentials);
    }
}
