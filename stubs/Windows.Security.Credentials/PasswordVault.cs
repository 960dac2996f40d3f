// Stand-in for Windows.Security.Credentials.PasswordVault (Windows Runtime, not available here):
// keeps the credentials in memory for the life of the process; nothing is written to disk.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Windows.Security.Credentials
{
    public sealed class PasswordVault
    {
        private static readonly List<PasswordCredential> Credentials = new List<PasswordCredential>();

        /// <summary>
        /// A credential with the same resource and user name replaces the stored one.
        /// </summary>
        public void Add(PasswordCredential credential)
        {
            if (credential == null) throw new ArgumentNullException(nameof(credential));
            lock (Credentials)
            {
                Credentials.RemoveAll(c => Matches(c, credential));
                Credentials.Add(credential);
            }
        }

        public void Remove(PasswordCredential credential)
        {
            if (credential == null) throw new ArgumentNullException(nameof(credential));
            lock (Credentials)
            {
                Credentials.RemoveAll(c => Matches(c, credential));
            }
        }

        /// <summary>
        /// The credentials stored for the resource; an empty list when there are none.
        /// </summary>
        public IReadOnlyList<PasswordCredential> FindAllByResource(string resource)
        {
            lock (Credentials)
            {
                return Credentials.Where(c => c.Resource == resource).ToList();
            }
        }

        private static bool Matches(PasswordCredential a, PasswordCredential b) =>
            a.Resource == b.Resource && a.UserName == b.UserName;
    }
}
