/*
 * Runs an interactive or silent update of a project's working copy around IUpdater, handling the
 * editor and UI work before and after. An interactive update first passes a chain of prerequisite
 * checks, then saves open editors and runs the update with a RevUpdateState that the updater fills
 * in. On success it reloads the editors and either parks and merges an outdated working copy or
 * shows a summary dialog. Errors from the updater go to the version control error manager instead
 * of being thrown. A silent update skips the checks and dialogs and reports success as a Result.
 */
using Zenranix.Common.Util;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.OnlineServices;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Status;
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Collaboration;
using Zenranix.Modeler.Properties;
using Zenranix.Modeler.UserManagement;
using Zenranix.Modeler.VersionControl.Svn;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;

namespace Zenranix.Modeler.VersionControl
{
    [Service]
    public class UpdaterUI : IUpdaterUI
    {
        private readonly ISignInManager signInManager;
        private readonly IUpdater updater;
        private readonly IDocumentManager documentManager;
        private readonly ISvnConnector svnConnector;
        private readonly IOnlineServicesManager onlineServicesManager;
        private readonly IStatusCacheManager statusCacheManager;
        private readonly IDialogs dialogs;
        private readonly ITabbedEditorManager tabbedEditorManager;
        private readonly IOutdatedWorkingCopyHandlerUI outdatedWorkingCopyHandlerUI;
        private readonly IVersionControlForms versionControlForms;
        private readonly IProjectFileMergerUI projectFileMergerUI;
        private readonly IWorkingCopyLockHandlerUI workingCopyLockHandlerUI;
        private readonly IVersionControlErrorManager versionControlErrorManager;

        public UpdaterUI(
            ISignInManager signInManager,
            IUpdater updater,
            IDocumentManager documentManager,
            ISvnConnector svnConnector,
            IOnlineServicesManager onlineServicesManager,
            IStatusCacheManager statusCacheManager,
            IDialogs dialogs,
            ITabbedEditorManager tabbedEditorManager,
            IProjectFileMergerUI projectFileMergerUI,
            IOutdatedWorkingCopyHandlerUI outdatedWorkingCopyHandlerUI,
            IVersionControlForms versionControlForms,
            IWorkingCopyLockHandlerUI workingCopyLockHandlerUI,
            IVersionControlErrorManager versionControlErrorManager)
        {
            this.signInManager = signInManager;
            this.updater = updater;
            this.documentManager = documentManager;
            this.svnConnector = svnConnector;
            this.onlineServicesManager = onlineServicesManager;
            this.statusCacheManager = statusCacheManager;
            this.dialogs = dialogs;
            this.tabbedEditorManager = tabbedEditorManager;
            this.projectFileMergerUI = projectFileMergerUI;
            this.outdatedWorkingCopyHandlerUI = outdatedWorkingCopyHandlerUI;
            this.versionControlForms = versionControlForms;
            this.workingCopyLockHandlerUI = workingCopyLockHandlerUI;
            this.versionControlErrorManager = versionControlErrorManager;
        }

        public void Update(IProject project, RevOperationSource source = RevOperationSource.Studio)
        {
            if (!CheckPrerequisites(project))
            {
                return;
            }

            // Open editors are saved before the update so their content is on disk when files
            // change underneath them.
            tabbedEditorManager.SaveOpenEditors(project);

            var state = new RevUpdateState(project)
            {
                RevOperationSource = source
            };
            // On error, editors are not reloaded and no structure change is raised.
            if (updater.Update(state).IsError(out var error))
            {
                versionControlErrorManager.HandleInteractive(error.Error, error.Severity);
                return;
            }

            project.RaiseStructureChanged();
            tabbedEditorManager.LoadOpenEditors(project);

            // An outdated working copy is parked and merged only when it has no local changes.
            // Otherwise, or when the copy is current, the summary dialog is shown.
            if (state.IsOutdatedWorkingCopy && !svnConnector.HasLocalChanges(project.ProjectDir))
            {
                outdatedWorkingCopyHandlerUI.ParkAndMergeWorkingCopy(project);
            }
            else
            {
                ShowUpdateFinishedDialog(project, state);
            }
        }

        private void ShowUpdateFinishedDialog(IProject project, RevUpdateState state)
        {
            var messages = new List<string>();
            // Both revisions are known only when the update actually moved the working copy. This
            // also guards the .Value reads below, because the Show changes button is offered only
            // in that case.
            var wasCheckedOut = state.NewRevision.HasValue && state.OldRevision.HasValue;

            if (wasCheckedOut)
            {
                messages.Add(
                    $"The app was updated.");
            }

            if (state.IsProjectFileConflicted)
            {
                messages.Add(Resources.ProjectContainsConflictsCheckChangesDock);
            }

            if (state.ConflictedFilePaths.Count > 0)
            {
                messages.Add($"The following files are conflicted:{Environment.NewLine}{Environment.NewLine}{state.ConflictedFilePaths.NewlineSeparated()}");
            }

            // With nothing to report, no dialog appears.
            if (!messages.Any())
            {
                return;
            }

            // The first button, OK, is passed as the default.
            var buttons = wasCheckedOut ? new List<LocalizableString> { "OK", "Show changes" } : new List<LocalizableString> { "OK" };

            // The returned label is compared against the literal button text, so this branch
            // depends on the two strings matching.
            if (dialogs.AskInfo(
                messages.Separated(Environment.NewLine + Environment.NewLine),
                buttons,
                buttons.First()) == "Show changes")
            {
                versionControlForms.ShowRevisionsForm(
                    state.NewRevision.Value,
                    state.OldRevision.Value,
                    onlineServicesManager.IsSprintrProject(project));
            }
        }
        /// <summary>
        /// Unlike Update, this runs no prerequisite checks, conflict dialog or outdated-copy
        /// handling. A failed update leaves editors saved but not reloaded, and the Result carries
        /// a fixed failure message.
        /// </summary>
        public Utility.Result SilentUpdate(IProject project, Utility.Progress.IProgressInfo info)
        {
            tabbedEditorManager.SaveOpenEditors(project);
            var succeeded = updater.SilentUpdate(project, info);
            if (succeeded)
            {
                project.RaiseStructureChanged();
                tabbedEditorManager.LoadOpenEditors(project);
            }

            return Utility.Result.Conditional(succeeded, "Failed to perform update before committing.");
        }

        /// <summary>
        /// Each check returns false at the first failure, and the remaining checks are skipped.
        /// Sign-in is attempted only for hosted projects. Only the conflict check shows its message
        /// here.
        /// </summary>
        private bool CheckPrerequisites(IProject project)
        {
            if (!documentManager.EnsureAllDocumentsSaved())
            {
                return false;
            }
            
            if (!workingCopyLockHandlerUI.EnsureWorkingCopyIsNotLocked(project.ProjectDir))
            {
                return false;
            }

            if (onlineServicesManager.IsSprintrProject(project) && !signInManager.SignIn())
            {
                return false;
            }

            if (!projectFileMergerUI.CheckProjectFileConflicted(project))
            {
                return false;
            }

            // If no status cache is available, the update is refused without a message.
            if (!statusCacheManager.Cache.TryGetValue(out RevStatusCache statusCache))
            {
                return false;
            }

            if (statusCache.HasConflicts())
            {
                dialogs.Info(
                    "You cannot update while there are conflicts in your app. Please resolve all conflicts using the Changes dock first.");
                return false;
            }

            return true;
        }
    }
}
