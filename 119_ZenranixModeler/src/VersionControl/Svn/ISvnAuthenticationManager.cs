/*
 * Produces credentials for an SVN user name and password request, given whether it is the first
 * attempt, the repository URI and the previous credentials.
 */
using SharpSvn.Security;
using System;

namespace Zenranix.Modeler.VersionControl.Svn
{
    internal interface ISvnAuthenticationManager
    {
         VersionControlCredentials PerformAuthentication(SvnUserNamePasswordEventArgs args, bool isFirstTime, Uri repositoryUri, VersionControlCredentials previousCredentials);
    }
}
