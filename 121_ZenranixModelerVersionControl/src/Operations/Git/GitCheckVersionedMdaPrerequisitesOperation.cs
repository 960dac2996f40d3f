/*
 * Fails the versioned MDA prerequisites check when the project repository has local commits that
 * are not pushed, using the repository service's query on the project directory. Otherwise it
 * returns Ok with no value.
 */
using Zenranix.Common;
using Zenranix.Modeler.Core.VersionControl.Extensions;
using Zenranix.Modeler.Core.VersionControl.Operations;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Api;
using Zenranix.Modeler.VersionControl.Api.Operations;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;
using Zenranix.Modeler.VersionControl.Git;
using System;
using Zenranix.Modeler.VersionControl.Api.Properties;

namespace Zenranix.Modeler.VersionControl.Operations.Git
{
    [Service]
    internal class GitCheckVersionedMdaPrerequisitesOperation(IGitVersionControlSystem system,
        IGitRepositoryService gitRepositoryService) : ICheckVersionedMdaPrerequisitesOperation
    {
        private readonly IGitVersionControlSystem system = system;

        private readonly IGitRepositoryService gitRepositoryService = gitRepositoryService;

        public Result<Nothing, VersionControlError> Execute(string projectDirectory)
        {
            Result<bool, VersionControlError> nonPushedCommitsExistResult = gitRepositoryService.NonPushedCommitsExist(
                projectDirectory);
            if (nonPushedCommitsExistResult.IsError(out VersionControlError error))
            {
                // A failed query is its own error, wrapped with the step name, and is distinct
                // from the local-commits error below.
                return error.AsResultOf("check non-pushed commits exist");
            }

            // True means at least one local commit has not been pushed, which is enough to fail
            // the check with the local-commits message.
            if (nonPushedCommitsExistResult.OkValue)
            {
                return NewResult.Error(new VersionControlError(Resources.LocalCommitsMdaError));
            }

            return NewResult.Ok();
        }

        public (Type, IVersionControlSystem) Signature => (typeof(ICheckVersionedMdaPrerequisitesOperation), system);
    }
}
