/*
 * Carries out the version control operations for the open project over Subversion, all through the
 * injected connector, merger and committer factory. Each call reads the project from the project
 * manager when it runs, so it follows whatever project is currently open. Revision numbers come
 * from the log: the start of a range is the last entry of one log query, and the end is the first
 * entry of another. Merge, current-revision lookup, branch lookup and revert rethrow SvnException
 * as VersionControlException with a short message.
 */
using System;
using System.Linq;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility;
using SharpSvn;
using Zenranix.Common;

namespace Zenranix.Modeler.VersionControl {
    [Service]
    public class SvnVersionControlProvider : IVersionControlProvider {
        private readonly ISvnConnector svnConnector;
        private readonly IProjectManager projectManager;
        private readonly IRevMerger merger;
        private readonly IRevCommitterFactory revCommitterFactory;

        /// <summary>
        /// Rejects any null dependency at once, so the other methods use the fields without checks.
        /// </summary>
        public SvnVersionControlProvider([NotNull] ISvnConnector svnConnector, [NotNull] IProjectManager projectManager, [NotNull] IRevMerger merger, [NotNull]IRevCommitterFactory revCommitterFactory) {
            if (svnConnector == null) {
                throw new ArgumentNullException("svnConnector");
            }
            if (projectManager == null) {
                throw new ArgumentNullException("projectManager");
            }
            if (merger == null) {
                throw new ArgumentNullException("merger");
            }
            if (revCommitterFactory == null) {
                throw new ArgumentNullException("revCommitterFactory");
            }
            this.svnConnector = svnConnector;
            this.projectManager = projectManager;
            this.merger = merger;
            this.revCommitterFactory = revCommitterFactory;
        }

        public bool HasLocalChanges(bool ignoreProjectDirChanges = false) {
            string path = projectManager.Project.ProjectDir;
            var statuses = svnConnector.GetStatuses(path, false);
            // With the flag set, a lone status entry that is a property change on the project
            // directory itself is not counted. For example, only a modified property on the
            // project folder yields false, while that plus any other entry yields true.
            if (ignoreProjectDirChanges && (statuses.Count == 1)) {
                var projectDirStatus = statuses.First();
                if (projectDirStatus.LocalPropertyStatus == SvnStatus.Modified && projectDirStatus.FullPath == path) {
                    return false;
                }
            }
            return statuses.Any();            
        }

        public bool IsUpToDate() {
            // True only when no status reports a newer version on the server.
            return svnConnector.GetStatuses(projectManager.Project.ProjectDir, true).Any(status => status.IsRemoteUpdated) == false;
        }

        public CommitResult Commit(bool silent = false, string initialMessage = "", bool isWebModelerMergeCommit = false) {
            // A new committer is created for the current project on each call.
            return revCommitterFactory.CreateRevCommitter(projectManager.Project).Commit(silent, initialMessage, isWebModelerMergeCommit);
        }

        public bool IsTrunk() {
            return projectManager.Project.RevLocation.Line is Branches.TrunkRevLine;
        }

        public bool Merge(IRevLine branch) {
            try {
                var branchLocation = projectManager.Project.RevLocation.WithBranch(branch);
                // Start and end are read from the branch log before merging. An SvnException from
                // either query or from the merger surfaces as VersionControlException.
                long startRev = GetStartRevision(branchLocation);
                long endRev = GetEndRevision(branchLocation);
                return merger.Merge(projectManager.Project, branch, startRev, endRev);
            }
            catch (SvnException ex) {
                throw new VersionControlException("An error occurred while merging the branch.", ex);
            } 
        }

        public long GetCurrentRevision() {
            try {
                var currentLocation = projectManager.Project.RevLocation;
                // Uses the same lookup as the end of a merge range, applied to the project's own
                // location.
                return GetEndRevision(currentLocation);
            }
            catch (SvnException ex) {
                throw new VersionControlException("An error occurred while retrieving the current revision.", ex);
            }
        }

        private long GetStartRevision(IRevLocation location) {
            return svnConnector.GetLog(location.Url, 0, SvnRevision.Head, null, null, true).Last().Revision;
        }

        private long GetEndRevision(IRevLocation location) {
            return svnConnector.GetLog(location.Url, 1, SvnRevision.Head, null, null, true).First().Revision;
        }

        public IRevLine GetBranch(string folderName, string branchName) {
            try {
                var repo = projectManager.Project.RevLocation.Repository;
                // Single throws InvalidOperationException when no branch, or more than one, has
                // that name. Only SvnException is wrapped, so that exception reaches the caller
                // unchanged.
                return svnConnector.GetBranchesFromFolder(repo, folderName).Single(b => b.BranchName == branchName);
            }
            catch (SvnException ex) {
                throw new VersionControlException("An error occurred while retrieving the branch.", ex);
            }
        }

        public void RevertAll() {
            try {
                svnConnector.Revert(projectManager.Project.ProjectDir);
            }
            catch (SvnException ex) {
                throw new VersionControlException("An error occurred while reverting the changes.", ex);
            }
        }
    }
}
