/*
 * Version control status toolbar. The constructor adds navigation, tasks, update, commit, history
 * and a visual-changes toggle. It raises PropertyChanged for its bindable properties through
 * SetProperty. SetConflictsToolbar adds the conflict controls on demand through a
 * ConflictButtonsViewController, which reads and writes ConflictsDisplayMode. ShowZoomedInControls
 * decides whether the toggle and the conflict separator are visible.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using Eto.Forms;
using JetBrains.Annotations;
using Zenranix.Modeler.Controls;
using Zenranix.Modeler.Controls.Buttons;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.Controls.ToolBar;
using Zenranix.Modeler.Controls.ToolBar.ViewModels;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.SprintrConnector;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Status.Conflicts;
using ToolBar = Zenranix.Modeler.Controls.ToolBar.ToolBar;

namespace Zenranix.Modeler.VersionControl.Status
{
	public class StatusPanelToolBar : ToolBar, INotifyPropertyChanged
	{
		private readonly IProjectManager projectManager;
		private readonly ISprintrConnector sprintrConnector;
		private readonly IUpdaterUI updaterUI;
		private readonly IRevCommitter revCommitter;
		private readonly IVersionControlForms versionControlForms;
		/// <summary>
		/// Reassigned every time AddPurelyVisualChangesToggleButton runs, so it refers to the
		/// newest toggle.
		/// </summary>
		private ToggleButtonViewModel showPurelyVisualChangesToggleButton;
		/// <summary>
		/// Null until the first SetConflictsToolbar call, which is why the visibility handler
		/// checks it.
		/// </summary>
		private ItemViewModel conflictToolbarSeparator;
		private bool showPurelyVisualChanges;
		private bool showZoomedInControls;
		/// <summary>
		/// Null until SetConflictsToolbar; its presence also gates the separator's visibility.
		/// </summary>
		private ConflictButtonsViewController conflictButtonsViewController;
		private ButtonViewModel goToButtonViewModel;
		private ButtonViewModel backButtonViewModel;
		private ConflictsDisplayMode conflictsDisplayMode;
		private IList<CommandButtonDefinition> tasksCommands;
		
		public bool ShowPurelyVisualChanges
		{
			get => showPurelyVisualChanges;
			// Changed only by the toggle's Checked handler.
			private set => this.SetProperty(ref showPurelyVisualChanges, value);
		}

		public bool ShowZoomedInControls
		{
			get => showZoomedInControls;
			set => this.SetProperty(ref showZoomedInControls, value);
		}

		public event PropertyChangedEventHandler PropertyChanged;

		public StatusPanelToolBar(
			IProjectManager projectManager,
			ISprintrConnector sprintrConnector,
			IUpdaterUI updaterUI,
			IRevCommitter revCommitter,
			IVersionControlForms versionControlForms
		)
		{
			this.projectManager = projectManager;
			this.sprintrConnector = sprintrConnector;
			this.updaterUI = updaterUI;
			this.revCommitter = revCommitter;
			this.versionControlForms = versionControlForms;

			// Building every item here makes GoToCommand, BackCommand and TasksButton usable right
			// after construction.
			CollectControls();
		}
		
		public ICommand GoToCommand
		{
			get => goToButtonViewModel.Command;
			set => goToButtonViewModel.Command = value;
		}
		
		public ICommand BackCommand
		{
			get => backButtonViewModel.Command;
			set => backButtonViewModel.Command = value;
		}

		public ConflictsDisplayMode ConflictsDisplayMode
		{
			get => conflictsDisplayMode;
			set => SetProperty(ref conflictsDisplayMode, value);
		}

		public MenuViewModel TasksButton { get; private set; }

		/// <summary>
		/// The getter returns the list last set, or null before any set; setting rebuilds the menu.
		/// </summary>
		public IList<CommandButtonDefinition> TasksCommands
		{
			get { return tasksCommands; }
			set { RefreshTasks(value); }
		}

		private void CollectControls()
		{
			backButtonViewModel = AddButton(EtoIcons.NavigateBackward, null, "Back", "Go back (Backspace)", ToolBarItemAlignment.Left);
			AddSeparatorIfNecessary(ToolBarItemAlignment.Left);
			
			goToButtonViewModel = AddButton(EtoIcons.Export, null, "Go to", "Go to (Enter)", ToolBarItemAlignment.Left);
			AddSeparatorIfNecessary(ToolBarItemAlignment.Left);
			
			TasksButton = AddMenu(null, "Tasks", Array.Empty<MenuItemModel>(), "", ToolBarItemAlignment.Left);
			AddSeparatorIfNecessary(ToolBarItemAlignment.Left);
			
			AddButton(EtoIcons.RevUpdate, OnUpdateClick, "Update", "Retrieve the latest changes from the repository");
			AddButton(EtoIcons.RevCommit, OnCommitClick, "Commit", "Send my changes to the repository");
			AddSeparatorIfNecessary(ToolBarItemAlignment.Left);
			AddButton(EtoIcons.History, OnHistoryClick, "History");

			AddPurelyVisualChangesToggleButton();
		}

		private void AddPurelyVisualChangesToggleButton()
		{
			// The toggle starts hidden, with its checked state taken from ShowPurelyVisualChanges.
			showPurelyVisualChangesToggleButton = (ToggleButtonViewModel) ((ItemViewModel) AddToggleButton(
					null,
					"Show purely visual changes",
					"Toggle to show or hide purely visual changes such as moving domain model entities and microflow activities",
					ShowPurelyVisualChanges,
					ToolBarItemAlignment.Right))
				.SetVisible(false);
			
			// Copies the toggle's Checked into ShowPurelyVisualChanges, which raises
			// PropertyChanged only on a real change.
			Binding.AddPropertyEvent(
				showPurelyVisualChangesToggleButton,
				vm => vm.Checked,
				(sender, args) => ShowPurelyVisualChanges = showPurelyVisualChangesToggleButton.Checked
			);
			
			// The separator is shown only when zoomed-in controls are on and the conflict
			// controller exists.
			Binding.AddPropertyEvent(this, vm => vm.ShowZoomedInControls, (sender, args) =>
			{
				if (showPurelyVisualChangesToggleButton != null)
				{
					showPurelyVisualChangesToggleButton.Visible = ShowZoomedInControls;
				}
				
				if (conflictToolbarSeparator != null)
				{
					conflictToolbarSeparator.Visible = ShowZoomedInControls && conflictButtonsViewController != null;
				}
			});
		}

		public void SetConflictsToolbar(int mineChangesCount, int headChangesCount, string headCaption, Option<ICommand> resolveCommandOption)
		{
			// The controller is created once, so a resolveCommandOption passed in a later call is
			// not used.
			conflictButtonsViewController ??= new ConflictButtonsViewController(this, resolveCommandOption);

			conflictButtonsViewController.CollectControls(mineChangesCount, headChangesCount, headCaption);
			
			// The right-aligned separator is also added only once.
			conflictToolbarSeparator ??= AddSeparatorIfNecessary(ToolBarItemAlignment.Right).Value;

			// Adds another toggle with its own handlers; the field then points to this newest one.
			AddPurelyVisualChangesToggleButton();
		}
		
		private void OnUpdateClick()
		{
			updaterUI.Update(projectManager.Project, RevOperationSource.ShortCut);
		}

		private void OnCommitClick()
		{
			revCommitter.Commit(projectManager.Project, "", RevOperationSource.ShortCut);
		}
		
		private void OnHistoryClick()
		{
			// With no project, a null path is passed on.
			bool isSprintr = sprintrConnector.IsSprintrProject(projectManager.Project?.FilePath);
			versionControlForms.ShowHistoryForm(isSprintr);
		}

		private void RefreshTasks(IList<CommandButtonDefinition> tasks)
		{
			// Each definition becomes a menu item with its text, action and enabled state and no
			// shortcut key; a null list makes Select throw ArgumentNullException.
			var menuItems = tasks
				.Select(c => new ActionMenuItemModel(c.Text, c.Action, null, null, System.Windows.Forms.Keys.None, c.Enabled) as MenuItemModel)
				.ToList();
			
			// The caller's list is stored as given, not copied.
			tasksCommands = tasks;
			TasksButton.Refresh(menuItems);
		}

		private void SetProperty<T>(ref T storage, T value, [CallerMemberName] string propertyName = "")
		{
			// An equal value leaves storage unchanged and raises no event; the property name comes
			// from the calling member.
			if (EqualityComparer<T>.Default.Equals(storage, value)) return;

			storage = value;
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}

		public void FocusBackButton()
		{
			backButtonViewModel.Focus();
		}
	}
}
