/*
 * Runs the commit dialog. It collects a non-blank commit message, and a push choice when the
 * checkout supports pushing, and shows the branch, related stories, model changes and disk changes
 * as context. The constructor prepares the state that CollectControls later binds to. It builds
 * the disk-changes part, clears the checked flag on every sprint story, seeds Message from the
 * suggestion and decides whether push is offered. The combo and the text box both edit the same
 * Message property. When the form closes, that message is stored in the settings' recent list,
 * newest first and capped at twenty entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.OnlineServices;
using Zenranix.Modeler.SprintrConnector;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.UserManagement;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Grids;
using Zenranix.Modeler.Controls.Grids;
using Zenranix.Modeler.Utility.Settings;
using Zenranix.Modeler.VersionControl.Branches;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core.VersionControl.Operations;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.VersionControl.Api.RevisionMetadata;
using Zenranix.Modeler.VersionControl.Api;

namespace Zenranix.Modeler.VersionControl
{
	internal class CommitForm : DefaultFormSpec, ICommitForm
	{
		private const int MAXIMUM_RECENT_COMMIT_MESSAGES = 20;

		private readonly IModelerSettingsManager modelerSettingsManager;
		private readonly ILocalCheckoutFactory localCheckoutFactory;
		private readonly IOnlineServicesManager onlineServicesManager;
		private readonly ISprintrConnector sprintrConnector;
		private readonly ISignInManager signInManager;
		private readonly IMarketRestrictions marketRestrictions;
		private readonly IProject project;
		private readonly ICollection<ModelChange> modelChanges;
		private readonly RevChangesOnDiskFormPart changesOnDiskFormPart;
		private readonly bool isPushSupported;

		public CommitForm(IModelerSettingsManager modelerSettingsManager, ILocalCheckoutFactory localCheckoutFactory,
			IOnlineServicesManager onlineServicesManager, ISprintrConnector sprintrConnector, ISignInManager signInManager,
			IVersionControlManager versionControlManager,
			IMarketRestrictions marketRestrictions,
			[NotNull]IProject project, [NotNull]ICollection<ModelChange> modelChanges, [NotNull]IEnumerable<FileChange> fileChanges,
			string suggestedMessage)
		{
			if (fileChanges == null)
				throw new ArgumentNullException("fileChanges");

			this.modelerSettingsManager = modelerSettingsManager;
			this.localCheckoutFactory = localCheckoutFactory;
			this.onlineServicesManager = onlineServicesManager;
			this.sprintrConnector = sprintrConnector;
			this.signInManager = signInManager;
			this.marketRestrictions = marketRestrictions;
			this.project = project ?? throw new ArgumentNullException(nameof(project));
			this.modelChanges = modelChanges ?? throw new ArgumentNullException(nameof(modelChanges));

			// The disk-changes part is built here, not in CollectControls, because CollectControls
			// reads its HasChanges to decide whether to add the tab at all.
			changesOnDiskFormPart = new RevChangesOnDiskFormPart(fileChanges, modelChanges.Count > 0);

			// Every story in the project's sprint is unchecked, so the related-stories list starts
			// with nothing selected for this commit.
			project.Sprint.GetAllStories().ForEach(s => s.NodeChecked = false);

			// A null suggestion becomes empty, so the later Trim calls in validation and in
			// AddRecentMessage never meet null.
			Message = suggestedMessage ?? string.Empty;

			// MaybePush is set to Some(true) only when pushing is supported, so push is checked by
			// default there. Otherwise it is never assigned here, and the checkbox that reads its
			// Value is not added either.
			isPushSupported = versionControlManager.IsOperationSupported<IPushChangesOperation>(project.ProjectDir);
			if (isPushSupported)
				MaybePush = Option.Some(true);
		}

		public override string Title => "Commit";

		public override string HelpPageName => "commit-dialog";

		public string Message { get; private set; }
		public Option<bool> MaybePush { get; private set; }

		public bool ShowDialog()
		{
			return DialogUtils.ShowDialog(this);
		}

		public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
		{
			var infoTable = grp.AddTable(0);
			var maybeRepositoryAndBranch = localCheckoutFactory.TryCreate(project.FilePath);
			if (maybeRepositoryAndBranch.HasValue)
			{
				var currentBranch = maybeRepositoryAndBranch.Value.Item2;
				var branchColumn = infoTable.AddColumn(MAXIMUM_RECENT_COMMIT_MESSAGES, true);
				branchColumn.AddIcon(VersionControlViewUtil.GetBranchIcon(currentBranch).ToEtoImage());
				var branchNameColumn = infoTable.AddColumn(1, false);
				branchNameColumn.AddLabel(currentBranch.Caption);
			}

			var messageGrp = grp.AddGroupBox("Message");
			// The first two entries are headers flagged as fake. The setter ignores them, so
			// picking a header never changes the message.
			var recentMessageItems = new List<RecentMessageItem>
			{
				new RecentMessageItem("Recent messages", true),
				new RecentMessageItem("----------------", true)
			};
			recentMessageItems.AddRange(modelerSettingsManager.Settings.RecentCommitMessages.Select(message => new RecentMessageItem(message, false)));

			// Get always returns the first header, so the combo shows "Recent messages" rather
			// than the last pick. Picking a real entry appends its text to Message with no
			// separator. For example, "Fix " plus "layout" gives "Fix layout".
			messageGrp.AddComboBox("Recent messages", recentMessageItems, i => i.Message)
				.Get(() => recentMessageItems[0])
				.Set(v =>
				{
					if (!v.IsFakeItem)
						Message += v.Message;
				})
				.ShowLabel(false);

			// Validation trims the message, so a message of only spaces is a blocking error, like
			// an empty one.
			messageGrp.AddMultilineTextBox("Message", 5)
				.Get(() => Message)
				.Set(v => Message = v)
				.Validate(() => Validation.BlockingError(!String.IsNullOrEmpty(Message.Trim()), "Please enter a descriptive commit message."))
				.ShowLabel(false)
				.Focused(true);

			var tabControl = grp.AddTabControl();

			// The stories tab appears only for Sprintr projects whose market does not disable the
			// stories API.
			if (onlineServicesManager.IsSprintrProject(project) && !marketRestrictions.StoriesApiDisabled)
			{
				var storiesEditController = new RevStoriesEditController(sprintrConnector, signInManager, project).Height(150);

				var storiesGrp = tabControl.AddTabPage("Related stories", false);
				storiesGrp.AddFormControl("Related stories", storiesEditController)
					.Get(() => true)
					.ShowLabel(false)
					.Resizable(true);
			}

			if (modelChanges.Any())
			{
				var modelChangesGrp = tabControl.AddTabPage("Changes in model", false);

				modelChangesGrp.AddGrid("Changes in model",
						() => modelChanges,
						config => InitModelChangesGrid(project, config, false),
						150)
					.Resizable(true);
			}

			if (changesOnDiskFormPart.HasChanges)
			{
				changesOnDiskFormPart.CollectControls(tabControl.AddTabPage("Changes on disk", false), 150);
			}

			// The checkbox writes Some(value) back, so MaybePush holds the user's last choice
			// whenever push is supported.
			if (isPushSupported)
				grp.AddCheckBox("Also push changes to the remote server")
					.Get(() => MaybePush.Value)
					.Set(value => MaybePush = Option.Some(value));
		}

		/// <summary>
		/// Whatever Message holds when the form closes is passed to AddRecentMessage. Blank text is
		/// dropped there.
		/// </summary>
		public override void OnClosed()
		{
			AddRecentMessage(Message);
		}

		/// <summary>
		/// This builds the model-changes grid columns: status icon, status text, item description
		/// and module. It is internal and static so other views can reuse it. Only when
		/// showGotoButton is true does it add a "Go to" button that opens the changed unit.
		/// </summary>
		internal static void InitModelChangesGrid(IProject project, IEtoGridConfig<ModelChange> config, bool showGotoButton)
		{
			config.AddIconColumn("", MAXIMUM_RECENT_COMMIT_MESSAGES, mc => mc.GetStatusIcon().ToEtoImage())
				.FixedWidth(true);

			config.AddTextColumn("Status", 80, mc => mc.Status)
				.FixedWidth(true);

			config.AddTextColumn("Item", 10, mc => mc.GetUnitDescription());

			config.AddTextColumn("Module", 10, mc => mc.Module);

			if (showGotoButton)
			{
				config.AddToolEditButton(change => GoToUnit(project, change), "Edit")
					.Caption("Go to")
					.Image(EtoIcons.ShowFormAction);
			}
		}

		/// <summary>
		/// It rebuilds the unit dictionary and looks up the change's UnitID. It returns silently if
		/// there is no project or the unit no longer exists. Documents open at a document location,
		/// and other units at a project location.
		/// </summary>
		private static void GoToUnit(IProject project, ModelChange modelChange)
		{
			if (project is null)
				return;

			if (!ProjectUtil.BuildUnitDictionary(project).TryGetValue(modelChange.UnitID, out var unit))
				return;

			if (unit is IDocument document)
				new DocumentLocation(document).GoTo();
			else
				new ProjectLocation(unit).GoTo();
		}


		/// <summary>
		/// This keeps the recent list free of duplicates, newest first and at most
		/// MAXIMUM_RECENT_COMMIT_MESSAGES long. For example, with [a, b, c] and input "b ", the
		/// text is trimmed to "b", its old copy is removed and it is inserted first, giving [b, a,
		/// c]. At 21 entries, the last one is dropped.
		/// </summary>
		private void AddRecentMessage(string message)
		{
			message = message.Trim();
			if (message == "")
				return;

			var messages = modelerSettingsManager.Settings.RecentCommitMessages;

			messages.Remove(message);
			messages.Insert(0, message);

			while (messages.Count > MAXIMUM_RECENT_COMMIT_MESSAGES)
				messages.RemoveAt(messages.Count - 1);
		}



		/// <summary>
		/// This is a row of the recent-messages combo. IsFakeItem marks header rows, which must not
		/// be appended to the message.
		/// </summary>
		private class RecentMessageItem
		{
			public RecentMessageItem(string message, bool isFakeItem)
			{
				Message = message;
				IsFakeItem = isFakeItem;
			}

			public string Message { get; }
			public bool IsFakeItem { get; }
		}
	}
}
