/*
 * Deletes a Git tag in two steps: first from the local repository in the project directory, then
 * from the remote through a push. A local failure returns at once and nothing is pushed. Otherwise
 * the push result becomes the operation's result. Signature registers the class as the Git
 * implementation of the delete-tag contract.
 */
using Zenranix.Common;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Actions;
using Zenranix.Modeler.VersionControl.Api;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;
using DeleteTagRequestResult = Zenranix.Modeler.Utility.Nothing;
using Zenranix.Modeler.VersionControl.Git;

namespace Zenranix.Modeler.VersionControl.Operations.Svn
{
    [Service]
    class GitDeleteTagOperation : Core.VersionControl.Operations.IDeleteTagOperation, IVersionControlOperation
    {
        private readonly IGitPushAction gitPushAction;
        private readonly IGitVersionControlSystem system;
        private readonly IGitRepositoryService gitRepositoryService;

        public GitDeleteTagOperation(IGitPushAction gitPushAction, IGitVersionControlSystem system, IGitRepositoryService gitRepositoryService)
        {
            this.system = system;
            this.gitRepositoryService = gitRepositoryService;
            this.gitPushAction = gitPushAction;
        }

        public Result<DeleteTagRequestResult, VersionControlError> Execute(Core.VersionControl.Operations.Requests.DeleteTagRequest deleteTagRequest)
        {
            if (gitRepositoryService.DeleteTag(deleteTagRequest.ProjectDirectory, deleteTagRequest.TagName).IsError(out var error))
            {
                return Zenranix.Modeler.Utility.NewResult.Error<VersionControlError>(error);
            }

            // The refspec has an empty source, which git push treats as deleting that ref on the
            // remote; for example, tag "v1" becomes ":refs/tags/v1".
            return gitPushAction.Execute(deleteTagRequest.ProjectDirectory, new[] { $":refs/tags/{deleteTagRequest.TagName}" });
        }

        public (Type, IVersionControlSystem) Signature => (typeof(Core.VersionControl.Operations.IDeleteTagOperation), system);
    }
}
