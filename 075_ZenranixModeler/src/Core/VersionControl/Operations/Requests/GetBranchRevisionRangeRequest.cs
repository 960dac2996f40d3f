/*
 * Immutable input that pairs a remote repository with a local branch whose revision range is
 * requested. Both are stored as given.
 */
using Zenranix.Modeler.VersionControl.Api;
using Zenranix.Modeler.VersionControl.Api.Branches;

namespace Zenranix.Modeler.Core.VersionControl.Operations.Requests
{
    public class GetBranchRevisionRangeRequest
    {
        public GetBranchRevisionRangeRequest(IRemoteRepository repository, ILocalGitBranch branch)
        {
            Repository = repository;
            Branch = branch;
        }

        public IRemoteRepository Repository { get; }
        public ILocalGitBranch Branch { get; }
    }
}
