/*
 * Base for tool-window content view models. Title and badge updates go to the attached
 * ToolWindowViewModel when there is one. Without it, a title is set through
 * LegacyModelerDockControl and badge updates are ignored.
 */
using Zenranix.Modeler.Controls.ViewModels;
using Zenranix.Modeler.DockControls;
using Eto.Drawing;
using Zenranix.Modeler.Theming;

namespace Zenranix.Modeler.Core.View.ToolWindows
{
	public abstract class ToolWindowContentViewModelBase : ViewModel, IToolWindowContentViewModel
	{
		public IToolWindowViewModel ToolWindowViewModel { get; set; }
		public ModelerDockControl LegacyModelerDockControl { get; set; }

		public string Title
		{
			// Returns null whenever ToolWindowViewModel is unset, even if a legacy dock control
			// shows a title.
			get { return ToolWindowViewModel?.Title; }
			set
			{
				if (ToolWindowViewModel == null)
				{
					// LegacyModelerDockControl must be set when ToolWindowViewModel is null.
					LegacyModelerDockControl.SetTabTitle(value);
				}
				else
				{
					ToolWindowViewModel.Title = value;
				}
			}
		}

		public enum ToolWindowBadgeSeverity
		{
			Normal,
			High
		}

		public void UpdateBadge(bool badgeVisible = true, int badgeValue = 0,
			ToolWindowBadgeSeverity badgeSeverity = ToolWindowBadgeSeverity.Normal)
		{
			if (ToolWindowViewModel == null)
			{
				return;
			}

			ToolWindowViewModel.ShowBadge = badgeVisible;
			ToolWindowViewModel.BadgeValue = badgeValue;
			// Normal and High each pick a theme color; any other value keeps the current color
			// while visibility and value still change.
			switch (badgeSeverity)
			{
				case ToolWindowBadgeSeverity.Normal:
					ToolWindowViewModel.BadgeColor = (Color)ColorScheme.Background.ToolWindowBadge;
					break;
				case ToolWindowBadgeSeverity.High:
					ToolWindowViewModel.BadgeColor = (Color)ColorScheme.Background.ToolWindowBadgeHighlight;
					break;
			}
		}
	}
}
