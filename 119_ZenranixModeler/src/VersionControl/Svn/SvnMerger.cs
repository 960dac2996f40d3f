/*
 * Runs an SVN merge as an ordered multi-step progress process. DoMerge casts the shared merge
 * state to SvnMergeState and queues steps that read and write that same object: an optional sync
 * with the web modeler that can move EndRevision, revision checks, backup, project info load, an
 * optional gathering of incoming file paths, the SVN merge itself, file conversion and project
 * merge, conflict checks and refreshes. The steps run in the order they are added, so later steps
 * see the values earlier ones stored in the state.
 */
using Zenranix.Common;
using Zenranix.Modeler.Collaboration;
using Zenranix.Modeler.Collaboration.Results;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Core.VersionControl.Operations;
using Zenranix.Modeler.Core.VersionControl.Operations.Errors;
using Zenranix.Modeler.Core.VersionControl.Operations.Requests;
using Zenranix.Modeler.Deployment;
using Zenranix.Modeler.Properties;
using Zenranix.Modeler.SprintrConnector;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Help;
using Zenranix.Modeler.Utility.Logging;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.Modeler.VersionControl.Branches;
using Zenranix.Modeler.VersionControl.Status;
using SharpSvn;
using System;
using System.Collections.ObjectModel;
using System.Runtime.ExceptionServices;
using IProcessFactory = Zenranix.Modeler.Deployment.IProcessFactory;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;
using Zenranix.Modeler.VersionControl.Api;
using Zenranix.Modeler.VersionControl.Api.Branches;

namespace Zenranix.Modeler.VersionControl.Svn
{
	[Service]
	internal class SvnMerger : IMerger
	{
		private readonly IProcessFactory processFactory;
		private readonly ICollaborationProvider collaborationProvider;
		private readonly IUpdater updater;
		private readonly IDialogs dialogs;
		private readonly ILocalCheckoutFactory localCheckoutFactory;
		private readonly ISvnConnector svnConnector;
		private readonly IVersionControlManager versionControlManager;
		private readonly IVersionControlErrorManager versionControlErrorManager;
		private readonly ISprintrConnector sprintrConnector;
		private readonly IProcessRunnerFactory processRunnerFactory;
		private readonly IStatusCacheManager statusCacheManager;
		private readonly IHelpPageOpener helpPageOpener;
		private readonly IRevMergerCommonLogicProvider commonLogic;
		private readonly ILogger logger;

		public VersionControlSystem VersionControlSystem
		{
			get
			{
				return VersionControlSystem.Svn;
			}
		}

		public SvnMerger(IProcessFactory processFactory, ICollaborationProvider collaborationProvider, IUpdater updater, IDialogs dialogs, ILocalCheckoutFactory localCheckoutFactory, ISvnConnector svnConnector, IVersionControlManager versionControlManager, IVersionControlErrorManager versionControlErrorManager, ISprintrConnector sprintrConnector, IProcessRunnerFactory processRunnerFactory, IStatusCacheManager statusCacheManager, IHelpPageOpener helpPageOpener, IRevMergerCommonLogicProvider commonLogic)
		{
			this.logger = LogManager.GetCurrentClassLogger();
			this.processFactory = processFactory;
			this.collaborationProvider = collaborationProvider;
			this.updater = updater;
			this.dialogs = dialogs;
			this.localCheckoutFactory = localCheckoutFactory;
			this.svnConnector = svnConnector;
			this.versionControlManager = versionControlManager;
			this.versionControlErrorManager = versionControlErrorManager;
			this.sprintrConnector = sprintrConnector;
			this.processRunnerFactory = processRunnerFactory;
			this.statusCacheManager = statusCacheManager;
			this.helpPageOpener = helpPageOpener;
			this.commonLogic = commonLogic;
		}

		public bool DoMerge(IMergeState state)
		{
			SvnMergeState svnMergeState = state as SvnMergeState;
			if (svnMergeState == null)
			{
				// Any other IMergeState implementation is rejected, because every step below needs
				// the SVN-specific fields.
				throw new InvalidOperationException("Expected SVN merge state.");
			}
			IProcess process = this.processFactory.Create(Resources.MergeProcessTitle, false);
			// The web-modeler sync only makes sense when a whole branch is merged, and only when
			// collaboration is on.
			if (svnMergeState.MergeEntireBranch && this.collaborationProvider.IsCollaborationEnabled(null))
			{
				this.AddSyncWithWebModelerStep(process, svnMergeState);
			}
			// The revisions are passed as lambdas so they are read when the step runs; this
			// matters because the sync step can overwrite EndRevision after the steps are queued.
			this.commonLogic.AddCheckVersionStep(process, svnMergeState, () => Revision.Num(svnMergeState.StartRevision), true, "start");
			this.commonLogic.AddCheckVersionStep(process, svnMergeState, () => Revision.Num(svnMergeState.EndRevision), false, "end");
			this.updater.AddBackupProjectStep(process, svnMergeState);
			this.updater.AddLoadMprInfoStep(process, svnMergeState);
			// Only whole-branch merges gather the list of incoming files; other merges leave
			// UnsafeFilePaths as it is.
			if (svnMergeState.MergeEntireBranch)
			{
				this.AddGatherTreeConflictBlacklistStep(process, svnMergeState);
			}
			this.AddSvnMergeStep(process, svnMergeState);
			this.updater.AddConvertFileStep(process, svnMergeState, (RevCheckConflictState s) => s.ConflictBaseFilePath, "start revision");
			this.updater.AddConvertFileStep(process, svnMergeState, (RevCheckConflictState s) => s.ConflictHeadFilePath, "end revision");
			this.updater.AddMergeProjectFileStep(process, svnMergeState);
			// Only a revert adds the extra project conversion step.
			if (svnMergeState.MergeType == MergeType.Revert)
			{
				this.commonLogic.AddConvertProjectStep(process, svnMergeState);
			}
			this.commonLogic.AddCheckFileConflictsStep(process, svnMergeState);
			this.updater.AddRefreshProjectStep(process, svnMergeState);
			this.statusCacheManager.AddRefreshStep(process);
			bool result = false;
			try
			{
				result = this.processRunnerFactory.Create(process).Run();
			}
			catch (ProgressException ex) when (ex.InnerException != null)
			{
				ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
			}
			return result;
		}

		/// <summary>
		/// Whether an error dialog appears depends only on the return value of SyncWithWebModeler;
		/// whether the process stops depends only on the out flag.
		/// </summary>
		private void AddSyncWithWebModelerStep(IProcess process, SvnMergeState state)
		{
			process.AddStep(Resources.RetrieveWebModelerChangesStepTitle, false, delegate (IProgressInfo info)
			{
				info.ReportMessage(Resources.RetrieveWebModelerChangesStepDescription);
				bool flag;
				if (!this.SyncWithWebModeler(state, out flag))
				{
					this.dialogs.Error(Resources.RetrieveWebModelerChangesDuringMergeFailed);
				}
				info.Cancelled = flag;
			});
		}

		/// <summary>
		/// Compares the local checkout with the merge branch at infinite depth and records the path
		/// of each file that the diff reports as anything other than deleted; directories and
		/// deletions are skipped.
		/// </summary>
		private void AddGatherTreeConflictBlacklistStep(IProcess process, SvnMergeState state)
		{
			process.AddStep(Resources.DetermineIncomingChangesStepTitle, false, delegate (IProgressInfo info)
			{
				IProject project = state.Project;
				// Value is read without checking, so this step relies on the project path giving a
				// checkout.
				ValueTuple<IRemoteRepository, ILocalGitBranch> valueTuple = this.localCheckoutFactory.TryCreate(project.FilePath).Value;
				IRemoteRepository item = valueTuple.Item1;
				IRevLine item2 = valueTuple.Item2;
				SvnDiffSummaryArgs svnDiffSummaryArgs = new SvnDiffSummaryArgs();
				svnDiffSummaryArgs.Depth = SvnDepth.Infinity;
				Collection<SvnDiffSummaryEventArgs> collection;
				this.svnConnector.GetDiffSummary(item, item2, state.Branch, svnDiffSummaryArgs, out collection);
				foreach (SvnDiffSummaryEventArgs svnDiffSummaryEventArgs in collection)
				{
					if (svnDiffSummaryEventArgs.NodeKind == SvnNodeKind.File && svnDiffSummaryEventArgs.DiffKind != SvnDiffKind.Deleted)
					{
						state.UnsafeFilePaths.Add(svnDiffSummaryEventArgs.Path);
					}
				}
			});
		}

		private void AddSvnMergeStep(IProcess process, SvnMergeState state)
		{
			process.AddStep(Resources.MergeChangesStepTitle, false, delegate (IProgressInfo info)
			{
				info.ReportMessage(Resources.MergeChangesStepDescription);
				// A failed merge cancels the process; the progress callback is handed on so the
				// merge can report progress.
				if (!this.SvnMerge(state, new Action<long, long>(info.ReportProgress), state.ReintegrateBranch))
				{
					info.Cancelled = true;
				}
			});
		}

		/// <summary>
		/// Delegates to the SVN merge operation; an outdated working copy is reported as a warning,
		/// and every other error with exception severity. The result is true only when the
		/// operation succeeded.
		/// </summary>
		private bool SvnMerge(SvnMergeState state, Action<long, long> reportProgress, bool reintegrate)
		{
			Result<Nothing, VersionControlError> result = this.versionControlManager.GetOperation<IMergeOperation>(VersionControlSystem.Svn).Execute(new MergeRequest(state, reintegrate, reportProgress));
			VersionControlError versionControlError;
			if (result.IsError(out versionControlError))
			{
				ErrorSeverity severity = ((versionControlError is OutdatedWorkingCopyError) ? ErrorSeverity.Warning : ErrorSeverity.Exception);
				this.versionControlErrorManager.HandleInteractive(versionControlError, severity);
			}
			return result.IsOk;
		}

		/// <summary>
		/// Returns whether the merge may go on and sets cancelProcess when it must stop. Four
		/// outcomes are handled: success, an error code, service unavailable, and anything else,
		/// which always cancels.
		/// </summary>
		private bool SyncWithWebModeler(SvnMergeState state, out bool cancelProcess)
		{
			cancelProcess = false;
			IRequestResult requestResult = this.collaborationProvider.TryReadBranch(this.sprintrConnector.GetSprintrProjectID(state.Project.FilePath), state.Branch.FullName);
			if (requestResult.IsSuccess())
			{
				ICommitInfo lastCommit = this.svnConnector.GetLastCommit(state.Repository, state.Branch);
				// On success the end revision moves to the branch's latest commit, so the merge
				// covers changes the web modeler has just written.
				state.EndRevision = lastCommit.Revision.AsNum();
				return true;
			}
			ValueTuple<ErrorCode, string> valueTuple;
			if (requestResult.IsError(out valueTuple))
			{
				LoggerUtil.Error(this.logger, string.Format("An error occurred while merging: ErrorCode: {0}. Message: {1}", valueTuple.Item1, valueTuple.Item2));
				bool flag = this.AskUserInterventionForNonFatalError(valueTuple.Item1, state.Branch.Name);
				// Cancelling mirrors the user's choice: choosing to merge anyway returns true and
				// keeps the process running.
				cancelProcess = !flag;
				return flag;
			}
			string text;
			if (requestResult.IsServiceUnavailable(out text))
			{
				string text2 = this.AskToContinueMerging(Resources.ServiceUnavailableWhenMergingMessage, false);
				// Only an explicit choice of the cancel button stops the process; any other answer
				// lets the merge continue.
				cancelProcess = text2 == Resources.CancelMergeButtonText;
				LoggerUtil.Error(this.logger, "An error occurred while merging: " + text);
				return !cancelProcess;
			}
			cancelProcess = true;
			return false;
		}

		/// <summary>
		/// Returns true only when the user picks the merge-anyway button. Only the outdated working
		/// copy message gets the branch name and the help link; for error codes other than the
		/// three listed, no dialog is shown, text stays null and the result is false.
		/// </summary>
		private bool AskUserInterventionForNonFatalError(ErrorCode errorCode, string branchName)
		{
			string text = null;
			string text2;
			switch (errorCode)
			{
				case ErrorCode.OutdatedWorkingCopy:
					text2 = string.Format(Resources.MergeOutdatedWorkingCopyMessage, branchName);
					text = this.AskToContinueMerging(text2, true);
					break;
				case ErrorCode.ServiceUnavailable:
					text = this.AskToContinueMerging(Resources.ServiceUnavailableWhenMergingMessage, false);
					break;
				case ErrorCode.OperationIsInProcess:
					text = this.AskToContinueMerging(Resources.RetrieveWebModelerChangesDuringMergeOperationInProgressFailed, false);
					break;
			}
			return text == Resources.MergeAnywayButtonText;
		}

		/// <summary>
		/// Offers the two merge buttons and returns the chosen text, which callers compare against
		/// the button resources; with showHelp set, the troubleshooting link and page address are
		/// added.
		/// </summary>
		private string AskToContinueMerging(string message, bool showHelp = false)
		{
			string[] additionalActions = new string[]
			{
				Resources.MergeAnywayButtonText,
				Resources.CancelMergeButtonText
			};
			if (!showHelp)
			{
				return this.dialogs.AskWarning(message, additionalActions, Resources.CancelMergeButtonText);
			}
			return this.dialogs.AskWarning(message, Resources.ReadTroubleshootingLink, this.helpPageOpener.TroubleshootingPageUrl, additionalActions, Resources.CancelMergeButtonText);
		}
	}
}
