/*
 * Builds and maintains the conflict section of the status toolbar: a resolve button, a "Show"
 * label and three radio buttons. The buttons switch the toolbar's ConflictsDisplayMode between
 * conflicts, my changes and the head's changes. Each button writes that mode when clicked and
 * reads it back through a Checked binding, so the toolbar property is the one shared state. The
 * first CollectControls call creates the items, and later calls only refresh the counts in two
 * labels.
 */
using System.Windows.Input;
using Eto.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.ToolBar;
using Zenranix.Modeler.Controls.ToolBar.ViewModels;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;
using Panel = Eto.Forms.Panel;

namespace Zenranix.Modeler.VersionControl.Status.Conflicts
{
	internal partial class ConflictButtonsViewController
	{
		/// <summary>
		/// One group name for all three radio buttons, so they are registered together.
		/// </summary>
		private const string CONFLICT_BUTTONS_GROUP_NAME = "ConflictButtons";
		
		private Option<ItemViewModel> separatorViewModelOption;
		private Option<ButtonViewModel> resolveButtonViewModelOption;
		private RadioButtonViewModel showConflictsButtonViewModel;
		private RadioButtonViewModel showMyChangesButtonViewModel;
		private RadioButtonViewModel showTheirChangesButtonViewModel;
		private Panel label;
		
		private readonly StatusPanelToolBar toolbar;
		private readonly Option<ICommand> resolveCommandOption;

		public ConflictButtonsViewController(StatusPanelToolBar toolbar, Option<ICommand> resolveCommandOption)
		{
			this.toolbar = toolbar;
			this.resolveCommandOption = resolveCommandOption;
		}

		/// <summary>
		/// Lowercases the caption and appends the count, e.g. "Main" with 3 gives "Changes in main
		/// (3)"; a null headCaption throws on ToLower.
		/// </summary>
		private static string GetHeadCaption(int theirChangesCount, string headCaption)
		{
			return $"Changes in {headCaption.ToLower()} ({theirChangesCount})";
		}

		public void CollectControls(int mineChangesCount, int theirChangesCount, string headCaption)
		{
			// Both change view models being set means the items were already built, so a repeat
			// call only relabels them instead of adding duplicates.
			if (showMyChangesButtonViewModel != null && showTheirChangesButtonViewModel != null)
			{
				showMyChangesButtonViewModel.Label = $"Changes in mine ({mineChangesCount})";
				showTheirChangesButtonViewModel.Label = GetHeadCaption(theirChangesCount, headCaption);
				return;
			}
			
			CreateResolveButton();
			label = toolbar.AddLabel("Show", ToolBarItemAlignment.Right);
			CreateShowConflictsButton();
			CreateShowMyChangesButton(mineChangesCount);
			CreateHeadChangesButton(theirChangesCount, headCaption);
			// The binding comes last because its delegate touches the label and the radio view
			// models, which must exist by then.
			SetVisibilityBinding();
		}
		
		/// <summary>
		/// One way from the toolbar property: each change of ConflictsDisplayMode runs the
		/// delegate, which shows every conflict item for any mode but None and hides them all for
		/// None.
		/// </summary>
		private void SetVisibilityBinding()
		{
			toolbar
				.Bind(tb => tb.ConflictsDisplayMode, Binding.Delegate<ConflictsDisplayMode>(null, mode =>
				{
					bool isConflictsToolbarVisible = mode != ConflictsDisplayMode.None;
					
					separatorViewModelOption.Do(vm => vm.Visible = isConflictsToolbarVisible);
					resolveButtonViewModelOption.Do(vm => vm.Visible = isConflictsToolbarVisible);
					
					label.Visible = isConflictsToolbarVisible;
					showConflictsButtonViewModel.Visible = isConflictsToolbarVisible;
					showMyChangesButtonViewModel.Visible = isConflictsToolbarVisible;
					showTheirChangesButtonViewModel.Visible = isConflictsToolbarVisible;
				}), DualBindingMode.OneWayToSource);
		}

		/// <summary>
		/// Clicking sets the mode to Conflicts; the converter yields true only for that mode, so
		/// the button is checked exactly while it is active.
		/// </summary>
		private void CreateShowConflictsButton()
		{
			showConflictsButtonViewModel = toolbar.AddRadioButton(
				CONFLICT_BUTTONS_GROUP_NAME,
				EtoIcons.Critical,
				() => toolbar.ConflictsDisplayMode = ConflictsDisplayMode.Conflicts,
				"Conflicts",
				null,
				false,
				ToolBarItemAlignment.Right);
			
			showConflictsButtonViewModel
				.BindChecked(Binding
					.Property(toolbar, (StatusPanelToolBar tb) => tb.ConflictsDisplayMode)
					.Convert(mode => mode == ConflictsDisplayMode.Conflicts));
		}

		/// <summary>
		/// Same pattern for Mine; the label text matches what CollectControls writes on refresh.
		/// </summary>
		private void CreateShowMyChangesButton(int mineConflicts)
		{
			showMyChangesButtonViewModel =
				toolbar.AddRadioButton(
					CONFLICT_BUTTONS_GROUP_NAME,
					EtoIcons.User,
					() => toolbar.ConflictsDisplayMode = ConflictsDisplayMode.Mine,
					$"Changes in mine ({mineConflicts})",
					null,
					false,
					ToolBarItemAlignment.Right);
			
			showMyChangesButtonViewModel.BindChecked(Binding
				.Property(toolbar, (StatusPanelToolBar tb) => tb.ConflictsDisplayMode)
				.Convert(mode => mode == ConflictsDisplayMode.Mine));
		}
		
		/// <summary>
		/// Same pattern for Head, captioned through GetHeadCaption so first and refreshed labels
		/// agree.
		/// </summary>
		private void CreateHeadChangesButton(int theirConflicts, string headCaption)
		{
			showTheirChangesButtonViewModel =
				toolbar.AddRadioButton(
					CONFLICT_BUTTONS_GROUP_NAME,
					EtoIcons.Users,
					() => toolbar.ConflictsDisplayMode = ConflictsDisplayMode.Head,
					GetHeadCaption(theirConflicts, headCaption),
					null,
					false,
					ToolBarItemAlignment.Right);
			
			showTheirChangesButtonViewModel.BindChecked(Binding
				.Property(toolbar, (StatusPanelToolBar tb) => tb.ConflictsDisplayMode)
				.Convert(mode => mode == ConflictsDisplayMode.Head));
		}
	}
}
