/*
 * Adds a merge step that reads the branch through the collaboration provider before merging and,
 * when that read fails, asks the user whether to merge anyway. SyncWithWebModeler classifies the
 * read result, AskUserInterventionForNonFatalError maps known error codes to a warning dialog, and
 * AskToContinueMerging shows that dialog with merge-anyway and cancel choices. The outcome comes
 * back as a success flag plus a separate cancel flag.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.Collaboration;
using Zenranix.Modeler.Collaboration.Results;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.Modeler.SprintrConnector;
using Zenranix.Modeler.Utility.Help;
using Zenranix.Modeler.Utility.Logging;
using Zenranix.Modeler.Properties;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;
using Zenranix.Modeler.VersionControl.Api;

namespace Zenranix.Modeler.VersionControl.ProcessRunners
{
	internal class SyncWithWebModelerStep : MergeProcessStep
	{
		private readonly ICollaborationProvider collaborationProvider;
		private readonly ISprintrConnector sprintrConnector;
		private readonly IHelpPageOpener helpPageOpener;
		private readonly IDialogs dialogs;
		private readonly ILogger logger;

		public SyncWithWebModelerStep(ICollaborationProvider collaborationProvider, ISprintrConnector sprintrConnector, IHelpPageOpener helpPageOpener, IDialogs dialogs, ILogManager logManager)
		{
			this.collaborationProvider = collaborationProvider;
			this.sprintrConnector = sprintrConnector;
			this.helpPageOpener = helpPageOpener;
			this.dialogs = dialogs;
			logger = logManager.GetCurrentClassLogger();
		}

		public void Add(IProcess process, IMergeState state)
		{
			AddProcessStep(process, Zenranix.Modeler.VersionControl.Properties.Resources.RetrieveWebModelerChangesStepTitle, Zenranix.Modeler.VersionControl.Properties.Resources.RetrieveWebModelerChangesStepDescription, false, (info) =>
			{
				// The error container is set whenever the read is not accepted, while cancelling
				// follows cancelProcess; an unhandled result sets both, but a service-unavailable
				// answer other than cancel sets neither.
				if (!SyncWithWebModeler(state, out bool cancelProcess))
				{
					state.ProcessError = new VersionControlErrorContainer(Zenranix.Modeler.VersionControl.Properties.Resources.RetrieveWebModelerChangesDuringMergeFailed, ErrorSeverity.Error, "");
				}
				info.Cancelled = cancelProcess;
			});
		}

		private bool SyncWithWebModeler(IMergeState state, out bool cancelProcess)
		{
			cancelProcess = false;
			// The project ID is derived from the project file path, and the branch is identified
			// by its full name.
			var requestResult = collaborationProvider.TryReadBranch(sprintrConnector.GetSprintrProjectID(state.ProjectFilePath), state.Branch.FullName);
			if (requestResult.IsSuccess())
			{
				return true;
			}

			if (requestResult.IsError(out var error))
			{
				LoggerUtil.Error(logger, $"An error occurred while merging: ErrorCode: {error.ErrorCode}. Message: {error.ErrorMessage}");
				// Example: OutdatedWorkingCopy with merge anyway chosen yields true, so
				// cancelProcess is false and the merge proceeds; choosing cancel, or an unlisted
				// code, yields false and cancels.
				var userActionNeeded = AskUserInterventionForNonFatalError(error.ErrorCode, state.Branch.Name);
				cancelProcess = !userActionNeeded;
				return userActionNeeded;
			}

			if (requestResult.IsServiceUnavailable(out var errorMessage))
			{
				// Unlike the error path, only an explicit cancel answer stops the merge here.
				var userAction = this.AskToContinueMerging(Resources.ServiceUnavailableWhenMergingMessage);
				cancelProcess = userAction == Resources.CancelMergeButtonText;

				LoggerUtil.Error(logger, "An error occurred while merging: " + errorMessage);
				return !cancelProcess;
			}

			// Any other kind of result cancels the process and reports failure.
			cancelProcess = true;

			return false;
		}

		private bool AskUserInterventionForNonFatalError(ErrorCode errorCode, string branchName)
		{
			string userAction = null;
			switch (errorCode)
			{
				case ErrorCode.OutdatedWorkingCopy:
					userAction = this.AskToContinueMerging(string.Format(Resources.MergeOutdatedWorkingCopyMessage, branchName), true);
					break;
				case ErrorCode.ServiceUnavailable:
					userAction = this.AskToContinueMerging(Resources.ServiceUnavailableWhenMergingMessage);
					break;
				case ErrorCode.OperationIsInProcess:
					userAction = this.AskToContinueMerging(Zenranix.Modeler.VersionControl.Properties.Resources.RetrieveWebModelerChangesDuringMergeOperationInProgressFailed);
					break;
			}

			// Codes outside the switch leave userAction null, which never equals the merge-anyway
			// text, so they always cancel.
			return userAction == Resources.MergeAnywayButtonText;
		}

		private string AskToContinueMerging(string message, bool showHelp = false)
		{
			var actions = new List<Zenranix.Modeler.Internationalization.LocalizableString> { Resources.MergeAnywayButtonText, Resources.CancelMergeButtonText };
			// Both dialogs offer merge-anyway and cancel, with cancel passed as the final
			// argument; the troubleshooting link appears only when showHelp is set, which only the
			// outdated-working-copy case does.
			return showHelp
					? dialogs.AskWarning(message, Resources.ReadTroubleshootingLink, helpPageOpener.TroubleshootingPageUrl, actions, Resources.CancelMergeButtonText)
					: dialogs.AskWarning(message, actions, Resources.CancelMergeButtonText);
		}
	}
}
