/*
 * Carries out the commit stages that share one CommitState, and defines the state and placeholder
 * types passed between them. StartBranchCommit opens a server-side collaboration commit when it
 * can, and its flag gates later steps. CheckWorkingCopy and CollaborationUpdate decide whether an
 * outdated working copy blocks the commit or gets updated. The commit runs through the
 * version-control commit operation, and FinishBranchCommit or CancelBranchCommit closes the server
 * process. Silent paths store errors in CommitState.ProcessError, while interactive paths show
 * them. Push failures become messages that depend on whether the push was automatic or manual.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Zenranix.Common;
using Zenranix.Modeler.Analytics.Events;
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
using Zenranix.Modeler.UIFramework.Progress;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Help;
using Zenranix.Modeler.VersionControl.AnalyticsEvents;
using Zenranix.Modeler.VersionControl.Svn;
using ErrorCode = Zenranix.Modeler.Collaboration.ErrorCode;
using LabResources = Zenranix.Modeler.VersionControl.Properties.Resources;
using NotSupportedException = System.NotSupportedException;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;
using Zenranix.Modeler.VersionControl.Api.RevisionMetadata;
using Zenranix.Modeler.VersionControl.Api.Status;
using Zenranix.Modeler.VersionControl.Api;

namespace Zenranix.Modeler.VersionControl
{
  [Service]
  internal class CommitWorker : ICommitWorker
  {
    private readonly IUpdaterUI _updaterUI;
    private readonly ISvnConnector _svnConnector;
    private readonly IDialogs _dialogs;
    private readonly ICollaborationProvider _collaborationProvider;
    private readonly ISprintrConnector _sprintrConnector;
    private readonly IHelpPageOpener _helpPageOpener;
    private readonly IAnalyticsEventManager _analyticsEventManager;
    private readonly IVersionControlManager _versionControlManager;
    private readonly IVersionControlErrorManager _versionControlErrorManager;

    public CommitWorker(IUpdaterUI updaterUI, ISvnConnector svnConnector, IDialogs dialogs,
      ICollaborationProvider collaborationProvider, ISprintrConnector sprintrConnector,
      IHelpPageOpener helpPageOpener, IAnalyticsEventManager analyticsEventManager,
      IVersionControlManager versionControlManager, IVersionControlErrorManager versionControlErrorManager)
    {
      _updaterUI = updaterUI;
      _svnConnector = svnConnector;
      _dialogs = dialogs;
      _collaborationProvider = collaborationProvider;
      _sprintrConnector = sprintrConnector;
      _helpPageOpener = helpPageOpener;
      _analyticsEventManager = analyticsEventManager;
      _versionControlManager = versionControlManager;
      _versionControlErrorManager = versionControlErrorManager;
    }

    /// <summary>
    /// On success the tracker is kept and the flag copies whether the branch is a collaboration
    /// branch. A non-collaboration branch still returns true, but Finish and Cancel then do
    /// nothing.
    /// </summary>
    public bool StartBranchCommit(IProject project, CommitState state)
    {
      VersionControlError error;
      var sprintrProjectID = _sprintrConnector.GetSprintrProjectID(project.FilePath);
      var commitTaskResult = _collaborationProvider.StartCommit(sprintrProjectID, state.BranchFullName);
      if (RequestResult.IsSuccess(commitTaskResult, out var commitProcesTracker))
      {
        state.IsCollaborationCommitInProgress = commitProcesTracker.IsCollaborationBranch;
        state.CommitProcessTracker = commitProcesTracker;
        return true;
      }
      else
      {
        // On failure the flag is cleared, and the outdated-working-copy case is remembered for the
        // continue decision below.
        state.IsCollaborationCommitInProgress = false;
        state.IsWorkingCopyOutdated = RequestResult.IsSpecificError(commitTaskResult, ErrorCode.OutdatedWorkingCopy);
      }

      // A server operation already in progress is reported as a plain info message and stops the
      // commit, instead of showing the generic error dialog.
      if (RequestResult.IsSpecificError(commitTaskResult, ErrorCode.OperationIsInProcess))
      {
        state.IsCollaborationCommitInProgress = false;
        _dialogs.Info(Resources.RepositoryServiceOperationInProgressMessage);
        _analyticsEventManager.SendEvent(() =>
          new StartCommitFailedEvent(Resources.RepositoryServiceOperationInProgressMessage));
        return false;
      }

      // It's fine to continue if it's because the server is unavailable or absent or the WC is just outdated.
      if (AllowedToContinueCommitAsNonCollaboration(commitTaskResult, state))
        return true;

      // Any other failure shows the support dialog. The analytics event is sent only when the
      // state already holds an error, because the request failure itself is not stored in
      // ProcessError.
      _dialogs.Error(Resources.CommitStartCommitStepError, string.Empty, Resources.ContactSupportLink, _helpPageOpener.SupportPageUrl);
      if (state.ProcessError.TryGetValue(out error))
        _analyticsEventManager.SendEvent(() => new StartCommitFailedEvent(error.ErrorMessage));
      return false;
    }

    private bool AllowedToContinueCommitAsNonCollaboration(IRequestResult<CommitProcessTracker> commitTaskResult,
      CommitState state)
    {
      // True when the service is unavailable, in either reported form, or the working copy is
      // outdated. The commit then proceeds as an ordinary one with no server-side process.
      return RequestResult.IsServiceUnavailable(commitTaskResult, out string _) ||
             RequestResult.IsSpecificError(commitTaskResult, ErrorCode.ServiceUnavailable) ||
             state.IsWorkingCopyOutdated;
    }

    public bool CheckWorkingCopy(IProject project, CommitState state)
    {
      var result = _versionControlManager.GetOperation<ICheckWorkingCopyOperation>(project.ProjectDir)
        .Execute(project.ProjectDir);
      if (result.IsError(out var err))
      {
        state.ProcessError = err;
        return false;
      }

      // Example: if an update is needed and a local commit is impossible, the method returns true
      // with no error while a collaboration commit is in progress, so CollaborationUpdate can
      // update. Otherwise it returns false with the out-of-date error.
      state.IsUpdateNecessary = result.OkValue.IsUpdateNecessary;

      if (!state.IsUpdateNecessary)
        return true;

      // continue working only if we can commit locally
      if (result.OkValue.CanCommitLocally)
        return true;

      // attempt to continue, but unlikely you can actually commit / collaboration is in progress
      if (!state.IsCollaborationCommitInProgress)
      {
        state.ProcessError = new VersionControlError(Resources.CommitToRepositoryFileSystemOutOfDateError);
      }

      return state.IsCollaborationCommitInProgress;
    }

    public bool CollaborationUpdate(IProject project, CommitState state, Utility.Progress.IProgressInfo info)
    {
      // only perform the update if when its a collaboration branch needs an update, otherwise let the Subversion commit report this as error
      if (!state.IsUpdateNecessary || !state.IsCollaborationCommitInProgress)
        return true;

      // The flag is cleared before updating, so a second call on the same state returns true at
      // once even if this update fails.
      state.IsUpdateNecessary = false;
      var result = _updaterUI.SilentUpdate(project, info);
      if (result.Failed)
      {
        state.ProcessError = new VersionControlError(result.ErrorMessage);
        return false;
      }

      // Conflicts after the update record an error but do not return early, so the local-changes
      // check still runs. Any error in ProcessError, including one left by an earlier step, makes
      // the method return false.
      if (_svnConnector.GetChanges(project.ProjectDir, false, false).Any(s => s.Conflicted))
      {
        state.ProcessError = new VersionControlError(Resources.ProjectContainsConflictsCheckChangesDock);
      }

      // The Git collaboration step commits what the update left on disk.
      var changesAfterUpdate = _versionControlManager.GetOperation<IGetChangesOnDiskOperation>(project.ProjectDir).Execute(project.ProjectDir);
      // A failing changes query counts as having no local changes rather than as an error.
      state.HasLocalChangesAfterUpdate = !changesAfterUpdate.IsError(out _) && changesAfterUpdate.OkValue.Any();

      return !state.ProcessError.HasValue;
    }

    public void FinishBranchCommit(IProject project, CommitState state)
    {
      // There is nothing to finish when no collaboration commit was started, or when it was
      // already finished or cancelled.
      if (!state.IsCollaborationCommitInProgress)
      {
        return;
      }
      try
      {
        var sprintrProjectID = _sprintrConnector.GetSprintrProjectID(project.FilePath);
        _collaborationProvider.FinishCommit(sprintrProjectID, state.BranchFullName, state.CommitProcessTracker);
        // The flag is cleared only after FinishCommit returns. An InvalidOperationException leaves
        // it set, so a later CancelBranchCommit still tries to cancel; other exception types
        // propagate to the caller.
        state.IsCollaborationCommitInProgress = false;
      }
      catch (InvalidOperationException ex)
      {
        _dialogs.Error(ex.Message);
      }
    }

    public void CancelBranchCommit(IProject project, CommitState state)
    {
      if (!state.IsCollaborationCommitInProgress)
      {
        return;
      }
      try
      {
        var sprintrProjectID = _sprintrConnector.GetSprintrProjectID(project.FilePath);
        _collaborationProvider.CancelCommit(sprintrProjectID, state.BranchFullName, state.CommitProcessTracker);
        // Unlike FinishBranchCommit, any exception from the cancel request is shown in a dialog
        // instead of propagating.
        state.IsCollaborationCommitInProgress = false;
      }
      catch (Exception ex)
      {
        _dialogs.Error(ex.Message);
      }
    }

    public bool CommitToRepositorySilent(IProject project, CommitState state)
    {
      // Silent commits store the error for the caller instead of showing it, whereas
      // CommitToRepository shows it and returns None.
      var result = DoCommit(project, state.Message, state.Metadata, silent: true);
      if (result.IsError(out var err))
      {
        state.ProcessError = err;
        return false;
      }
      state.Revision = result.OkValue;
      return true;
    }

    public Option<Revision> CommitToRepository(IProject project, string message, RevisionMetadata metadata)
    {
      var result = DoCommit(project, message, metadata, silent: false);
      if (result.IsError(out var err))
      {
        _versionControlErrorManager.HandleInteractive(err, ErrorSeverity.Info);
        return Option.None;
      }

      return Option.Some(result.OkValue);
    }

    public Result<Nothing, VersionControlError> PushToRepository(IProject project, PushKind pushKind)
    {
      // Push and DoCommit resolve the repository directory from the project file path rather than
      // from ProjectDir.
      var dir = Path.GetDirectoryName(project.FilePath);
      var result = _versionControlManager.GetOperation<IPushChangesOperation>(dir).Execute(dir);
      if (result.IsError(out var err))
      {
        // WE SHOULD NOT SHOW DIALOGS BEFORE FINISHING COLLABORATION COMMIT PROCESS
        if (_collaborationProvider.IsCollaborationEnabled(null))
          throw new NotImplementedException("we should not show dialogs before finishing the collaboration commit process.");

        return NewResult.Error(GeneratePushError(err, pushKind));
      }

      return NewResult.Ok();
    }

    private VersionControlError GeneratePushError(VersionControlError pushError, PushKind pushKind)
    {
      // Automatic pushes append a blank line and the push-after-commit text to the raw message,
      // while manual pushes start from the raw message alone. The details are kept unchanged in
      // every case.
      string errorString = pushKind == PushKind.Auto
        ? pushError.ErrorMessage + Environment.NewLine + Environment.NewLine +
          LabResources.PushAfterCommitErrorMessage
        : pushError.ErrorMessage;
      string details = pushError.ErrorDetails;

      // Authentication, missing tracking branch and unavailable server keep the message built
      // above. Remote changes and every other error replace it with fixed text chosen by push
      // kind. For example, a manual push with an unknown error shows only the manual-push text,
      // and the original message is dropped.
      switch (pushError)
      {
        case GitAuthenticationError _:
        case NoRemoteTrackingBranchError _:
        case TeamServerUnavailableError _:
          // those messages are good enough
          break;

        case RemoteChangesError _:
          errorString = pushKind == PushKind.Auto
            ? LabResources.PushHasRemoteChangesErrorMessage
            : LabResources.PushManuallyHasRemoteChangesErrorMessage;
          break;
        default:
          errorString = pushKind == PushKind.Auto
            ? LabResources.PushAfterCommitErrorMessage
            : LabResources.PushManuallyErrorMessage;
          break;
      }

      return new VersionControlError(errorString, details);
    }

    private Result<Revision, VersionControlError> DoCommit(IProject project, string message, IRevisionMetadata metadata, bool silent)
    {
      var dir = Path.GetDirectoryName(project.FilePath);
      var operation = _versionControlManager.GetOperation<ICommitOperation>(dir);
      return operation.Execute(new CommitRequest(dir, message, metadata), silent);
    }
  }

  /// <summary>
  /// Holds the result of PrepareCommit: flags and file changes from the working-copy step, plus the
  /// overall outcome, which stays Ok unless a step or the failed run records an error.
  /// </summary>
  internal class CommitPreparationState
  {
    public CommitPreparationState()
    {
      ProcessResult = NewResult.Ok();
    }

    public bool IsUpdateNecessary { get; set; }
    public bool CanCommitLocally { get; set; }
    public IEnumerable<FileChange> FileChanges { get; set; }
    public Result<Nothing, VersionControlError> ProcessResult { get; set; }
  }

  public class CommitState
  {
    /// <summary>
    /// Metadata starts null and ProcessError starts empty. CollaborationUpdate returns false
    /// whenever ProcessError holds a value, so an error left by an earlier step blocks it.
    /// </summary>
    public CommitState()
    {
      Message = string.Empty;
      Metadata = null;
      ProcessError = Option.None;
    }

    public string Message { get; set; }
    public IRevisionMetadata Metadata { get; set; }
    public bool IsUpdateNecessary { get; set; }
    public bool HasLocalChangesAfterUpdate { get; set; }
    public Revision Revision { get; set; }

    // Set to true only if a collaboration commit process is normally in progress. Setting this to true by hand will pass all checks until the actual commit
    public bool IsCollaborationCommitInProgress { get; set; }
    public bool IsWorkingCopyOutdated { get; set; }

    public string BranchFullName { get; set; }
    public CommitProcessTracker CommitProcessTracker { get; set; }

    public PushKind PushKind { get; set; }
    public Option<VersionControlError> ProcessError { get; set; }
  }

  public class EmptyCommitInfo : ICommitInfo
  {
    /// <summary>
    /// A single metadata instance is shared by every EmptyCommitInfo object.
    /// </summary>
    private static readonly RevisionMetadata EMPTY_METADATA = new RevisionMetadata("(unknown)");

    /// <summary>
    /// Placeholder commit details: the root revision, empty author and message, no disk changes,
    /// and the time this object was created rather than any real commit time.
    /// </summary>
    public EmptyCommitInfo()
    {
      Revision = Revision.Root;
      Author = "";
      Time = DateTime.Now;
      UserMessage = "";
      Metadata = EMPTY_METADATA;
      ChangesOnDisk = Enumerable.Empty<RevFileStatusItem>();
      SilentConvert = false;
    }

    public string Author { get; }
    public string UserMessage { get; }
    public IRevisionMetadata Metadata { get; }
    public Revision Revision { get; }
    /// <summary>
    /// Each instance gets its own empty, modifiable parent list.
    /// </summary>
    public IList<Revision> ParentsRevisions { get; } = new List<Revision>();
    public bool VersionChanged { get; set; }
    public IEnumerable<RevFileStatusItem> ChangesOnDisk { get; }
    public DateTime Time { get; }
    public bool SilentConvert { get; }
  }
}
