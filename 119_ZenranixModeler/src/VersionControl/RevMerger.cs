/*
 * Merges a branch into a project, or reverse-merges it, either interactively or from other code,
 * and hands the actual merge to the first registered merger matching the repository's version
 * control system. The interactive path checks that documents are saved and sign-in succeeded,
 * saves open editors and prepares a merge state. It then merges and either reloads editors and
 * shows a summary with conflict details or hands the recorded error to the error manager. Two
 * exception types become info dialogs; every other exception is rethrown after a failure analytics
 * event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.OnlineServices;
using Zenranix.Modeler.UserManagement;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.AnalyticsEvents;
using Zenranix.Modeler.VersionControl.Branches;
using Zenranix.Modeler.VersionControl.Status;
using Zenranix.Modeler.VersionControl.Api;

namespace Zenranix.Modeler.VersionControl
{
    [Service]
    internal class RevMerger : IRevMerger
    {
        private readonly IDialogs dialogs;
        private readonly ITabbedEditorManager tabbedEditorManager;
        private readonly IMergeStatePreparer mergeStatePreparer;
        private readonly IDocumentManager documentManager;
        private readonly IOnlineServicesManager onlineServicesManager;
        private readonly ISignInManager signInManager;
        private readonly IProjectStatusRetriever projectStatusRetriever;
        private readonly IAnalyticsEventManager analyticsEventManager;
        private readonly IVersionControlErrorManager versionControlErrorManager;
        /// <summary>
        /// Every registered merger; DoMerge takes the first one whose system the repository
        /// supports, in enumeration order.
        /// </summary>
        private readonly IEnumerable<IMerger> mergers;

        public RevMerger(
            IDialogs dialogs,
            ITabbedEditorManager tabbedEditorManager,
            IMergeStatePreparer mergeStatePreparer,
            IDocumentManager documentManager,
            IOnlineServicesManager onlineServicesManager,
            ISignInManager signInManager,
            IProjectStatusRetriever projectStatusRetriever,
            IAnalyticsEventManager analyticsEventManager,
            IVersionControlErrorManager versionControlErrorManager,
            IEnumerable<IMerger> mergers)
        {
            this.dialogs = dialogs;
            this.tabbedEditorManager = tabbedEditorManager;
            this.mergeStatePreparer = mergeStatePreparer;
            this.documentManager = documentManager;
            this.onlineServicesManager = onlineServicesManager;
            this.signInManager = signInManager;
            this.projectStatusRetriever = projectStatusRetriever;
            this.analyticsEventManager = analyticsEventManager;
            this.versionControlErrorManager = versionControlErrorManager;
            this.mergers = mergers;
        }

        public void MergeInteractively(IProject project)
        {
            DoMergeWithTypeInteractively(project, MergeType.Normal);
        }

        public void ReverseMergeInteractively(IProject project)
        {
            DoMergeWithTypeInteractively(project, MergeType.Reversed);
        }

        /// <summary>
        /// The merge type only affects preparation, the summary text and analytics. A failed
        /// preparation returns without any further dialog here.
        /// </summary>
        private void DoMergeWithTypeInteractively(IProject project, MergeType mergeType)
        {
            if (!ReadyToStoreSession(project))
            {
                return;
            }

            // Editors are saved before merging and are reloaded only by ReportSuccess, so they are
            // not reloaded after a failed merge.
            tabbedEditorManager.SaveOpenEditors(project);

            var state = mergeStatePreparer.PrepareRevMergeStateInteractively(project, mergeType);
            if (state.Failed)
            {
                return;
            }
            var stateValue = state.Value;
            try
            {
                var success = DoMerge(stateValue);

                if (success)
                {
                    ReportSuccess(stateValue);
                }
                else
                {
                    if (stateValue.ProcessError.TryGetValue(out var processError))
                    {
                        versionControlErrorManager.HandleInteractive(processError.Error, processError.Severity);
                    }
                }
            }
            catch (Exception ex)
            {
                // The failure event is sent for every exception, including the ones rethrown
                // below.
                analyticsEventManager.SendEvent(() => new MergeFailedEvent(mergeType, ex.Message));
                if (ex is VersionControlUpdateException || ex is UnsupportedVersionException)
                {
                    dialogs.Info(ex.Message, ex.InnerException?.ToString());
                }
                else
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Returns false when the document manager does not confirm that all documents are saved.
        /// It also returns false when the online services manager claims the project and sign-in
        /// does not succeed.
        /// </summary>
        private bool ReadyToStoreSession(IProject project)
        {
            if (!documentManager.EnsureAllDocumentsSaved())
            {
                return false;
            }

            if (onlineServicesManager.IsSprintrProject(project))
            {
                if (!signInManager.SignIn())
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Non-interactive merge with no editor saving, dialogs or error handling. The return value
        /// reports whether state preparation succeeded, and hasConflicts reflects only the project
        /// file conflict flag, staying false when preparation fails.
        /// </summary>
        public bool Merge(IProject project, IRemoteRepository repository, IRevLine branch, out bool hasConflicts)
        {
            hasConflicts = false;
            var state = mergeStatePreparer.PrepareRevMergeState(project, repository, branch);
            if (state.Successful)
            {
                DoMerge(state.Value);
                hasConflicts = state.Value.IsProjectFileConflicted;
                return true;
            }

            return false;
        }

        private void ReportSuccess(IMergeState state)
        {
            // Example: an SVN state from 10 to 12 gives "revisions 10 to 12", and from 10 to 10
            // gives "revision 10". A reversed Git state gives its single revision. A normal Git
            // merge and any other state type fall through to "commits".
            string GetRevisions(IMergeState mergeState)
            {
                switch (mergeState)
                {
                    case SvnMergeState svnMergeState:
                        return svnMergeState.StartRevision != svnMergeState.EndRevision
                            ? $"revisions {svnMergeState.StartRevision} to {svnMergeState.EndRevision}"
                            : $"revision {svnMergeState.StartRevision}";
                    case GitMergeState gitMergeState:
                        if (gitMergeState.MergeType == MergeType.Reversed)
                        {
                            return $"revision {gitMergeState.Revision.Value}";
                        }
                        break;
                }
                return "commits";
            }

            // Two leading newlines put a blank line between each block of the dialog text.
            string PadTextOnTop(string text) => Environment.NewLine + Environment.NewLine + text;

            var project = state.GetProject();
            // The structure-changed notice is raised before the editors saved earlier are
            // reloaded.
            project.RaiseStructureChanged();
            tabbedEditorManager.LoadOpenEditors(project);

            var revisions = GetRevisions(state);
            var errorString = "";

            int modelConflicts = 0;
            int fileConflicts = 0;

            if (state.IsProjectFileConflicted)
            {
                errorString += PadTextOnTop(Zenranix.Modeler.Properties.Resources.ProjectContainsConflictsCheckChangesDock);
                // Model conflicts are counted from ConflictStatusItem entries only when the
                // project file is conflicted; otherwise the count stays 0.
                modelConflicts = projectStatusRetriever.GetStatusItems().Count(i => i is ConflictStatusItem);
            }

            if (state.ConflictedFilePaths.Any())
            {
                // Example: with 8 conflicted paths the first 5 are listed, followed by "(3 more)";
                // with 5 or fewer there is no suffix. fileConflicts always holds the full count.
                var extra = state.ConflictedFilePaths.Count > 5 ? Environment.NewLine + $"({state.ConflictedFilePaths.Count - 5} more)" : "";
                var paths = state.ConflictedFilePaths.Take(5).NewlineSeparated() + extra;
                errorString +=
                    PadTextOnTop("The following files are conflicted:") +
                    PadTextOnTop(paths) +
                    PadTextOnTop("Use TortoiseSVN to resolve file conflicts.");
                fileConflicts = state.ConflictedFilePaths.Count;
            }

            analyticsEventManager.SendEvent(() => new MergeSuccessfulEvent(state.MergeType, modelConflicts, fileConflicts));

            // A normal merge names the branch caption and the target directory; a reversed merge
            // only says what was reverted.
            if (state.MergeType == MergeType.Normal)
            {
                dialogs.Info($"Successfully merged {revisions} of {state.Branch.Caption.LowerCaseFirst()} to {state.ProjectDirectory}.{errorString}");
            }
            else
            {
                dialogs.Info($"Successfully reverted {revisions}.{errorString}");
            }
        }

        /// <summary>
        /// Git mergers are matched against RepositoryType.Git and all other mergers against Svn.
        /// </summary>
        private bool DoMerge(IMergeState state)
        {
            // First throws when no registered merger matches the repository's version control
            // system, which is asked whether it supports the merger's kind of repository.
            return mergers.First(x => state.Repository.VersionControlSystem.Supports(
                x.VersionControlSystem == VersionControlSystem.Git ? Sprintr.Api.RepositoryType.Git : Sprintr.Api.RepositoryType.Svn)).DoMerge(state);
        }
    }
}
