/*
 * Marks a conflicted file as resolved through the repository service and converts the service's
 * typed result into the untyped Utility.Result used by callers.
 */
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Git;

namespace Zenranix.Modeler.VersionControl.Actions.Git
{
    [Service]
    internal class GitMarkConflictAsResolvedAction : IGitMarkConflictAsResolvedAction
    {
        private readonly IGitRepositoryService gitRepositoryService;

        public GitMarkConflictAsResolvedAction(IGitRepositoryService gitRepositoryService)
        {
            this.gitRepositoryService = gitRepositoryService;
        }

        public Utility.Result Execute(string projectDirectory, string relativePath, bool removeConflictCacheDirectory)
        {
            var result = gitRepositoryService.MarkConflictAsResolved(projectDirectory, relativePath, removeConflictCacheDirectory);
            // On failure only the error message survives, wrapped with NotI18n to mark it as
            // unlocalized text; any other error details are dropped.
            return !result.IsOk
                    ? Utility.Result.Failure(Internationalization.Localizations.NotI18n(result.ErrorValue.ErrorMessage))
                    : Utility.Result.Success();
        }
    }
}
