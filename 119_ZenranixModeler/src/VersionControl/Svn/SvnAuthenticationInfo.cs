/*
 * Carries one SVN credential prompt through authentication. The realm, whether this is the first
 * prompt and the credentials tried before are fixed at construction, while a handler fills in the
 * chosen credentials afterwards.
 */
using System;

namespace Zenranix.Modeler.VersionControl.Svn
{
    internal class SvnAuthenticationInfo
    {
        public SvnAuthenticationInfo(
            bool isFirstTime,
            Uri realmUri,
            VersionControlCredentials previousCredentials)
        {
            PreviousCredentials = previousCredentials;
            IsFirstTime = isFirstTime;
            RealmUri = realmUri;
        }

        public VersionControlCredentials PreviousCredentials { get; }
        public bool IsFirstTime { get; }
        public Uri RealmUri { get; }
        public VersionControlCredentials SvnCredentials { get; set; }
    }
}
