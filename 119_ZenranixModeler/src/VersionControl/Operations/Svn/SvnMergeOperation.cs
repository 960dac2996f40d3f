/*
 * Runs an SVN merge into a project working copy, either a revision-range merge or a reintegration,
 * driven by a MergeRequest that must carry an SvnMergeState. Progress events are forwarded to the
 * request's callback, and conflict events update the shared merge state. After the merge,
 * conflicted file paths are collected if the project file itself conflicted. An out-of-date
 * working copy is reported as OutdatedWorkingCopyError, and any other SVN exception as a generic
 * merge error.
 */
using System;
using Zenranix.Common;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Core.VersionControl.Operations;
using Zenranix.Modeler.Core.VersionControl.Operations.Errors;
using Zenranix.Modeler.Core.VersionControl.Operations.Requests;
using Zenranix.Modeler.Properties;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Actions;
using Zenranix.Modeler.VersionControl.Svn;
using SharpSvn;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;

namespace Zenranix.Modeler.VersionControl.Operations.Svn
{
    [Utility.Service]
    internal class SvnMergeOperation : IMergeOperation
    {
        private readonly ISvnConnector svnConnector;
        private readonly ISvnGetFileConflictInfoAction svnGetFileConflictInfoAction;
        private readonly ISvnExceptionHandler svnExceptionHandler;

        public (Type Interface, VersionControlSystem VersionControlSystem) Signature => (typeof(IMergeOperation), VersionControlSystem.Svn);

        public SvnMergeOperation(ISvnConnector svnConnector, ISvnGetFileConflictInfoAction svnGetFileConflictInfoAction, ISvnExceptionHandler svnExceptionHandler)
        {
            this.svnConnector = svnConnector;
            this.svnGetFileConflictInfoAction = svnGetFileConflictInfoAction;
            this.svnExceptionHandler = svnExceptionHandler;
        }

        public Result<Nothing, VersionControlError> Execute(MergeRequest updateRequest)
        {
            // A state of the wrong type is treated as a programming error and throws, instead of
            // returning an error result.
            if (!(updateRequest.State is SvnMergeState svnMergeState))
            {
                throw new InvalidOperationException("Expected SVN merge state.");
            }

            var projectDir = svnMergeState.ProjectDirectory;
            try
            {
                SvnMerge(updateRequest, svnMergeState, projectDir);
                return NewResult.Ok();
            }
            catch (SvnException ex) when (ex.SvnErrorCode == SvnErrorCode.SVN_ERR_CLIENT_MERGE_UPDATE_REQUIRED)
            {
                svnExceptionHandler.LogSvnException(ex, Resources.WorkingCopyNotToDateInfoMessage);
                return NewResult.Error(new OutdatedWorkingCopyError(Resources.WorkingCopyNotToDateInfoMessage, ex.ToString()));
            }
            catch (SvnException ex)
            {
                return NewResult.Error(svnExceptionHandler.ConvertToVersionControlError(ex, Resources.GenericMergingErrorMessage));
            }
        }

        private void SvnMerge(MergeRequest updateRequest, SvnMergeState svnMergeState, string projectDir)
        {
            var mergeArgs = updateRequest.Reintegrate ? (SvnMergeBaseArgs)new SvnReintegrationMergeArgs() : new SvnMergeArgs
            {
                Depth = SvnDepth.Infinity
            };

            if (updateRequest.ReportProgress.HasValue)
            {
                mergeArgs.Progress += (s, e) => updateRequest.ReportProgress.Value.Invoke(e.Progress, e.TotalProgress);
            }

            // CheckConflictStateUtil updates svnMergeState for each conflicted path while the
            // merge runs.
            mergeArgs.Conflict += (s, e) => CheckConflictStateUtil.HandleConflict(svnMergeState, e.Path);

            switch (mergeArgs)
            {
                case SvnMergeArgs args:
                {
                    // SVN excludes the start of the range, so MergeFrom with StartRevision 10 and
                    // EndRevision 12 merges 9 to 12, applying r10 through r12; the other merge
                    // type swaps the ends to 12 to 9, which reverse-merges the same revisions.
                    var fromRevision = svnMergeState.MergeType == MergeType.MergeFrom ? svnMergeState.StartRevision - 1 : svnMergeState.EndRevision;
                    var toRevision = svnMergeState.MergeType == MergeType.MergeFrom ? svnMergeState.EndRevision : svnMergeState.StartRevision - 1;
                    svnConnector.Merge(projectDir, svnMergeState.Repository, svnMergeState.Branch, new SvnRevisionRange(fromRevision, toRevision), args);
                    break;
                }
                case SvnReintegrationMergeArgs args:
                    svnConnector.ReintegrationMerge(projectDir, svnMergeState.Repository, svnMergeState.Branch, args);
                    break;
            }

            if (svnMergeState.IsProjectFileConflicted)
            {
                // This runs only when the project file conflicted, and the paths are stored in the
                // same state object the caller passed in.
                svnMergeState.SetConflictedFilePaths(svnGetFileConflictInfoAction.Execute(svnMergeState.ProjectFilePath).Value);
            }
        }
    }
}
