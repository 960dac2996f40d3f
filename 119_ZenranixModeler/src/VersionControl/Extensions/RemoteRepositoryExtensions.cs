/*
 * Extension that gets the remote location from a repository: the URL string for SVN, or the Git
 * remote URI converted to text.
 */
using System;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.VersionControl.Api;

namespace Zenranix.Modeler.VersionControl.Extensions {
    public static class RemoteRepositoryExtensions {
        [Obsolete("Does not always fit with Git... only sometimes")]
        public static string GetRemoteUrl(this IRemoteRepository repository) {
            switch (repository) {
                case SvnRepository svn:
                    return svn.RemoteUrl;
                case GitRemoteRepository git:
                    return git.RemoteUri.ToString();
                default:
                    // Any other implementation, including the local Git repository, ends up here
                    // and throws.
                    throw new InvalidOperationException("Unsupported repository type. Currently only supports SvnRepository and GitRemoteRepository");
            }
        }
    }
}
