/*
 * Adapts SharpSvn's user-name/password prompt arguments to IAuthenticationBucket. Every property
 * reads and writes the wrapped event arguments directly. Values set here, including Cancel and
 * Save, are therefore the answer given back to SharpSvn's prompt.
 */
using System;
using Zenranix.Modeler.VersionControl.Authentication;
using SharpSvn.Security;

namespace Zenranix.Modeler.VersionControl.Svn
{
    internal class SvnAuthenticationBucket : IAuthenticationBucket
    {
        private readonly SvnUserNamePasswordEventArgs args;

        public SvnAuthenticationBucket(SvnUserNamePasswordEventArgs args)
        {
            this.args = args;
        }

        public bool Cancel
        {
            get => args.Cancel;
            set => args.Cancel = value;
        }

        public Uri RealmUri => args.RealmUri;

        public string UserName
        {
            get => args.UserName;
            set => args.UserName = value;
        }

        public string Password
        {
            get => args.Password;
            set => args.Password = value;
        }

        public bool Save
        {
            get => args.Save;
            set => args.Save = value;
        }
    }
}
