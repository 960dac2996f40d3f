/*
 * Answers whether a single file has changes by asking the repository service. It converts that
 * service's error into the older Result<bool> failure form, which carries only an exception.
 */
using Zenranix.Common;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Git;

namespace Zenranix.Modeler.VersionControl.Operations.Git
{
    [Service]
    internal class GitHasChangesByFilePathOperation : IHasChangesByFilePathOperation
    {
        private readonly IGitVersionControlSystem system;
        private readonly IGitRepositoryService gitRepositoryService;

        public GitHasChangesByFilePathOperation(
            IGitVersionControlSystem system,
            IGitRepositoryService gitRepositoryService
        )
        {
            this.system = system;
            this.gitRepositoryService = gitRepositoryService;
        }

        public Zenranix.Modeler.Utility.Result<bool> Execute(string filePath)
        {
            var hasChangesResult = gitRepositoryService.HasChangesByFilePath(filePath);

            // On failure, only the Exception of the error value is passed on. Any other details
            // the error holds are not part of the returned failure.
            if (!hasChangesResult.IsOk(out var hasChanges))
            {
                return Zenranix.Modeler.Utility.Result.Failure<bool>(hasChangesResult.ErrorValue.Exception);
            }

            return Zenranix.Modeler.Utility.Result.Success(hasChanges);
        }

        public (System.Type, Api.IVersionControlSystem) Signature => (typeof(IHasChangesByFilePathOperation), system);
    }
}
