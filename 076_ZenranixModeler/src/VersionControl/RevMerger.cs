/*
 * Runs a Subversion merge into a project's working copy. It either merges a revision range from
 * another branch line or reverts committed revisions by merging them in reverse from the project's
 * own line. The interactive Merge passes through a chain of gates: saved documents, sign-in for
 * Sprintr projects, a saved session and a project-file conflict check. It then runs a prerequisite
 * process, shows a range form and runs the merge process, and any gate returning false ends the
 * call silently. Every step of one merge reads and writes a single RevMergeState, which carries
 * the branch, the range, the conflict flag and the conflicted paths from step to step.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.Modeler.Core;
using SharpSvn;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.SprintrConnector;
using Zenranix.Modeler.UserManagement;
using Zenranix.Common;

namespace Zenranix.Modeler.VersionControl
{
    /// <summary>
    /// Holds only injected collaborators; the data for each merge lives in a RevMergeState created
    /// by the call, so nothing carries over from one merge to the next.
    /// </summary>
    [Service]
    class RevMerger : IRevMerger
    {
        private readonly ISignInManager signInManager;
        private readonly IRevConverter converter;
        private readonly IRevUpdater updater;
        private readonly IDocumentManager documentManager;
        private readonly ISvnConnector svnConnector;

        /// <summary>
        /// Each dependency is checked, and a null one throws ArgumentNullException naming that
        /// parameter before any field is assigned.
        /// </summary>
        public RevMerger([NotNull] ISignInManager signInManager, [NotNull] IRevConverter converter, [NotNull] IRevUpdater updater, [NotNull] IDocumentManager documentManager, [NotNull] ISvnConnector svnConnector)
        {
            if (signInManager == null) throw new ArgumentNullException("signInManager");
            if (converter == null) throw new ArgumentNullException("converter");
            if (updater == null) throw new ArgumentNullException("updater");
            if (documentManager == null) throw new ArgumentNullException("documentManager");
            if (svnConnector == null) throw new ArgumentNullException("svnConnector");

            this.signInManager = signInManager;
            this.converter = converter;
            this.updater = updater;
            this.documentManager = documentManager;
            this.svnConnector = svnConnector;
        }

        #region IRevMerger Members

        public void Merge(IProject project, MergeType mergeType)
        {
            // The merge works on the files on disk, so the call stops here unless all open
            // documents end up saved.
            if (!documentManager.EnsureAllDocumentsSaved())
                return;

            // Sign-in is only demanded when the project's location is a Sprintr project; other
            // repositories skip it.
            if (RevLocationUtil.IsSprintrProject(project.RevLocation) && !signInManager.SignIn())
                return;
                
            // The session is saved before anything changes. ReportSuccess restores it, so it is
            // restored only after a successful merge and not on cancel or failure.
            ModelerGui.Instance.SaveSession();

            if (!updater.CheckProjectFileConflicted(project))
                return;

            // One state object per merge; ShowForm fills its range, and the steps added in DoMerge
            // read it and record conflicts in it.
            var state = new RevMergeState(project, mergeType);

            if (!CheckPrerequisites(state))
                return;

            // When the dialog is cancelled, the state never gets a branch or range, so the merge
            // must not run.
            if (!ShowForm(state))
                return;

            // ReportSuccess runs only when ProgressUtil.Run reports that the whole merge process
            // completed.
            if(DoMerge(state))
                ReportSuccess(state);
        }

        /// <summary>
        /// Non-interactive path: no save check, sign-in, prerequisites or form, and always a branch
        /// merge. The result is the project-file conflict flag; the success value of DoMerge is not
        /// returned.
        /// </summary>
        public bool Merge(IProject project, IRevLine branch, long startRevision, long endRevision)
        {
            var state = new RevMergeState(project, MergeType.MergeFromBranch);
            state.Branch = branch;
            state.StartRevision = startRevision;
            state.EndRevision = endRevision;
            DoMerge(state);
            return state.IsProjectFileConflicted;
        }

        #endregion IRevMerger Members

        #region Form

        /// <summary>
        /// Returns false when the user cancels the dialog; otherwise it copies the chosen branch
        /// and the plain revision numbers of the chosen log items into the state.
        /// </summary>
        private static bool ShowForm(RevMergeState state)
        {
            if (state.MergeType == MergeType.MergeFromBranch)
            {
                // state.Branches was filled by the branch-retrieval step in CheckPrerequisites,
                // which runs before this form.
                var form = new RevMergeForm(state.Project, state.Branches);
                if (!form.ShowDialog())
                    return false;
                state.Branch = form.Branch;
                state.StartRevision = form.StartRevision.Revision;
                state.EndRevision = form.EndRevision.Revision;
            }
            else
            {
                var form = new RevRevertCommittedChangesForm(state.Project);
                if (!FormSpecUtil.ShowDialog(form, "Revert Committed Changes", "", 640))
                    return false;
                // Reverting takes its changes from the project's own line, so the reverse merge
                // reads from the same URL the working copy tracks.
                state.Branch = state.Project.RevLocation.Line;
                state.StartRevision = form.StartRevision.Revision;
                state.EndRevision = form.EndRevision.Revision;
            }
            return true;
        }

        private static void ReportSuccess(RevMergeState state)
        {
            state.Project.RaiseStructureChanged(); // make sure directory changes made are reflected in Project Explorer
            ModelerGui.Instance.RestoreSession();
            // Start 12 and end 12 give "revision 12"; start 12 and end 15 give "revisions 12 to
            // 15".
            var revs = state.StartRevision == state.EndRevision ?
                String.Format("revision {0}", state.StartRevision) :
                String.Format("revisions {0} to {1}", state.StartRevision, state.EndRevision);
            var conflicts = "";
            // Each kind of conflict adds its own paragraph after a blank line, so the message ends
            // with no extra text when there are no conflicts.
            if (state.IsProjectFileConflicted)
                conflicts += "\r\n\r\nThe project contains conflicts. Please see the Changes dock for more information.";
            if (state.ConflictedFilePaths.Count > 0)
                conflicts += "\r\n\r\nThe following files are conflicted:\r\n\r\n" + state.ConflictedFilePaths.NewlineSeparated();
            if (state.MergeType == MergeType.MergeFromBranch)
                Dialogs.Info(String.Format("Successfully merged {0} of {1} to {2}.{3}", revs,
                    state.Branch.Caption.LowerCaseFirst(), state.Project.ProjectDir, conflicts));
            else
                Dialogs.Info(String.Format("Successfully reverted {0}.{1}", revs, conflicts));
        }

        #endregion Form

        #region Steps

        private bool CheckPrerequisites(RevMergeState state)
        {
            // Existing conflicts are rejected before any repository access, so a merge never piles
            // new conflicts on unresolved ones.
            if (state.Project.RevStatusCache.HasConflicts())
            {
                Dialogs.Info("You cannot merge while there are conflicts in your project. Please resolve all conflicts using the Changes dock first.");
                return false;
            }

            // Check of the working copy and retrieval of branches, the latter only for branch
            // merges; any cancelled step makes Run return false.
            var process = new Process("Check Prerequisites", true);
            AddCheckWorkingCopyStep(process, state);
            if (state.MergeType == MergeType.MergeFromBranch)
                AddRetrieveBranchNamesStep(process, state);

            return ProgressUtil.Run(process);
        }

        private void AddCheckWorkingCopyStep(Process process, RevMergeState state)
        {
            process.AddStep("Check working copy", false, info =>
            {
                info.ReportMessage("Checking working copy...");
                try
                {
                    var statuses = svnConnector.GetStatuses(state.Project.ProjectDir, false);
                    var message = "The project contains changes that have not been committed yet. " +
                        "It is recommended to commit or revert those changes before merging." +
                        String.Format("{0}{1}Proceeding with the merge will combine the local changes with the changes that you are", Environment.NewLine, Environment.NewLine) +
                        " merging. If you later on would like to revert the merge, you will also revert the local changes.";
                    // Any status entry counts as an uncommitted change. Cancel is the default
                    // answer, and any answer other than Proceed cancels the step.
                    if (statuses.Count > 0 && Dialogs.AskWarning(message, new[] { "Proceed", "Cancel" }, "Cancel") != "Proceed")
                        info.Cancelled = true;
                }
                catch (VersionControlException e)
                {
                    // The exception goes to the shared handler, and the step is cancelled so the
                    // merge does not go on.
                    SvnConnector.HandleVersionControlException(e, "");
                    info.Cancelled = true; //should never happen
                }
            });
        }

        private void AddRetrieveBranchNamesStep(Process process, RevMergeState state)
        {
            process.AddStep("Retrieve branch lines", false, info =>
            {
                info.ReportMessage("Retrieving branch lines...");

                // The result is an optional, and having no value cancels the step.
                var branchesMaybe = svnConnector.GetBranches(state.Project.RevLocation.Repository);
                if (!branchesMaybe.HasValue)
                {
                    info.Cancelled = true; //should never happen
                    return;
                }

                state.Branches.AddRange(branchesMaybe.Value); // done in step (and not by the form) because the Validate() is called immediately

                // An empty list cancels here, so the branch form is never opened without choices.
                if (state.Branches.Count == 0)
                {
                    Dialogs.Info("There are no branch lines to merge from.");
                    info.Cancelled = true;
                }
            });
        }

        private bool DoMerge(RevMergeState state)
        {
            // Steps run in the order added. The start and end revisions are checked on the branch
            // location, then the project file is backed up and the base .mpr read before
            // Subversion changes it. After the merge, the conflict base and head copies are
            // converted so that the project file can be merged from them. For a revert only, the
            // project is converted. Conflicts are then checked, and the project and its status
            // cache are refreshed.
            var process = new Process("Merge", false);
            updater.AddCheckVersionStep(process, state, state.BranchLocation, state.StartRevision, true, "start");
            updater.AddCheckVersionStep(process, state, state.BranchLocation, state.EndRevision, false, "end");
            updater.AddBackupProjectStep(process, state.Project.FilePath);
            updater.AddReadBaseMprStep(process, state);
            AddSvnMergeStep(process, state);
            updater.AddConvertFileStep(process, state, s => s.ConflictBaseFilePath, "start revision");
            updater.AddConvertFileStep(process, state, s => s.ConflictHeadFilePath, "end revision");
            updater.AddMergeProjectFileStep(process, state);
            if (state.MergeType == MergeType.RevertCommittedChanges)
                AddConvertProjectStep(process, state);
            updater.AddCheckFileConflictsStep(process, state);
            updater.AddRefreshProjectStep(process, state);
            state.Project.RevStatusCache.AddRefreshStep(process);
            return ProgressUtil.Run(process);
        }

        private void AddConvertProjectStep(Process process, RevMergeUpdateState state)
        {
            // Note: .mpr is not conflicted because we have to convert .mpr first, and then
            // parse .mpr + .mpf to perform merge on parsed objects, and save them in one
            // go in the end.
            process.AddStep("Convert project", true, info =>
            {
                info.ReportMessage("Converting project...");
                converter.SilentlyConvertIfNeeded(info, state.Project.FilePath);
            });
        }

        private void AddSvnMergeStep(Process process, RevMergeState state)
        {
            // A false result from SvnMerge, whether caused by an outdated working copy or another
            // Subversion error, cancels this step and so the rest of the merge process.
            process.AddStep("Merge changes", false, info =>
            {
                info.ReportMessage("Merging changes...");
                if (!SvnMerge(state, info))
                    info.Cancelled = true;
            });
        }

        private bool SvnMerge(RevMergeState state, IProgressInfo info)
        {
            var projectDir = state.Project.ProjectDir;
            try
            {
                var mergeArgs = new SvnMergeArgs();
                mergeArgs.Depth = SvnDepth.Infinity;
                // Subversion progress is passed straight through to the progress dialog of the
                // running step.
                mergeArgs.Progress += (s, e) => info.ReportProgress(e.Progress, e.TotalProgress);
                // Each conflict Subversion raises during the merge is handed to the updater
                // together with the shared state.
                mergeArgs.Conflict += (s, e) => updater.HandleConflict(state, e);
                // Subversion applies the changes after the first revision up to the second. A
                // branch merge of 12..15 becomes 11..15, which includes revision 12. A revert of
                // 12..15 becomes 15..11, which applies those same changes backwards.
                long svnStart = state.MergeType == MergeType.MergeFromBranch
                    ? state.StartRevision - 1
                    : state.EndRevision;
                long svnEnd = state.MergeType == MergeType.MergeFromBranch
                    ? state.EndRevision
                    : state.StartRevision - 1;
                svnConnector.ClientDo(c =>
                    c.Merge(projectDir, state.BranchLocation.Url, new SvnRevisionRange(svnStart, svnEnd), mergeArgs));
                // Conflicted paths are gathered only after the merge call returns without
                // throwing.
                state.DetermineConflictedFilePaths();
                return true;
            }
            catch (SvnException e)
            {
                // This error code means Subversion refuses to merge into a working copy that must
                // be updated first, so the user gets a specific message instead of the generic
                // handler.
                if (e.SvnErrorCode == SvnErrorCode.SVN_ERR_CLIENT_MERGE_UPDATE_REQUIRED)
                {
                    Dialogs.Info("The working copy is not up-to-date yet. Please update first and then try to merge again.");
                    return false;
                }
                SvnConnector.HandleSvnException(e, "An error occurred while merging.");
                return false;
            }
        }

        #endregion Steps
    }
}
