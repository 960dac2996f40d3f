/*
 * Reads the notes attached to a git object, identified by its SHA, through the repository service.
 * The text or error is returned as is.
 */
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;
using Zenranix.Modeler.VersionControl.Git;

namespace Zenranix.Modeler.VersionControl.Actions
{
    [Service]
    public class GitReadNotesAction : IGitReadNotesAction
    {
        private readonly IGitRepositoryService gitRepositoryService;

        public GitReadNotesAction(IGitRepositoryService gitRepositoryService)
        {
            this.gitRepositoryService = gitRepositoryService;
        }

        public Result<string, VersionControlError> Execute(string workingDirectory, string objectSha)
        {
            return gitRepositoryService.ReadObjectNotes(workingDirectory, objectSha);
        }
    }
}
