/*
 * Decides whether a project's working copy is ready to commit. It fetches the full,
 * non-incremental list of changes and fails if there are none or if any change is conflicted. When
 * some changes are updated on the server, it first tries to update the project directory and then
 * rechecks the refreshed changes. If that update does not happen, the check still succeeds but
 * reports that an update is needed.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Properties;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Api;

namespace Zenranix.Modeler.VersionControl
{
    [Service]
    internal class WorkingCopyChecker : IWorkingCopyChecker
    {
        private readonly IVersionControlConnector versionControlConnector;
        private readonly ICommitFileManager commitFileManager;

        public WorkingCopyChecker(IVersionControlConnector versionControlConnector, ICommitFileManager commitFileManager)
        {
            this.versionControlConnector = versionControlConnector;
            this.commitFileManager = commitFileManager;
        }

        public Result CheckWorkingCopy(IProject project, out bool isUpdateNecessary)
        {
            return CheckWorkingCopy(project, out _, out isUpdateNecessary);
        }

        public Result CheckWorkingCopy(IProject project, out ICollection<Change> changes, out bool isUpdateNecessary)
        {
            // Every early return leaves this false; only the path where the update is not done
            // sets it to true.
            isUpdateNecessary = false;
            changes = versionControlConnector.GetChanges(project.ProjectDir, initialConnect: true, incremental: false);

            var result = EnsureChangesAndNoConflicts(changes);
            if (result.Failed)
            {
                return result;
            }

            if (!changes.Any(s => s.IsRemoteUpdated))
            {
                return result;
            }

            // The update may replace the changes through ref, so both the recheck and the caller's
            // out value see the updated list.
            if (commitFileManager.TryUpdateProjectDirectory(project, ref changes))
            {
                result = EnsureChangesAndNoConflicts(changes);
                return result;
            }

            // The result here is the success from the first check.
            isUpdateNecessary = true;
            return result;
        }

        private static Result EnsureChangesAndNoConflicts(ICollection<Change> changes)
        {
            if (changes.Count == 0)
            {
                return Result.Failure(Resources.CommitNoChangesToCommitMessage);
            }

            if (changes.Any(s => s.Conflicted))
            {
                return Result.Failure(Resources.FileConflictMessage);
            }

            return Result.Success();
        }
    }
}
