/*
 * Answers status queries for the open project's Git repository, or for a path passed in: sync
 * status, ahead/behind commit counts, rebase state and conflict state. Each answer is read from
 * the Git repository service. The open project's checkout folder is read from the root context at
 * construction and reread by a PropertyChanged handler, so the parameterless overloads use the
 * latest value. Commit counts for that folder are also pushed to the current-branch status
 * feature.
 */
using Zenranix.Modeler.Core.State;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Api;
using Zenranix.Modeler.VersionControl.Git.Actions;
using Zenranix.Modeler.VersionControl.Status;
using Zenranix.Modeler.Core.VersionControl.Operations;
using Zenranix.Modeler.VersionControl.Api.Status;
using Zenranix.Common;
using Zenranix.Modeler.VersionControl.Git;

namespace Zenranix.Modeler.VersionControl.RepositoryStatusService
{
    [Service]
    class GitRepositoryStatusService : IRepositoryStatusService
    {
        private readonly IRootContext rootContext;
        private readonly ICurrentBranchStatusFeature currentBranchStatusFeature;
        private readonly IGitUpdateRebaseStateAction rebaseStateAction;
        private readonly IGitRepositoryService gitRepositoryService;
        /// <summary>
        /// Held as an Option because no Git conflicting-files operation may be registered. The
        /// constructor takes the first injected one whose Signature names a Git system.
        /// </summary>
        private readonly Option<IGetConflictingFilesOperation> getConflictingFilesOperation;
        private string currentLocalCheckoutFolderPath = string.Empty;

        public GitRepositoryStatusService(IRootContext rootContext, ICurrentBranchStatusFeature currentBranchStatusFeature,
            IGitUpdateRebaseStateAction rebaseStateAction, IEnumerable<IGetConflictingFilesOperation> getConflictingFilesOperations, IGitRepositoryService gitRepositoryService)
        {
            this.rootContext = rootContext;
            this.currentBranchStatusFeature = currentBranchStatusFeature;
            this.rebaseStateAction = rebaseStateAction;
            this.gitRepositoryService = gitRepositoryService;
            this.getConflictingFilesOperation = Option.From(getConflictingFilesOperations.FirstOrDefault(op => op.Signature.Item2 is IGitVersionControlSystem));
            this.rootContext.PropertyChanged += RootContext_PropertyChanged;
            currentLocalCheckoutFolderPath = rootContext.GetOrDefault<string>((PropertySelector)"project.checkout-folder");
        }

        public GitRepositoryStatus GetStatus()
        {
            return GetStatus(currentLocalCheckoutFolderPath);
        }

        public GitRepositoryStatus GetStatus(string repositoryPath)
        {
            // An empty path, or one the service does not confirm as a Git repository, counts as
            // Normal rather than as an error; a failed status query below does the same.
            if (string.IsNullOrEmpty(repositoryPath) || gitRepositoryService.IsGitRepository(repositoryPath).IsError)
                return GitRepositoryStatus.Normal;

            var status = gitRepositoryService.GetRepositoryStatus(repositoryPath);

            if (!status.IsError)
                return status.OkValue;

            return GitRepositoryStatus.Normal;
        }

        /// <summary>
        /// The branch status feature is updated with these counts whatever the path. The string
        /// overload, by contrast, updates it only when its path matches the current checkout
        /// folder.
        /// </summary>
        public (int ahead, int behind) GetCommitsStatus()
        {
            var counters = GetCommitsStatus(currentLocalCheckoutFolderPath);

            currentBranchStatusFeature.UpdateWith(counters.Item1, counters.Item2);

            return counters;
        }

        public (int, int) GetCommitsStatus(string workingDirectory)
        {
            var result = gitRepositoryService.GetCommitCounters(workingDirectory);
            var counters = result.OkValue;

            // string.Equals here is ordinal and case-sensitive, so a path that differs from the
            // checkout folder only in case or separators does not update the feature.
            if (string.Equals(currentLocalCheckoutFolderPath, workingDirectory))
                currentBranchStatusFeature.UpdateWith(counters.inboundCommits, counters.outboundCommits);

            return counters;
        }

        public IShortRebaseState GetShortRebaseState(string projectDirectory)
        {
            return gitRepositoryService.GetShortRebaseState(projectDirectory).OkValue;
        }

        /// <summary>
        /// None when no Git conflicting-files operation is registered or a query fails; otherwise
        /// the files git reports as conflicted, and whether the project file is one of them.
        /// </summary>
        public Option<IConflictState> GetConflictState(string projectDirectory)
        {
            if (!getConflictingFilesOperation.HasValue)
                return Option.None;

            var conflictingFiles = getConflictingFilesOperation.Value.Execute(projectDirectory);
            var isProjectFileConflicted = gitRepositoryService.IsProjectFileConflicted(projectDirectory);
            // Both queries run before either is checked, and a failure in either one gives None
            // rather than a partial conflict state.
            if (conflictingFiles.IsError || isProjectFileConflicted.IsError)
                return Option.None;

            return Option.Some<IConflictState>(new RepositoryConflictState(isProjectFileConflicted.OkValue, conflictingFiles.OkValue.ToList()));
        }

        public IRebaseState GetRebaseState(string projectDirectory)
        {
            return gitRepositoryService.GetRebaseState(projectDirectory).OkValue;
        }

        /// <summary>
        /// Keeps the cached checkout folder in step with the root context. Only the exact path
        /// "project.checkout-folder" triggers a reread; changes to any other property are ignored.
        /// </summary>
        private void RootContext_PropertyChanged(PropertySelector selector)
        {
            if (selector.Path == "project.checkout-folder")
            {
                currentLocalCheckoutFolderPath = rootContext.GetOrDefault<string>((PropertySelector)"project.checkout-folder");
            }
        }
    }
}
