/*
 * Decides whether a project on disk should be converted silently on opening. It reads the
 * SilentConvert flag of the newest commit on the project's branch that is not marked as a web
 * modeler commit. The file is first resolved to a repository and branch. History is then requested
 * backwards from the head, PAGE_SIZE commits per request, until such a commit or an empty page
 * turns up.
 */
using Zenranix.Modeler.VersionControl.Api;
namespace Zenranix.Modeler.ProjectHandling.Openers
{
    using System.Linq;
    using Utility;
    using VersionControl;

    [Service]
    class ProjectSilentConversionHandler : IProjectSilentConversionHandler
    {
        internal const int PAGE_SIZE = 5;

        private readonly ILocalCheckoutFactory localCheckoutFactory;
        private readonly IVersionControlConnector versionControlConnector;

        public ProjectSilentConversionHandler(ILocalCheckoutFactory localCheckoutFactory, IVersionControlConnector versionControlConnector)
        {
            this.localCheckoutFactory = localCheckoutFactory;
            this.versionControlConnector = versionControlConnector;
        }

        /// <summary>
        /// Returns false for files that are not checkouts, when no matching commit exists, and when
        /// a VersionControlException is thrown; other exceptions propagate.
        /// </summary>
        public bool NeedsSilentConversion(string projectFilePath)
        {
            var checkout = localCheckoutFactory.TryCreate(projectFilePath);
            if (!checkout.HasValue)
            {
                return false;
            }

            try
            {
                var (repository, checkoutBranch) = checkout.Value;
                var lastCommit = FindLastNonCollaborationCommit(repository, checkoutBranch);
                return lastCommit is not null && lastCommit.SilentConvert;
            }
            catch (VersionControlException)
            {
                return false;
            }
        }

        private ICommitInfo FindLastNonCollaborationCommit(IRemoteRepository repository, VersionControl.Branches.IRevLine branch)
        {
            var rev = VersionControl.Api.Revision.Head;
            while (true)
            {
                var commitHistory = versionControlConnector.GetCommitHistory(repository, branch, PAGE_SIZE, rev);
                var commit = commitHistory.FirstOrDefault(commitInfo => commitInfo.Metadata.IsWebModelerCommit == false);
                // An empty page ends the search with null. Otherwise the next request starts at
                // the revision of the page's last entry.
                if (commit is not null || commitHistory.Count == 0)
                {
                    return commit;
                }

                // When doing individual requests using GetCommitHistory, the lastly added request is the root.
                rev = VersionControl.Api.Revision.Num(commitHistory.Last().Revision);
            }
        }
    }
}
