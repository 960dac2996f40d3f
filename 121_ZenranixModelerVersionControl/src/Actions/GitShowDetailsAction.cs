/*
 * Pulls the blobs for one object from a remote into a project through the repository service. Any
 * success value is discarded in favour of Nothing, and an error is returned as it is.
 */
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;
using Zenranix.Modeler.VersionControl.Git;
using System;

namespace Zenranix.Modeler.VersionControl.Actions
{
    [Service]
    internal class GitShowDetailsAction : IGitShowDetailsAction
    {
        private readonly IGitRepositoryService gitRepositoryService;

        public GitShowDetailsAction(IGitRepositoryService gitRepositoryService)
        {
            this.gitRepositoryService = gitRepositoryService;
        }

        /// <summary>
        /// The project directory, object SHA and remote URI are passed to PullObjectBlobs in the
        /// same order.
        /// </summary>
        public Result<Nothing, VersionControlError> Execute(string projectDirectory, string objectSha, Uri remoteUri)
        {
            var result = gitRepositoryService.PullObjectBlobs(projectDirectory, objectSha, remoteUri);
            // The error is passed through unchanged, so its type must already be
            // VersionControlError.
            return !result.IsOk
                    ? NewResult.Error(result.ErrorValue)
                    : NewResult.Ok();
        }
    }
}
