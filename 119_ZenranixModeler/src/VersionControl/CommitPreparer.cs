/*
 * Checks whether a project is ready to commit, then runs one progress process of preparation steps
 * and gathers the outcome in a CommitPreparationState. CheckPrerequisites is the gate to call
 * first. It stops on unsaved documents, a locked working copy, a failed sign-in for Sprintr
 * projects, or conflicts in the status cache. PrepareCommit queues its steps on a single Process
 * in a fixed order: generate files, handle changes on disk, and check the working copy. Unless the
 * call is silent, it then adds a model-error check and a current-sprint lookup. The steps share
 * the state object through closures, so flags written during the run are read afterwards to decide
 * whether to offer an update.
 */
using System;
using System.Windows.Forms;
using Zenranix.Common;
using Zenranix.Modeler.Collaboration;
using Zenranix.Modeler.Collaboration.Results;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Core.VersionControl.Operations;
using Zenranix.Modeler.Core.VersionControl.Operations.Errors;
using Zenranix.Modeler.Core.VersionControl.Operations.Requests;
using Zenranix.Modeler.Core.VersionControl.Operations.Results;
using Zenranix.Modeler.Properties;
using Zenranix.Modeler.SprintrConnector;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Help;
using Zenranix.Modeler.VersionControl.Status;
using LabResources = Zenranix.Modeler.VersionControl.Properties.Resources;
using Process = Zenranix.Modeler.Utility.Progress.Process;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;


namespace Zenranix.Modeler.VersionControl
{
  [Service]
  internal class CommitPreparer : ICommitPreparer
  {
    /// <summary>
    /// Recorded only when the process run fails and no step has already stored a more specific
    /// error in the state.
    /// </summary>
    private const string COMMIT_PREPARATION_FAILED_GENERIC_MESSAGE = "Failed to prepare the commit.";
    private readonly UserManagement.ISignInManager _signInManager;
    private readonly Common.IBackgroundChecker _backgroundChecker;
    private readonly SprintrConnector.ISprintrConnector _sprintrConnector;
    private readonly Core.Gui.IDocumentManager _documentManager;
    private readonly OnlineServices.IOnlineServicesManager _onlineServicesManager;
    private readonly IStatusCacheManager _statusCacheManager;
    private readonly IDialogs _dialogs;
    private readonly ICommitFileManager _commitFileManager;
    private readonly IUpdaterUI _updaterUI;
    private readonly IWorkingCopyLockHandlerUI _workingCopyLockHandlerUI;
    private readonly IVersionControlManager _versionControlManager;
    private readonly IVersionControlErrorManager _versionControlErrorManager;
    private readonly Utility.Settings.IMarketRestrictions _marketRestrictions;

    public CommitPreparer(UserManagement.ISignInManager signInManager, Common.IBackgroundChecker backgroundChecker,
      SprintrConnector.ISprintrConnector sprintrConnector, Core.Gui.IDocumentManager documentManager,
      OnlineServices.IOnlineServicesManager onlineServicesManager, IStatusCacheManager statusCacheManager,
      IDialogs dialogs, ICommitFileManager commitFileManager, IUpdaterUI updaterUI,
      IWorkingCopyLockHandlerUI workingCopyLockHandlerUI, IVersionControlManager versionControlManager,
      IVersionControlErrorManager versionControlErrorManager, Utility.Settings.IMarketRestrictions marketRestrictions)
    {
      _signInManager = signInManager;
      _backgroundChecker = backgroundChecker;
      _sprintrConnector = sprintrConnector;
      _documentManager = documentManager;
      _onlineServicesManager = onlineServicesManager;
      _statusCacheManager = statusCacheManager;
      _dialogs = dialogs;
      _commitFileManager = commitFileManager;
      _updaterUI = updaterUI;
      _workingCopyLockHandlerUI = workingCopyLockHandlerUI;
      _versionControlManager = versionControlManager;
      _versionControlErrorManager = versionControlErrorManager;
      _marketRestrictions = marketRestrictions;
    }

    public bool CheckPrerequisites(IProject project)
    {
      // Each check returns false at its first failure, so later checks such as sign-in and the
      // conflict scan never run once an earlier one fails.
      if (!_documentManager.EnsureAllDocumentsSaved())
        return false;

      if (!_workingCopyLockHandlerUI.EnsureWorkingCopyIsNotLocked(project.ProjectDir))
        return false;

      // Sign-in is required only for projects linked to the Sprintr online service; other projects
      // skip it.
      if (_onlineServicesManager.IsSprintrProject(project))
      {
        var signedIn = _signInManager.SignIn();
        if (!signedIn)
          return false;
      }

      // Fold takes the first lambda when a status cache exists and the second when it is absent. A
      // project with no cached status therefore fails without any message, while any conflict in
      // the cache shows an info dialog and fails.
      var isSuccess = _statusCacheManager.Cache.Fold(revStatusCache =>
      {
        if (revStatusCache.HasConflicts())
        {
          _dialogs.Info(Resources.PrepareCommitPrerequisitesConflictsMessage);
          return false;
        }
        return true;
      }, () => false);

      return isSuccess;
    }

    public CommitPreparationState PrepareCommit(IProject project, bool silent)
    {
      // ProcessResult starts as Ok and is replaced only when a step or the failed run records an
      // error.
      var state = new CommitPreparationState();

      var process = new Process(Resources.PrepareCommitProcessTitle, true);
      // Steps run in the order they are added, so files are generated and disk changes are handled
      // before the working copy is checked.
      AddGenerateFilesStep(project, process);
      AddFileManagementStep(project, process, false);
      AddCheckWorkingCopyStep(project, process, state);

      // Silent preparation skips the model-error check and the sprint lookup, both of which can
      // show dialogs.
      if (!silent)
      {
        AddCheckForErrorsStep(process);

        var sprintrProjectId = _sprintrConnector.GetSprintrProjectID(project.FilePath);
        // The sprint is fetched only when the project has a Sprintr ID, no sprint is set yet, and
        // market restrictions leave the stories API enabled.
        if (sprintrProjectId != null && project.Sprint == Sprint.NO_SPRINT && !_marketRestrictions.StoriesApiDisabled)
        {
          AddRetrieveRunningStoriesStep(project, process, sprintrProjectId);
        }
      }

      // A run can fail without any stored error, for example when the file-management or
      // error-check step cancels. In that case the generic message is recorded so callers still
      // see the failure through ProcessResult.
      if (!UIFramework.Progress.ProgressUtil.Run(process))
      {
        if (!state.ProcessResult.IsError)
        {
          state.ProcessResult = NewResult.Error(new VersionControlError(COMMIT_PREPARATION_FAILED_GENERIC_MESSAGE));
        }
      }

      // The working-copy step writes these flags before it cancels, so they survive a failed run.
      // When an update is needed and a local commit is impossible, the user is asked, and the
      // update runs outside this process.
      if (state.IsUpdateNecessary && !state.CanCommitLocally &&
          _dialogs.AskQuestion(Resources.CommitStateUpdateNecessaryQuestion))
      {
        _updaterUI.Update(project, RevOperationSource.User);
      }

      return state;
    }

    public void AddGenerateFilesStep(IProject project, Utility.Progress.IProcess process)
    {
      process.AddStep(Resources.PrepareCommitGenerateFilesStepTitle, false, (info) =>
      {
        info.ReportMessage(Resources.PrepareCommitGenerateFilesStepDescription);
        _commitFileManager.GenerateFiles(project);
      });
    }

    public void AddFileManagementStep(IProject project, Utility.Progress.IProcess process, bool forSilentCommit)
    {
      process.AddStep(
        forSilentCommit
          ? Resources.PrepareCommitAddFilesStepTitle
          : Resources.PrepareCommitHandleChangesOnDiskStepTitle, true, (info) =>
        {
          info.ReportMessage(forSilentCommit
            ? Resources.PrepareCommitAddFilesStepDescription
            : Resources.PrepareCommitHandleChangesOnDiskStepDescription);
          // When ShowErrorDialog returns true, the step is marked cancelled.
          if (_commitFileManager.DoFileManagement(project).ShowErrorDialog())
            info.Cancelled = true;
        });
    }

    private void AddCheckWorkingCopyStep(IProject project, Utility.Progress.IProcess process,
      CommitPreparationState state)
    {
      process.AddStep(Resources.CommitCheckWorkingCopyStepTitle, false, (info) =>
      {
        info.ReportMessage(Resources.CommitCheckWorkingCopyStepDescription);

        var result = _versionControlManager.GetOperation<ICheckWorkingCopyOperation>(project.ProjectDir)
          .Execute(project.ProjectDir);
        // The error is shown to the user and also stored in the state, so PrepareCommit keeps it
        // instead of the generic message.
        if (result.IsError(out var err))
        {
          _versionControlErrorManager.HandleErrorInteractive(err);
          state.ProcessResult = NewResult.Error(err);
          info.Cancelled = true;
          return;
        }

        var checkResult = result.OkValue;
        state.FileChanges = checkResult.FileChanges;
        state.IsUpdateNecessary = checkResult.IsUpdateNecessary;
        state.CanCommitLocally = checkResult.CanCommitLocally;

        // cancel the operation if an update is needed and we can't commit without an update
        if (state.IsUpdateNecessary && !state.CanCommitLocally)
        {
          info.Cancelled = true;
          return;
        }
      });
    }

    private void AddCheckForErrorsStep(Utility.Progress.IProcess process)
    {
      process.AddStep(Resources.PrepareCommitCheckForErrorsStepTitle, false, (info) =>
      {
        info.ReportMessage(Resources.PrepareCommitCheckForErrorsStepDescription);

        // The background check runs first. The step cancels if cancellation was already requested,
        // or if errors exist and the user declines the warning; with no errors, no question is
        // asked.
        var containsErrors = _backgroundChecker.Check().HasErrors;
        if (info.CancellationPending || containsErrors && !_dialogs.AskWarning(Resources.PrepareCommitCheckForErrorsWarning))
          info.Cancelled = true;
      });
    }

    private void AddRetrieveRunningStoriesStep(IProject project, Utility.Progress.IProcess process, string sprintrProjectID)
    {
      process.AddStep(Resources.PrepareCommitRetrieveStoriesStepTitle, false, (info) =>
      {
        info.ReportMessage(Resources.PrepareCommitRetrieveStoriesStepDescription);
        // A failed lookup only shows an info message and does not cancel, so preparation continues
        // with the sprint still unset.
        var result = _sprintrConnector.GetCurrentSprint(sprintrProjectID);
        if (result.Successful)
        {
          project.Sprint = result.Value;
        }
        else
        {
          _dialogs.Info(Resources.PrepareCommitRetrieveStoriesFailedMessage);
        }
      });
    }
  }
}
