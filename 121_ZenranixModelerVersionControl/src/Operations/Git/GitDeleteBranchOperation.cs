/*
 * Deletes a branch locally and then on the remote. Execute removes the branch through the
 * repository service first and pushes the deletion only if that succeeds, so a local failure
 * leaves the remote untouched.
 */
using System;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Core.VersionControl.Extensions;
using Zenranix.Modeler.Core.VersionControl.Operations;
using Zenranix.Modeler.Core.VersionControl.Operations.Requests;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Actions;
using Zenranix.Modeler.VersionControl.Api;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;
using Zenranix.Modeler.VersionControl.Git;
using Zenranix.Modeler.VersionControl.Api.Properties;

namespace Zenranix.Modeler.VersionControl.Operations.Git
{
    [Utility.Service]
    class GitDeleteBranchOperation(
        IGitPushAction gitPushAction,
        IGitVersionControlSystem system,
        IGitRepositoryService gitRepositoryService) : IDeleteBranchOperation
    {
        public Result<Nothing, VersionControlError> Execute(DeleteBranchRequest deleteBranchRequest)
        {
            if (gitRepositoryService.DeleteBranch(
                deleteBranchRequest.ProjectDirectory, deleteBranchRequest.Branch).IsError(out var error))
            {
                return error.AsResultOf("delete the branch " + deleteBranchRequest.Branch.Name);
            }

            // An empty source before the colon is Git's push syntax for deleting the remote ref;
            // for example, branch feature gives :refs/heads/feature.
            var refspec = $":refs/heads/{deleteBranchRequest.Branch.Name}";
            // push deletion
            if (gitPushAction.Execute(deleteBranchRequest.ProjectDirectory, new[] { refspec }).IsError(out var error2))
            {
                // A failed push leaves the branch already deleted locally; only the push error
                // details are kept.
                return NewResult.Error(new VersionControlError(Resources.FailedRemoteBranchDeletionError, error2.ErrorDetails));
            }
            return NewResult.Ok();
        }
        
        public (Type, IVersionControlSystem) Signature { get; } = (typeof(IDeleteBranchOperation), system);
    }
}
