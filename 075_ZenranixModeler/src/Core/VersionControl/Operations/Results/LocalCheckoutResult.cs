/*
 * Result of a local checkout, holding the remote repository and the local branch that was checked
 * out. Both are stored as given.
 */
using Zenranix.Modeler.VersionControl.Api;
using Zenranix.Modeler.VersionControl.Api.Branches;

namespace Zenranix.Modeler.Core.VersionControl.Operations.Results
{
    public class LocalCheckoutResult
    {
        public LocalCheckoutResult(IRemoteRepository remoteRepository, ILocalGitBranch branch)
        {
            RemoteRepository = remoteRepository;
            Branch = branch;
        }

        public IRemoteRepository RemoteRepository { get; }
        public ILocalGitBranch Branch { get; }
    }
}
