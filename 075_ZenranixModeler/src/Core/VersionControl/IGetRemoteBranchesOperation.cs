/*
 * Contract for listing the branches of a remote repository.
 */
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Core.VersionControl.Operations.Results;
using Zenranix.Modeler.VersionControl.Api;
using Zenranix.Modeler.VersionControl.Api.Branches;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;

namespace Zenranix.Modeler.Core.VersionControl
{
    public interface IGetRemoteBranchesOperation : IVersionControlOperation
    {
        /// <summary>
        /// On success the result is a GetBranchesResult, whose constructor sorts the branches by
        /// name and keeps the app-initialized flag; otherwise it is a version control error.
        /// </summary>
        Result<GetBranchesResult<IRemoteGitBranch>, VersionControlError> Execute(IRemoteRepository remote);

    }
}
