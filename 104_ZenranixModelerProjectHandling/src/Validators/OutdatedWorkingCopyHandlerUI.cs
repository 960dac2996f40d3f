/*
 * Asks the user what to do about an outdated working copy. If they choose merge, it parks the
 * current branch and merges the parked branch back into the project. The single-argument overload
 * looks up the project's Sprintr id and its local checkout itself and treats the copy as a
 * collaboration working copy; the longer overload is the shared path. The steps run in order:
 * question dialog, parking through the handler, saving open editors, merging, reloading editors,
 * and then a success message that notes any conflicts, or an error dialog. Choosing resolve later,
 * or a failed park, ends with no further dialog here.
 */
using System;
using Zenranix.Common;
using Zenranix.Modeler.Collaboration;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Properties;
using Zenranix.Modeler.SprintrConnector;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Help;
using Zenranix.Modeler.VersionControl;
using Zenranix.Modeler.VersionControl.Branches;
using Zenranix.Modeler.VersionControl.Api;
using Zenranix.Modeler.VersionControl.Api.Branches;

namespace Zenranix.Modeler.ProjectHandling.Validators
{
	[Service]
	internal class OutdatedWorkingCopyHandlerUI : IOutdatedWorkingCopyHandlerUI
	{
		private readonly ISprintrConnector sprintrConnector;

		private readonly ILocalCheckoutFactory localCheckoutFactory;

		private readonly IDialogs dialogs;

		private readonly IRevMerger revMerger;

		private readonly ITabbedEditorManager tabbedEditorManager;

		private readonly IOutdatedWorkingCopyHandler outdatedWorkingCopyHandler;

		private readonly IHelpPageOpener helpPageOpener;

		private readonly IBranchLineManager branchLineManager;

		public OutdatedWorkingCopyHandlerUI(ISprintrConnector sprintrConnector, ILocalCheckoutFactory localCheckoutFactory, IDialogs dialogs, IRevMerger revMerger, ITabbedEditorManager tabbedEditorManager, IOutdatedWorkingCopyHandler outdatedWorkingCopyHandler, IHelpPageOpener helpPageOpener, IBranchLineManager branchLineManager)
		{
			this.sprintrConnector = sprintrConnector;
			this.localCheckoutFactory = localCheckoutFactory;
			this.dialogs = dialogs;
			this.revMerger = revMerger;
			this.tabbedEditorManager = tabbedEditorManager;
			this.outdatedWorkingCopyHandler = outdatedWorkingCopyHandler;
			this.helpPageOpener = helpPageOpener;
			this.branchLineManager = branchLineManager;
		}

		public void ParkAndMergeWorkingCopy(IProject project)
		{
			string filePath = project.FilePath;
			string sprintrProjectID = sprintrConnector.GetSprintrProjectID(filePath);
			// Without a local checkout, the user is not asked and nothing changes.
			Option<(IRemoteRepository, ILocalGitBranch)> checkout = localCheckoutFactory.TryCreate(filePath);
			if (checkout.HasValue)
			{
				(IRemoteRepository, ILocalGitBranch) value = checkout.Value;
				IRemoteRepository repository = value.Item1;
				IRevLine revLine = value.Item2;
				ParkAndMergeWorkingCopy(project, sprintrProjectID, repository, revLine.FullName, true);
			}
		}

		public void ParkAndMergeWorkingCopy(IProject project, string sprintrProjectId, IRemoteRepository repository, string currentBranchFullName, bool isCollaborationWorkingCopy)
		{
			// Only the merge button continues; resolve later, or any other returned label, returns
			// early.
			if (AskUserIntervention(isCollaborationWorkingCopy) != Resources.MergeButtonText)
			{
				return;
			}
			// Parking yields the name of the branch to merge. If parking fails, this method shows
			// nothing itself.
			if (!outdatedWorkingCopyHandler.ParkOutdatedWorkingCopy(sprintrProjectId, currentBranchFullName, out var parkedBranchName))
			{
				return;
			}
			Zenranix.Modeler.Utility.Result result = ProcessMerge(parkedBranchName, repository, project, out var hasConflicts);
			if (Success(result.Successful, result.ErrorMessage))
			{
				dialogs.Info(GenerateSuccessMessage(parkedBranchName, hasConflicts));
			}
		}

		/// <summary>
		/// Returns the success flag, and shows an error dialog only when a failed result carries a
		/// non-empty message.
		/// </summary>
		private bool Success(bool successful, string errorMessage)
		{
			if (successful)
			{
				return true;
			}
			if (!string.IsNullOrEmpty(errorMessage))
			{
				dialogs.Error(errorMessage);
			}
			return false;
		}

		private Zenranix.Modeler.Utility.Result ProcessMerge(string parkedBranchName, IRemoteRepository repository, IProject project, out bool hasConflicts)
		{
			// Open editors are saved before the merge and reloaded after it, so that the editors
			// then show the merged model.
			tabbedEditorManager.SaveOpenEditors(project);
			IRevLine branchRevLine = branchLineManager.CreateBranchRevLine(parkedBranchName);
			bool value = revMerger.Merge(project, repository, branchRevLine, out hasConflicts);
			tabbedEditorManager.LoadOpenEditors(project);
			// The merge flag and a failure message naming the parked branch go into the Result,
			// whose Successful and ErrorMessage are then read by Success.
			return Zenranix.Modeler.Utility.Result.Conditional(value, "Failed to merge parked branch " + parkedBranchName);
		}

		private string GenerateSuccessMessage(string parkedBranchName, bool hasConflicts)
		{
			// For a parked branch named X that has conflicts, the message is "Successfully merged
			// parked branch X." followed by a new line with the conflicts note.
			string text = "Successfully merged parked branch " + parkedBranchName + ".";
			if (hasConflicts)
			{
				text = text + Environment.NewLine + "There are conflicts to resolve.";
			}
			return text;
		}

		private string AskUserIntervention(bool isCollaborationWorkingCopy)
		{
			Internationalization.LocalizableString[] buttonLabels = new Internationalization.LocalizableString[2]
			{
				Resources.MergeButtonText,
				Resources.ResolveLaterButtonText
			};
			// Non-collaboration copies get an info dialog with OutdatedBiDiWorkingCopyMessage, and
			// collaboration copies get a warning. Both dialogs offer merge and resolve later, with
			// merge as the default, plus the troubleshooting link.
			if (!isCollaborationWorkingCopy)
			{
				return dialogs.AskInfo(Resources.OutdatedBiDiWorkingCopyMessage, Resources.ReadTroubleshootingLink, helpPageOpener.TroubleshootingPageUrl, buttonLabels, Resources.MergeButtonText);
			}
			return dialogs.AskWarning(Resources.OutdatedWorkingCopyMessage, Resources.ReadTroubleshootingLink, helpPageOpener.TroubleshootingPageUrl, buttonLabels, Resources.MergeButtonText);
		}
	}
}
