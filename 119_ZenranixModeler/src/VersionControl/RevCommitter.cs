/*
 * Commits a project's changes to version control, optionally through a commit form, and also
 * pushes already committed changes on their own. A commit first runs the preparer's prerequisite
 * and preparation checks and maps any failure to a CommitResult state. It then creates a
 * CommitState that the form fills with message, related stories and push kind, unless the commit
 * is silent. Next it builds a process of steps that all share that one state. Each step calls the
 * commit worker, and a step that returns false cancels the run. An error left in the state's
 * ProcessError afterwards triggers a cancel-branch-commit run, a failure analytics event and
 * interactive error handling.
 */
using System;
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Collaboration;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Core.VersionControl.Operations;
using Zenranix.Modeler.Core.VersionControl.Operations.Errors;
using Zenranix.Modeler.Deployment;
using Zenranix.Modeler.UserManagement;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.Modeler.VersionControl.AnalyticsEvents;
using Zenranix.Modeler.VersionControl.Status;
using ModelerResources = Zenranix.Modeler.Properties.Resources;
using IProcessFactory = Zenranix.Modeler.Deployment.IProcessFactory;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;

namespace Zenranix.Modeler.VersionControl
{
    [Service]
    internal class RevCommitter : IRevCommitter
    {
        /// <summary>
        /// Stored as the process error when the run fails without any step recording one, so the
        /// error branch in LaunchCommitProcess still cancels the branch commit and reports
        /// something.
        /// </summary>
        internal const string COMMIT_FAILED_GENERIC_MESSAGE = "Failed to commit.";

        private readonly IStatusCacheManager statusCacheManager;
        private readonly ICommitFormFactory commitFormFactory;
        private readonly ICommitStateFactory commitStateFactory;
        private readonly IRelatedStoriesMapper relatedStoriesMapper;
        private readonly ICommitPreparer commitPreparer;
        private readonly ICommitWorker commitWorker;
        private readonly IDialogs dialogs;
        private readonly ICollaborationProvider collaborationProvider;
        private readonly IProcessRunnerFactory processRunnerFactory;
        private readonly IProcessFactory processFactory;
        private readonly IProgressDialog progressDialog;
        private readonly IOutdatedWorkingCopyHandlerUI outdatedWorkingCopyHandlerUI;
        private readonly IAnalyticsEventManager analyticsEventManager;
        private readonly IVersionControlManager versionControlManager;
        private readonly IVersionControlErrorManager versionControlErrorManager;

        public RevCommitter(
            IStatusCacheManager statusCacheManager,
            ICommitFormFactory commitFormFactory,
            ICommitStateFactory commitStateFactory,
            IRelatedStoriesMapper relatedStoriesMapper,
            ICommitPreparer commitPreparer,
            ICommitWorker commitWorker,
            IDialogs dialogs,
            ICollaborationProvider collaborationProvider,
            IProcessRunnerFactory processRunnerFactory,
            IProcessFactory processFactory,
            IProgressDialog progressDialog,
            IOutdatedWorkingCopyHandlerUI outdatedWorkingCopyHandlerUI,
            IAnalyticsEventManager analyticsEventManager,
            IVersionControlManager versionControlManager,
            IVersionControlErrorManager versionControlErrorManager)
        {
            this.statusCacheManager = statusCacheManager;
            this.commitFormFactory = commitFormFactory;
            this.commitStateFactory = commitStateFactory;
            this.relatedStoriesMapper = relatedStoriesMapper;
            this.commitPreparer = commitPreparer;
            this.commitWorker = commitWorker;
            this.dialogs = dialogs;
            this.collaborationProvider = collaborationProvider;
            this.processRunnerFactory = processRunnerFactory;
            this.processFactory = processFactory;
            this.progressDialog = progressDialog;
            this.outdatedWorkingCopyHandlerUI = outdatedWorkingCopyHandlerUI;
            this.analyticsEventManager = analyticsEventManager;
            this.versionControlManager = versionControlManager;
            this.versionControlErrorManager = versionControlErrorManager;
        }

        /// <summary>
        /// Interactive commit with the commit form; source is only forwarded to the
        /// commit-initiated analytics event.
        /// </summary>
        public CommitResult Commit(IProject project, string initialMessage = "", RevOperationSource source = RevOperationSource.Invalid)
        {
            return CommitInternal(project, false, initialMessage, source);
        }

        /// <summary>
        /// Commits without the form, so initialMessage reaches the commit state factory and no user
        /// input can replace it; the push kind becomes Silent only when the project's version
        /// control supports the push operation.
        /// </summary>
        public CommitResult SilentCommit(IProject project, string initialMessage)
        {
            return CommitInternal(project, true, initialMessage, RevOperationSource.Invalid);
        }

        /// <summary>
        /// Pushes as a standalone process with a single push step. Because the kind is Manual, a
        /// push error is stored in the state and the step returns false, cancelling the run, so the
        /// stored error goes to the error manager; a failed run with no stored error shows nothing.
        /// </summary>
        public void Push(IProject project)
        {
            var process = processFactory.Create(Properties.Resources.PushProcessTitle);
            var runner = processRunnerFactory.Create(process);
            // This state exists only to carry the push kind into the step and bring back any push
            // error.
            var state = new CommitState { PushKind = PushKind.Manual };
            AddPushToRepositoryStep(project, process, state);
            var success = runner.Run();
            if (success)
            {
                dialogs.Info(Properties.Resources.SuccessfulManualPushMessage);
            }
            else
            {
                if (state.ProcessError.TryGetValue(out var processError))
                {
                    versionControlErrorManager.HandleErrorInteractive(processError);
                }
            }
        }

        /// <summary>
        /// Shared by Commit and SilentCommit. Failed prerequisites give Conflicted if the cached
        /// status has conflicts, else Failure. Preparation errors are checked in order: conflict
        /// gives Conflicted, nothing to commit gives NothingToCommit, a preparer-flagged update
        /// gives UpdateNecessary, anything else gives Failure. Only a successful commit process
        /// returns Success together with the revision left in the state.
        /// </summary>
        private CommitResult CommitInternal(IProject project, bool silent, string initialMessage, RevOperationSource source)
        {
            if (!commitPreparer.CheckPrerequisites(project))
            {
                return new CommitResult(statusCacheManager.Cache.Value.HasConflicts() ? CommitResultState.Conflicted : CommitResultState.Failure);
            }

            var preparationState = commitPreparer.PrepareCommit(project, silent);
            if (preparationState.ProcessResult.IsError(out var preparationError))
            {
                if (preparationError is ConflictedError)
                {
                    return new CommitResult(CommitResultState.Conflicted);
                }
                if (preparationError is NothingToCommitError)
                {
                    return new CommitResult(CommitResultState.NothingToCommit);
                }
                else if (preparationState.IsUpdateNecessary)
                {
                    return new CommitResult(CommitResultState.UpdateNecessary);
                }
                else
                {
                    return new CommitResult(CommitResultState.Failure);
                }
            }

            var state = commitStateFactory.Create(project, initialMessage);

            if (!silent)
            {
                var form = commitFormFactory.Create(project, state, preparationState);
                // Closing the form without confirming returns Failure; nothing has been sent to
                // version control at this point.
                if (!form.ShowDialog())
                {
                    return new CommitResult(CommitResultState.Failure);
                }
                // Related stories and the message are copied into the state only after the form
                // has been confirmed.
                state.Metadata.RelatedStories.AddRange(relatedStoriesMapper.GetRelatedStories(project));
                state.Message = form.Message;
                // A null choice means the form offered no push option, giving Unsupported, which
                // later selects a single commit-to-repository step; true gives Auto and false
                // gives Manual, a local commit with no push step.
                if (form.MaybePush.HasValue)
                {
                    state.PushKind = form.MaybePush.Value ? PushKind.Auto : PushKind.Manual;
                }
                else
                {
                    state.PushKind = PushKind.Unsupported;
                }

                // Sent only on the interactive path; the event is supplied as a delegate rather
                // than as a built object.
                analyticsEventManager.SendEvent(() => new CommitInitiatedEvent(source));
            }
            else if (versionControlManager.IsOperationSupported<IPushChangesOperation>(project.ProjectDir))
            {
                // Silent commits push only when the backend supports pushing; otherwise the push
                // kind stays as the state factory set it.
                state.PushKind = PushKind.Silent;
            }

            // Success depends only on the run result, so a run that succeeded but recorded a push
            // error still returns Success; that error is reported with lowered severity inside
            // LaunchCommitProcess.
            if (LaunchCommitProcess(project, state, silent))
            {
                analyticsEventManager.SendEvent(() => new CommitSuccessfulEvent());
                return new CommitResult(CommitResultState.Success, state.Revision);
            }
            return new CommitResult(CommitResultState.Failure);
        }

        /// <summary>
        /// Builds and runs the commit process and returns the runner's result. Both failure paths
        /// cancel the branch commit and send a failure event. A ProgressException is rethrown with
        /// its original stack, which skips the error handling and the outdated working copy
        /// handling below.
        /// </summary>
        private bool LaunchCommitProcess(IProject project, CommitState state, bool silent)
        {
            var process = CreateCommitProcess(project, state);

            var runner = processRunnerFactory.Create(process);
            bool success;
            try
            {
                success = runner.Run();
                if (!success)
                {
                    // corner-case, no step set it (vc) error, this shouldn't really happen unless they refactor and we haven't catched up to that
                    if (!state.ProcessError.HasValue)
                    {
                        state.ProcessError = new VersionControlError(COMMIT_FAILED_GENERIC_MESSAGE);
                    }
                }
            }
            catch (ProgressException e)
            {
                RunCancelBranchCommitProcess(project, state);
                analyticsEventManager.SendEvent(() => new CommitFailedEvent(e.InnerException?.Message));
                throw;
            }
            // Example: with PushKind Auto and a failing push, the push step stores the error but
            // returns true, so success is true; the branch commit is still cancelled and the error
            // is reported as BackupOperationFailed.
            if (state.ProcessError.TryGetValue(out var commitProcessError))
            {
                RunCancelBranchCommitProcess(project, state);
                analyticsEventManager.SendEvent(() => new CommitFailedEvent(commitProcessError.ErrorMessage));
                DecideErrorSeverity(commitProcessError, success);
            }

            // Only interactive commits offer to park and merge an outdated working copy, and this
            // happens whether or not the commit succeeded.
            if (!silent && state.IsWorkingCopyOutdated)
            {
                outdatedWorkingCopyHandlerUI.ParkAndMergeWorkingCopy(project);
            }

            return success;
        }

        /// <summary>
        /// A failed run is reported as ExternalOperationFailed. A successful run lowers the
        /// severity and rebuilds the error from its message alone. The reassignment is local, so
        /// the state keeps the original error object.
        /// </summary>
        private void DecideErrorSeverity(VersionControlError commitProcessError, bool overallResult)
        {
            var severity = ErrorSeverity.ExternalOperationFailed;
            // if the commit result is ok, but we had some error (t.ex. cleanup/relocate) we need to downgrade the error severity
            // and also strip the stacktrace
            if (overallResult)
            {
                severity = ErrorSeverity.BackupOperationFailed;
                commitProcessError = new VersionControlError(commitProcessError.ErrorMessage);
            }
            versionControlErrorManager.HandleInteractive(commitProcessError, severity);

        }

        /// <summary>
        /// The order of steps matters because every step shares one CommitState. With collaboration
        /// enabled the order is start branch commit, check working copy, collaboration update,
        /// commit and push steps, finish branch commit, then status refresh. Without collaboration
        /// only the check, the commit and push steps and the refresh are added.
        /// </summary>
        private IProcess CreateCommitProcess(IProject project, CommitState state)
        {
            var process = processFactory.Create(ModelerResources.CommitProcessTitle);
            var isCollaborationEnabled = collaborationProvider.IsCollaborationEnabled();
            if (isCollaborationEnabled)
            {
                AddStartBranchCommitStep(project, process, state); // create pending revision
            }
            AddCheckWorkingCopyStep(project, process, state);
            if (isCollaborationEnabled)
            {
                AddCollaborationUpdateStep(project, process, state); // creates actual revision
            }
            AddCommitSteps(project, process, state);
            if (isCollaborationEnabled)
            {
                AddFinishBranchCommitStep(project, process, state);
            }
            statusCacheManager.AddRefreshStep(process);
            return process;
        }

        /// <summary>
        /// Push kinds map to steps as follows: Unsupported gives a commit to the repository; Manual
        /// gives a local commit only; Auto and Silent give a local commit followed by a push. Both
        /// commit variants call the same worker method and differ only in title and description.
        /// </summary>
        private void AddCommitSteps(IProject project, IProcess process, CommitState state)
        {
            if (state.PushKind == PushKind.Unsupported)
            {
                AddCommitToRepositoryStep(project, process, state); // commit files to repository
            }
            else
            {
                AddCommitLocalChangesStep(project, process, state); // commit files in working copy
                if (state.PushKind != PushKind.Manual)
                {
                    AddPushToRepositoryStep(project, process, state); // push if needed
                }
            }
        }

        /// <summary>
        /// Runs in its own progress dialog because the commit process has already been run. It is
        /// called from both error paths of LaunchCommitProcess.
        /// </summary>
        private void RunCancelBranchCommitProcess(IProject project, CommitState state)
        {
            // The update step of the committing process may delete the metadata folder. This is fine in most cases but can go really wrong in a conflicted
            // project.
            // To ensure that there will be no lock on the directory (it will get deleted) we need to create a new process (because the previous was already run and
            // kept disposed references). Since there should be a fast & OK response from the vc, the dialog will not be shown so the user will not need to notice this
            // dialog. Using that infrastructure is easier since it will handle the threading.
            // note that the process runner only takes into account the ProgressException, and not just any exception that any step results in
            progressDialog.Do(ModelerResources.CommitCancelProcessTitle, () =>
            {
                commitWorker.CancelBranchCommit(project, state);
            });
        }

        private void AddStartBranchCommitStep(IProject project, IProcess process, CommitState state)
        {
            AddCommitStep(project, process, state, ModelerResources.CommitStartCommitStepTitle,
                ModelerResources.CommitStartCommitStepDescription, commitWorker.StartBranchCommit);
        }

        private void AddCheckWorkingCopyStep(IProject project, IProcess process, CommitState state)
        {
            AddCommitStep(project, process, state, ModelerResources.CommitCheckWorkingCopyStepTitle,
                ModelerResources.CommitCheckWorkingCopyStepDescription, commitWorker.CheckWorkingCopy);
        }

        private void AddCollaborationUpdateStep(IProject project, IProcess process, CommitState state)
        {
            AddCommitStep(project, process, state, ModelerResources.CommitCollaborationUpdateStepTitle, ModelerResources.CommitCollaborationUpdateStepDescription,
                commitWorker.CollaborationUpdate);
        }

        private void AddFinishBranchCommitStep(IProject project, IProcess process, CommitState state)
        {
            AddCommitStep(project, process, state, ModelerResources.CommitFinishCommitStepTitle,
                ModelerResources.CommitFinishCommitStepDescription, commitWorker.FinishBranchCommit);
        }

        private void AddCommitToRepositoryStep(IProject project, IProcess process, CommitState state)
        {
            AddCommitStep(project, process, state,
                ModelerResources.CommitToRemoteRepositoryStepTitle,
                ModelerResources.CommitToRemoteRepositoryStepDescription,
                commitWorker.CommitToRepositorySilent);
        }

        private void AddCommitLocalChangesStep(IProject project, IProcess process, CommitState state)
        {
            AddCommitStep(project, process, state,
                ModelerResources.CommitLocalChangesStepTitle,
                ModelerResources.CommitLocalChangesStepDescription,
                commitWorker.CommitToRepositorySilent);
        }

        /// <summary>
        /// Shared by commit and Push. A push error is stored in state.ProcessError; for Auto the
        /// step returns true, so later steps such as finish branch commit and refresh still run,
        /// while any other kind returns false and cancels the remaining steps.
        /// </summary>
        private void AddPushToRepositoryStep(IProject project, IProcess process, CommitState state)
        {
            AddCommitStep(project, process, state, Properties.Resources.PushToRepositoryStepTitle,
                Properties.Resources.PushToRepositoryStepDescription,
                (p, s) =>
                {
                    if (commitWorker.PushToRepository(p, s.PushKind).IsError(out var pushError))
                    {
                        s.ProcessError = pushError;
                        return s.PushKind == PushKind.Auto;
                    }

                    return true;
                });
        }

        /// <summary>
        /// Adapts a two-argument step function to the core overload by ignoring the progress info.
        /// </summary>
        private static void AddCommitStep(IProject project, IProcess process, CommitState state, string title, string description, Func<IProject, CommitState, bool> func)
        {
            AddCommitStep(project, process, state, title, description, (_project, _state, _progressInfo) => func(_project, _state));
        }

        /// <summary>
        /// Steps built from an Action always count as successful, so they cannot cancel the process
        /// by return value.
        /// </summary>
        private static void AddCommitStep(IProject project, IProcess process, CommitState state, string title, string description, Action<IProject, CommitState> action)
        {
            AddCommitStep(project, process, state, title, description, (_project, _state, _progressInfo) =>
            {
                action(_project, _state);
                return true;
            });
        }

        /// <summary>
        /// Core step builder: it captures project and state when the step is added, reports the
        /// description when the step runs, and sets info.Cancelled when the function returns false,
        /// which is how any step stops the process.
        /// </summary>
        private static void AddCommitStep(
            IProject project,
            IProcess process,
            CommitState state,
            string title,
            string description,
            Func<IProject, CommitState, IProgressInfo, bool> func)
        {
            process.AddStep(title, false, info =>
            {
                info.ReportMessage(description);
                var success = func(project, state, info);
                if (!success)
                {
                    info.Cancelled = true;
                }
            });
        }
    }
}
