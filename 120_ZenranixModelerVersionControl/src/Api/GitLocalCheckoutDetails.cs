/*
 * Pairs the working branch of a local git checkout with the URL of its remote; both are set once
 * in the constructor and are read-only afterwards.
 */
using Zenranix.Modeler.VersionControl.Api.Branches;

namespace Zenranix.Modeler.VersionControl.Api
{
    /// <summary>
    /// Describes a local git checkout
    /// </summary>
    public class GitLocalCheckoutDetails
    {
        public IWorkingGitBranch Branch { get; }

        public string RemoteUrl { get; }

        public GitLocalCheckoutDetails( IWorkingGitBranch branch, string remoteUrl )
        {
            Branch = branch;
            RemoteUrl = remoteUrl;
        }
    }
}
