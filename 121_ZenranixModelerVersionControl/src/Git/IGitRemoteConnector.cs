using LibGit2Sharp;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;

namespace Zenranix.Modeler.VersionControl.Git
{
    /// <summary>
    /// Asks a remote about its refs without a local clone or working copy.
    /// </summary>
    internal interface IGitRemoteConnector
    {
        /// <summary>
        /// Gets references from the remote Git repository without clone the repository
        /// </summary>
        /// <param name="remoteUrl">The Uri of remote git repository</param>
        /// <returns>References of remote git repository</returns>
        Result<IEnumerable<Reference>, VersionControlError> ListRemoteReferences(string remoteUrl);

        /// <summary>
        /// Gets name of the remote default branch
        /// </summary>
        /// <param name="remoteUrl">The Uri of remote git repository</param>
        /// <returns>The name of remote default branch</returns>
        Result<string, VersionControlError> GetRemoteDefaultBranch(string remoteUrl);
    }
}
