/*
 * Updates an SVN working copy to the requested revision and reports the revision range that
 * changed. Execute wraps DoUpdate and turns SVN exceptions into VersionControlError values. It
 * keeps the exception's own message for an obstructed update and uses a fixed message otherwise.
 * DoUpdate attaches progress, conflict and notify handlers to the update arguments and runs the
 * update. It then refreshes the conflicted file paths when the project file is in conflict and
 * builds the result from revisions gathered during notification.
 */
using System;
using Zenranix.Common;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Core.VersionControl.Operations;
using Zenranix.Modeler.Core.VersionControl.Operations.Errors;
using Zenranix.Modeler.Core.VersionControl.Operations.Requests;
using Zenranix.Modeler.Core.VersionControl.Operations.Results;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Svn;
using SharpSvn;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;

namespace Zenranix.Modeler.VersionControl.Operations.Svn {

    [Service]
    internal class SvnUpdateOperation : IUpdateOperation {

        public Result<UpdateResult, VersionControlError> Execute(UpdateRequest updateRequest) {
            try {
                return NewResult.Ok(DoUpdate(updateRequest));
            }
            catch (SvnObstructedUpdateException ex) {
                // The more specific obstructed-update exception is caught before the general
                // SvnException, so its own message is shown instead of the generic one.
                return NewResult.Error(svnExceptionHandler.ConvertToVersionControlError(ex, ex.Message));
            }
            catch (SvnException svnException) {
                return NewResult.Error(svnExceptionHandler.ConvertToVersionControlError(svnException,
                    "An error occurred while retrieving the latest changes from the repository."));
            }
        }

        private UpdateResult DoUpdate(UpdateRequest updateRequest) {
            var updateArgs = new SvnUpdateArgs {
                Depth = SvnDepth.Infinity,
                Revision = updateRequest.CurrentRevision.ToSvnRevision(),
                KeepDepth = true,
                AllowObstructions = true, // When updating from Git: unversioned files will remain unversioned, although they are part of an update
                AddsAsModifications = true
            };

            // Progress is forwarded only when the caller supplied a callback.
            if (updateRequest.ReportProgress.HasValue) {
                updateArgs.Progress +=
                    (s, e) =>
                        updateRequest.ReportProgress.Value(e.Progress, e.TotalProgress);
            }

            // Each conflict raised during the update is recorded by path in the request's shared
            // state.
            updateArgs.Conflict +=
                (s, e) =>
                    CheckConflictStateUtil.HandleConflict(updateRequest.State, e.Path);

            // These sentinels mark "not seen yet"; the range counts as valid only after
            // notifications have moved both values off these extremes.
            long oldestRevision = long.MaxValue;
            long newestRevision = long.MinValue;
            bool hasFileChanges = false;
            // Only file or directory notifications move the range, using the smallest positive old
            // revision and the largest positive new revision. For example, notifications with old
            // revisions 12 and 10 and new revision 15 give oldest 10 and newest 15.
            updateArgs.Notify += (s, e) => {
                if (e.NodeKind == SvnNodeKind.File)
                    hasFileChanges = true;

                if (e.NodeKind != SvnNodeKind.File && e.NodeKind != SvnNodeKind.Directory)
                    return;

                if (e.OldRevision > 0 && e.OldRevision < oldestRevision)
                    oldestRevision = e.OldRevision;

                if (e.Revision > 0 && e.Revision > newestRevision)
                    newestRevision = e.Revision;
            };

            // The handlers above fire during this call, so the captured locals are complete once
            // it returns.
            svnConnector.Update(updateRequest.State.ProjectDirectory, updateArgs);

            // When the update leaves the project file conflicted, the conflicted paths are
            // recomputed from the conflict-info operation and stored in the state.
            if (updateRequest.State.IsProjectFileConflicted)
                updateRequest.State.SetConflictedFilePaths(getFileConflictInfoOperation.Execute(updateRequest.State.ProjectFilePath).Value);

            // A range is returned only when a file changed and the two revisions differ. With
            // oldest 10 and newest 15, revision 15 becomes revisionCompareFrom and revision 10
            // becomes revisionCompareTo.
            if (hasFileChanges && oldestRevision != long.MaxValue && newestRevision != long.MinValue && oldestRevision != newestRevision) {
                var newestRevisionNr = Revision.Num(newestRevision);
                var oldestRevisionNr = Revision.Num(oldestRevision);
                return new UpdateResult(Option.Some(newestRevisionNr), Option.Some(oldestRevisionNr));
            }
            
            // Directory-only changes, no notifications, or a single shared revision all give an
            // empty range.
            return new UpdateResult(
                revisionCompareFrom: Option.None,
                revisionCompareTo: Option.None);
        }

        public (Type, VersionControlSystem) Signature => (typeof(IUpdateOperation), VersionControlSystem.Svn);
        
        private readonly ISvnGetFileConflictInfoOperation getFileConflictInfoOperation;
        private readonly ISvnExceptionHandler svnExceptionHandler;
        private readonly ISvnConnector svnConnector;

        public SvnUpdateOperation(
             ISvnGetFileConflictInfoOperation getFileConflictInfoOperation,
             ISvnExceptionHandler svnExceptionHandler,
             ISvnConnector svnConnector) {
            this.getFileConflictInfoOperation = getFileConflictInfoOperation;
            this.svnExceptionHandler = svnExceptionHandler;
            this.svnConnector = svnConnector;
        }
    }
}
