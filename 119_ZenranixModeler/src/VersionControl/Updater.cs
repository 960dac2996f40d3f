/*
 * Runs a version-control update of a project, either as an interactive process of steps or as a
 * direct silent sequence. Update builds the process in CreateUpdateProcess, runs it in
 * LaunchUpdateProcess, sends an analytics event for the outcome, and returns whatever error ended
 * up in the shared RevUpdateState. Steps talk to each other only through that state: the load step
 * stores MprInfoBeforeOperation for the refresh step, and a failing step writes state.ProcessError
 * and marks its progress info cancelled. SilentUpdate calls the same update worker methods in the
 * same order but, on the first failure, simply cancels and returns false.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Collaboration;
using Zenranix.Modeler.Collaboration.Results;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Core.VersionControl.Operations.Errors;
using Zenranix.Modeler.Deployment;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Main.FileSystems;
using Zenranix.Modeler.SprintrConnector;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Gui;
using Zenranix.Modeler.Utility.Help;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.Modeler.VersionControl.AnalyticsEvents;
using Zenranix.Modeler.VersionControl.Branches;
using Zenranix.Modeler.VersionControl.Api.Branches;
using Zenranix.Modeler.VersionControl.Properties;
using Zenranix.Modeler.VersionControl.Status;
using IProcessFactory = Zenranix.Modeler.Deployment.IProcessFactory;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;
using Zenranix.Modeler.VersionControl.Api;

namespace Zenranix.Modeler.VersionControl
{
    /// <summary>
    /// Every collaborator is injected and kept in a readonly field, so the class keeps no per-run
    /// data of its own; each run's data lives in the RevUpdateState passed in.
    /// </summary>
    [Service]
    public class Updater : IUpdater
    {
        private readonly IFileSystemPluginRegistry fileSystemPluginRegistry;

        private readonly IStatusCacheManager statusCacheManager;

        private readonly ILocalCheckoutFactory localCheckoutFactory;

        /// <summary>
        /// Decides whether the web modeler sync step is added at all, and reads the branch for that
        /// sync.
        /// </summary>
        private readonly ICollaborationProvider collaborationProvider;
        
        private readonly IDialogs dialogs;

        /// <summary>
        /// Does the real work of each step (version check, backup, update, file conversion, merge,
        /// conflict check); both the interactive and the silent path call it.
        /// </summary>
        private readonly IUpdateWorker updateWorker;

        private readonly IProcessRunnerFactory processRunnerFactory;

        private readonly IProcessFactory processFactory;

        private readonly ISprintrConnector sprintrConnector;

        private readonly IHelpPageOpener helpPageOpener;

        private readonly IProjectStatusRetriever projectStatusRetriever;

        private readonly IAnalyticsEventManager analyticsEventManager;

        /// <summary>
        /// Loads project info before the update and refreshes the project afterwards from that
        /// earlier snapshot.
        /// </summary>
        private readonly IProjectRefresher projectRefresher;

        public Updater(IFileSystemPluginRegistry fileSystemPluginRegistry, ILocalCheckoutFactory localCheckoutFactory, IStatusCacheManager statusCacheManager, ICollaborationProvider collaborationProvider, IDialogs dialogs, IUpdateWorker updateWorker, IProcessRunnerFactory processRunnerFactory, IProcessFactory processFactory, ISprintrConnector sprintrConnector, IHelpPageOpener helpPageOpener, IProjectStatusRetriever projectStatusRetriever, IAnalyticsEventManager analyticsEventManager, IProjectRefresher projectRefresher)
        {
            this.fileSystemPluginRegistry = fileSystemPluginRegistry;
            this.statusCacheManager = statusCacheManager;
            this.localCheckoutFactory = localCheckoutFactory;
            this.collaborationProvider = collaborationProvider;
            this.dialogs = dialogs;
            this.updateWorker = updateWorker;
            this.processRunnerFactory = processRunnerFactory;
            this.processFactory = processFactory;
            this.sprintrConnector = sprintrConnector;
            this.helpPageOpener = helpPageOpener;
            this.analyticsEventManager = analyticsEventManager;
            this.projectRefresher = projectRefresher;
            this.projectStatusRetriever = projectStatusRetriever;
        }

        /// <summary>
        /// The result depends only on state.ProcessError after the run: it is Ok only when the
        /// runner succeeded and no step stored an error.
        /// </summary>
        public Result<Nothing, VersionControlErrorContainer> Update(RevUpdateState state)
        {
            // The event is built lazily through a factory and sent before anything runs, so it is
            // sent even when launching later throws.
            analyticsEventManager.SendEvent(() => new ApplicationEvents.UpdateInitiatedEvent(state.RevOperationSource));

            LaunchUpdateProcess(state);

            // Must run after LaunchUpdateProcess, because it reads the ProcessError and conflict
            // paths that the run filled in.
            RegisterCompletionEvent(state);

            // The prerequisites step also stores an error when there are no incoming changes, so
            // an already up-to-date project returns here as an error too.
            if (state.ProcessError.TryGetValue(out VersionControlErrorContainer updateError))
            {
                return NewResult.Error(updateError);
            }

            return NewResult.Ok();
        }

        /// <summary>
        /// Unlike Update, this adds no web modeler sync, no prerequisites check and no dialogs, and
        /// it discards step errors instead of storing them in the state. It returns true only if
        /// every step succeeded and nothing has marked info as cancelled by the end.
        /// </summary>
        public bool SilentUpdate(IProject project, IProgressInfo info)
        {
            // Marks the progress as cancelled so anything watching info sees the stop, then gives
            // the false result returned to the caller.
            bool Bail()
            {
                info.Cancelled = true;
                return false;
            }

            var state = new RevUpdateState(project);

            var checkoutResult = this.localCheckoutFactory.TryCreate(state.Project.FilePath);
            if (!checkoutResult.HasValue)
            {
                // A missing working copy is thrown, not turned into a false return like the later
                // failures.
                throw new InvalidOperationException(Resources.CouldNotInitializeWorkingCopyError);
            }

            (IRemoteRepository repository, ILocalGitBranch branch) = checkoutResult.Value;

            // Compares against the head revision; the step's failure is reduced to a cancelled,
            // false result.
            var checkVersionResult = this.updateWorker.CheckVersion(state, repository, branch, Revision.Head, oneRevisionEarlier: false, "latest");
            if (checkVersionResult.IsError)
            {
                return Bail();
            }

            // The backup is taken before the snapshot and the update, so the files the update
            // changes still have a copy.
            this.updateWorker.BackupProject(state.Project.FilePath);

            // The snapshot must be taken before Update changes the files, because RefreshProject
            // below compares against it.
            state.MprInfoBeforeOperation = this.projectRefresher.LoadMprInfo(state.Project, info);

            var updateResult = this.updateWorker.Update(state, info.ReportProgress);
            if (updateResult.IsError)
            {
                return Bail();
            }

            // Both conflict sides are converted, base first and then head, before MergeProjectFile
            // uses them.
            this.updateWorker.ConvertFile(state, s => s.ConflictBaseFilePath, info);
            this.updateWorker.ConvertFile(state, s => s.ConflictHeadFilePath, info);

            this.updateWorker.MergeProjectFile(state);

            this.projectRefresher.RefreshProject(state.MprInfoBeforeOperation, state.Project, info);

            // Unlike the interactive update, which adds a synchronize step to its process, this
            // synchronizes at once.
            if (!this.fileSystemPluginRegistry.Synchronize(state.Project, SynchronizeMode.Normal))
            {
                return Bail();
            }

            // Conflicts are checked only after synchronization, so they reflect the synchronized
            // project.
            if (this.updateWorker.CheckFileConflicts(state).IsError)
            {
                return Bail();
            }

            // RefreshAll also receives info, so a cancellation during it still makes the method
            // return false.
            this.statusCacheManager.RefreshAll(info);
            return !info.Cancelled;
        }

        /// <summary>
        /// Step failures and the two caught exception kinds end up in state.ProcessError rather
        /// than being thrown; a missing working copy and any other exception still propagate.
        /// </summary>
        private void LaunchUpdateProcess(RevUpdateState state)
        {
            var checkoutResult = this.localCheckoutFactory.TryCreate(state.Project.FilePath);
            if (!checkoutResult.HasValue)
            {
                throw new InvalidOperationException(Resources.CouldNotInitializeWorkingCopyError);
            }

            (IRemoteRepository repository, ILocalGitBranch branch) = checkoutResult.Value;
            IProcess process = CreateUpdateProcess(state, repository, branch);
            IProcessRunner processRunner = this.processRunnerFactory.Create(process);
            // Added after CreateUpdateProcess has appended every update step, so the status cache
            // refresh comes after them.
            this.statusCacheManager.AddRefreshStep(process);

            try
            {
                // A failed run keeps the more specific error a step may have stored; only when
                // none exists is the generic message used.
                if (processRunner.Run() == false)
                {
                    if (!state.ProcessError.HasValue)
                    {
                        state.ProcessError = new VersionControlErrorContainer(Resources.UpdateFailedGenericMessage, ErrorSeverity.Error, "");
                    }
                }
            }
            catch (ProgressException ex) when (ex.InnerException is VersionControlUpdateException || ex.InnerException is UnsupportedVersionException)
            {
                // Only these two inner exception kinds are turned into an error message; other
                // progress exceptions propagate to the caller.
                state.ProcessError = new VersionControlErrorContainer(ex.InnerException.Message, ErrorSeverity.Error, "");
            }
        }

        /// <summary>
        /// Sends a failure event with the error message, or a success event with the conflict
        /// counts.
        /// </summary>
        private void RegisterCompletionEvent(RevUpdateState state)
        {
            if (state.ProcessError.TryGetValue(out VersionControlErrorContainer error))
            {
                this.analyticsEventManager.SendEvent(() => new UpdateFailedEvent(error.Error.ErrorMessage));
            }
            else
            {
                var statusItems = this.projectStatusRetriever.GetStatusItems();
                // Model conflicts come from the project status items and file conflicts from the
                // state, e.g. two ConflictStatusItem entries and one conflicted path give an event
                // with 2 and 1.
                var modelConflicts = statusItems.Count(i => i is ConflictStatusItem);
                var fileConflicts = state.ConflictedFilePaths.Count;

                this.analyticsEventManager.SendEvent(() => new UpdateSuccessfulEvent(modelConflicts, fileConflicts));
            }
        }

        /// <summary>
        /// Step order matters: the version and prerequisites checks come before the backup, the
        /// snapshot before the update, both conversions before the merge, and the refresh (with its
        /// synchronize step) before the final file conflict check.
        /// </summary>
        private IProcess CreateUpdateProcess(RevUpdateState state, IRemoteRepository repository, ILocalGitBranch branch)
        {
            var process = this.processFactory.Create("Update", false);

            // When collaboration is enabled, syncing with the web modeler becomes the first step
            // of the process.
            if (this.collaborationProvider.IsCollaborationEnabled())
            {
                AddSyncWithWebModelerStep(process, state, branch);
            }

            AddCheckVersionStep(process, state, repository, branch);
            AddCheckUpdatePrerequisitesStep(process, state);
            AddBackupProjectStep(process, state);
            AddLoadMprInfoStep(process, state);
            AddUpdateStep(process, state);
            AddConvertFileStep(process, state, s => s.ConflictBaseFilePath, "original file");
            AddConvertFileStep(process, state, s => s.ConflictHeadFilePath, "their file");
            AddMergeProjectFileStep(process, state);
            AddRefreshProjectStep(process, state);
            AddCheckFileConflictsStep(process, state);

            return process;
        }

        /// <summary>
        /// If the sync fails, the user is asked whether to proceed; proceeding continues the
        /// update, cancelling stops it with a silent error.
        /// </summary>
        private void AddSyncWithWebModelerStep(IProcess process, RevUpdateState state, ILocalGitBranch branch)
        {
            AddProcessStep(process, state,
                title: Zenranix.Modeler.Properties.Resources.RetrieveWebModelerChangesStepTitle,
                description: Zenranix.Modeler.Properties.Resources.RetrieveWebModelerChangesStepDescription, 
                false, info =>
                    {
                        if (TrySyncWithWebModeler(state.Project.FilePath, state, branch, out ErrorCode errorCode))
                        {
                            return NewResult.Ok();
                        }
                        string answer;
                        var options = new Zenranix.Modeler.Internationalization.LocalizableString[] { Zenranix.Modeler.Properties.Resources.ProceedButtonText, Zenranix.Modeler.Properties.Resources.CancelButtonText };
                        // An operation already in progress gets its own warning; every other error
                        // code, including None, gets the general message with a troubleshooting
                        // link.
                        switch (errorCode)
                        {
                            case ErrorCode.OperationIsInProcess:
                                answer = this.dialogs.AskWarning(Zenranix.Modeler.Properties.Resources.RepositoryServiceOperationInProgressMessage, options, Zenranix.Modeler.Properties.Resources.CancelButtonText);
                                break;
                            default:
                                answer = this.dialogs.AskWarning(Zenranix.Modeler.Properties.Resources.RetrieveWebModelerChangesDuringUpdateFailed, 
                                    Zenranix.Modeler.Properties.Resources.ReadTroubleshootingLink, 
                                    this.helpPageOpener.TroubleshootingPageUrl,
                                    options,
                                    Zenranix.Modeler.Properties.Resources.CancelButtonText);
                                break;
                        }

                        // Any answer other than the cancel text, including proceed, lets the
                        // update continue.
                        if (answer == Zenranix.Modeler.Properties.Resources.CancelButtonText)
                        {
                            // Silent severity marks the stop as the user's choice while still
                            // storing an error that ends the update.
                            return NewResult.Error(new VersionControlErrorContainer(new VersionControlError(Resources.UpdateFailedGenericMessage), ErrorSeverity.Silent));
                        }
                        return NewResult.Ok();
                    });
        }
        
        /// <summary>
        /// Both a successful read and an outdated-working-copy error count as success; the flag in
        /// the state records which one happened. When the result is a failure without a readable
        /// error, errorCode stays None.
        /// </summary>
        internal bool TrySyncWithWebModeler(string projectFilePath, RevUpdateState state, ILocalGitBranch branch, out ErrorCode errorCode)
        {
            errorCode = ErrorCode.None;
            var sprintrProjectId = this.sprintrConnector.GetSprintrProjectID(projectFilePath);
            var branchName = branch.FullName;
            IRequestResult result = this.collaborationProvider.TryReadBranch(sprintrProjectId, branchName);

            if (RequestResult.IsSuccess(result))
            {
                state.IsOutdatedWorkingCopy = false;
                return true;
            }

            if (RequestResult.IsSpecificError(result, ErrorCode.OutdatedWorkingCopy))
            {
                state.IsOutdatedWorkingCopy = true;
                return true;
            }

            if (RequestResult.IsError(result, out (ErrorCode Code, string Message) errorResult))
            {
                errorCode = errorResult.Code;
            }

            return false;
        }

        /// <summary>
        /// Maps the worker's VersionControlError into a container with Error severity so the step
        /// wrapper can store it.
        /// </summary>
        private void AddCheckVersionStep(IProcess process, RevUpdateState state, IRemoteRepository remoteRepository, ILocalGitBranch branch)
        {
            AddProcessStep(process, state,
                title: Resources.CheckVersionStepTitle,
                description: Resources.CheckVersionStepDescription,
                false, (info) =>
                {
                    return ResultOkErrorUtil.MapError(
                        updateWorker.CheckVersion(state, remoteRepository, branch, Revision.Head, oneRevisionEarlier: false, "latest"),
                        (VersionControlError err) => new VersionControlErrorContainer(err, ErrorSeverity.Error));
                });
        }

        /// <summary>
        /// Uses the overload without a result, so this step never writes ProcessError; it only
        /// calls the worker's backup.
        /// </summary>
        public void AddBackupProjectStep(IProcess process, RevCheckConflictState state)
        {
            AddProcessStep(process,
                title: Resources.AddBackupProjectStepTitle,
                description: Resources.AddBackupProjectStepDescription,
                false, (info) =>
                {
                    this.updateWorker.BackupProject(state.Project.FilePath);
                });
        }

        /// <summary>
        /// Stores the pre-update snapshot in the state, where the refresh step added later reads
        /// it.
        /// </summary>
        public void AddLoadMprInfoStep(IProcess process, RevCheckConflictState state)
        {
            AddProcessStep(process,
                title: Resources.LoadMprInfoStepTitle,
                description: Resources.LoadMprInfoStepDescription,
                true, (info) =>
                {
                    state.MprInfoBeforeOperation = this.projectRefresher.LoadMprInfo(state.Project, info);
                });
        }

        /// <summary>
        /// Passes the progress callback to the worker, so this step reports progress as the update
        /// runs.
        /// </summary>
        private void AddUpdateStep(IProcess process, RevUpdateState state)
        {
            AddProcessStep(process, state,
                title: Resources.UpdateStepTitle,
                description: Resources.UpdateStateDescription,
                true, (info) =>
                {
                    return ResultOkErrorUtil.MapError(
                        updateWorker.Update(state, info.ReportProgress),
                        (VersionControlError err) => new VersionControlErrorContainer(err, ErrorSeverity.Error));
                });
        }
                
        /// <summary>
        /// A conflict error found here becomes the run's ProcessError with Error severity.
        /// </summary>
        private void AddCheckFileConflictsStep(IProcess process, RevUpdateState state)
        {
            AddProcessStep(process, state,
                title: Resources.CheckFileConflictsStepTitle,
                description: Resources.CheckFileConflictsStepDescription,
                false, (info) =>
                {
                    return ResultOkErrorUtil.MapError(
                        updateWorker.CheckFileConflicts(state),
                        (VersionControlError err) => new VersionControlErrorContainer(err, ErrorSeverity.Error));
                });
        }

        /// <summary>
        /// The description text fills both the title and the message, e.g. original file or their
        /// file, and the selector chooses which conflict path the worker converts.
        /// </summary>
        public void AddConvertFileStep(IProcess process, RevCheckConflictState state, Func<RevCheckConflictState, string> getConflictedFilePath, string fileDescription)
        {
            AddProcessStep(process, 
                title: string.Format(Resources.ConvertFileStepTitle, fileDescription),
                description: string.Format(Resources.ConvertFileStepDescription, fileDescription),
                true, (info) =>
            {
                this.updateWorker.ConvertFile(state, getConflictedFilePath, info);
            });
        }

        /// <summary>
        /// Merges after the conversion steps have run; like the other action steps, it cannot store
        /// ProcessError.
        /// </summary>
        public void AddMergeProjectFileStep(IProcess process, RevCheckConflictState state)
        {
            AddProcessStep(process,
                title: Resources.MergeProjectFileStepTitle,
                description: Resources.MergeProjectFileStepDescription,
                false, (info) =>
                {
                    this.updateWorker.MergeProjectFile(state);
                });
        }

        /// <summary>
        /// Besides the refresh step, this appends a synchronize step, so any caller of this method
        /// gets both in that order.
        /// </summary>
        public void AddRefreshProjectStep(IProcess process, RevCheckConflictState state)
        {
            AddProcessStep(process,
                title: Resources.RefreshProjectStepTitle,
                description: Resources.RefreshProjectStepDescription,
                true, info =>
                {
                    this.projectRefresher.RefreshProject(state.MprInfoBeforeOperation, state.Project, info);
                });

            // The synchronize step is added right after the refresh step, so it always runs
            // after the project has been refreshed.
            this.fileSystemPluginRegistry.AddSynchronizeStep(process, () => state.Project, SynchronizeMode.Normal);
        }

        /// <summary>
        /// No incoming changes is treated as an error so the update stops; that check is done only
        /// when the check itself succeeded. A failed check is stored with Warning severity.
        /// </summary>
        private void AddCheckUpdatePrerequisitesStep(IProcess process, RevUpdateState state)
        {
            AddProcessStep(process, state,
                title: Resources.CheckUpdatePrerequisitesStepTitle,
                description: Resources.CheckUpdatePrerequisitesStepDescription,
                true, info =>
                {
                    var checkResult = this.updateWorker.CheckCanUpdate(state.Project.ProjectDir);
                    if (checkResult.IsOk && !checkResult.OkValue.HasIncomingChanges)
                    {
                        return NewResult.Error(new VersionControlErrorContainer(Resources.TheAppIsAlreadyUpToDateInfo));
                    }

                    if (checkResult.IsError(out VersionControlError error))
                    {
                        return NewResult.Error(new VersionControlErrorContainer(error, ErrorSeverity.Warning));
                    }
                    return NewResult.Ok();
                });
        }

        /// <summary>
        /// Shows the description, runs the step, and on error stores the error in the shared state
        /// and cancels the progress; a later failing step overwrites an earlier stored error.
        /// </summary>
        private void AddProcessStep(IProcess process, RevCheckConflictState state, string title, string description, bool reportProgress, Func<IProgressInfo, Result<Nothing, VersionControlErrorContainer>> func)
        {
            process.AddStep(title, reportProgress, (info) =>
            {
                info.ReportMessage(description);
                var result = func(info);
                if (result.IsError)
                {
                    state.ProcessError = result.ErrorValue;
                    info.Cancelled = true;
                }
            });
        }

        /// <summary>
        /// This overload only shows the description and runs the action; it has no result, so it
        /// cannot record an error in the state.
        /// </summary>
        private void AddProcessStep(IProcess process, string title, string description, bool reportProgress, Action<IProgressInfo> action)
        {
            process.AddStep(title, reportProgress, (info) =>
            {
                info.ReportMessage(description);
                action(info);
            });
        }
    }
}
