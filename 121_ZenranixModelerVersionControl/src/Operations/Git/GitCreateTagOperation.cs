/*
 * Creates a tag at a given commit in the local Git repository and pushes it to the remote. Execute
 * signs the tag with the current user's signature, stops at the first failing step, and returns
 * the push result as its own.
 */
using System;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Core.VersionControl.Operations;
using Zenranix.Modeler.Core.VersionControl.Operations.Requests;
using Zenranix.Modeler.VersionControl.Actions;
using Zenranix.Modeler.VersionControl.Api;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;
using static Zenranix.Modeler.VersionControl.Api.Revision;
using Zenranix.Modeler.VersionControl.Git;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.VersionControl.Operations.Git
{
    [Utility.Service]
    class GitCreateTagOperation(
        IGitPushAction gitPushAction,
        IGitSignatureProvider gitSignatureProvider,
        IGitVersionControlSystem system,
        IGitRepositoryService gitResRepositoryService) : ICreateTagOperation
    {
        public Result<Nothing, VersionControlError> Execute(CreateTagRequest request)
        {
            // Only hash-based revisions can be tagged; anything else throws rather than returning
            // an error.
            if (request.Commit.Revision is not HashRevision revision)
                throw new ArgumentException("This operation expects a git project.");

            var gitSignatureResult = gitSignatureProvider.RetrieveCurrentUserSignature(request.ProjectDirectory);
            if (gitSignatureResult.IsError(out var error1))
            {
                return NewResult.Error(error1);
            }

            if (gitResRepositoryService.CreateTag(
                request.ProjectDirectory,
                gitSignatureResult.OkValue,
                revision.Hash,
                request.TagName,
                request.TagAnnotation).IsError(out var error2))
            {
                return NewResult.Error(error2);
            }

            // For tag name v1, the refspec is refs/tags/v1 and the mapping is
            // refs/tags/v1:refs/tags/v1, pushing the tag under the same name.
            var refspec = $"refs/tags/{request.TagName}";
            var mapping = $"{refspec}:{refspec}";

            // If the push fails, the tag stays in the local repository.
            return gitPushAction.Execute(request.ProjectDirectory, new[] { mapping });
        }
        
        public (Type, IVersionControlSystem) Signature { get; } = (typeof(ICreateTagOperation), system);
    }
}
