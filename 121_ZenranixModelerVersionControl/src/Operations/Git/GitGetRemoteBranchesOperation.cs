/*
 * Lists the branches of a remote git repository by passing the remote's URI, as a string, to the
 * repository service. A service error is returned as is. Otherwise the branches are materialised
 * and wrapped together with a flag telling whether any were found.
 */
using System;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Core.VersionControl.Operations.Results;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Api;
using Zenranix.Modeler.VersionControl.Api.Branches;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;
using Zenranix.Modeler.VersionControl.Git;

namespace Zenranix.Modeler.VersionControl.Operations.Git
{

    [Service]
    internal class GitGetRemoteBranchesOperation : IGetRemoteBranchesOperation
    {
        private readonly IGitVersionControlSystem system;
        private readonly IGitRepositoryService gitRepositoryService;

        public GitGetRemoteBranchesOperation(IGitRemoteResolver gitRemoteResolver, IGitVersionControlSystem system, IGitRepositoryService gitRepositoryService)
        {
            this.system = system;
            this.gitRepositoryService = gitRepositoryService;
        }

        public Result<GetBranchesResult<IRemoteGitBranch>, VersionControlError> Execute(IRemoteRepository remote)
        {
            // The service takes the remote address as a string rather than a Uri.
            var remoteUriAsStr = remote.RemoteUri.ToString();

            var result = this.gitRepositoryService.ListRemoteBranches(remoteUriAsStr);

            if (result.IsError(out var error))
            {
                return NewResult.Error(error);
            }

            // ToList enumerates the sequence once, so Any and the stored list see the same items.
            var branches = result.OkValue.ToList();
            return NewResult.Ok(new GetBranchesResult<IRemoteGitBranch>(branches.Any(), branches));
        }


        public (Type, IVersionControlSystem) Signature => (typeof(IGetRemoteBranchesOperation), this.system);
    }

}
