/*
 * Serves as the base for tool-window content view models and links each one to the tool-window
 * view model that hosts it. Setting ToolWindowViewModel moves the PropertyChanged subscription
 * from the old host to the new one. When the host reports IsSelected and the window is now
 * selected, UpdateAsync runs without being awaited, so subclasses override it to reload their
 * content. Title and badge calls forward to the host and do nothing while no host is set.
 */
using System.ComponentModel;
using System.Threading.Tasks;
using Zenranix.Modeler.Controls.ViewModels;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility.Threading;

namespace Zenranix.Modeler.Core.View.ToolWindows
{
	public abstract class ToolWindowContentViewModelBase : ViewModel, IToolWindowContentViewModel
	{
		public enum ToolWindowBadgeSeverity
		{
			Normal,
			High
		}

		private IToolWindowViewModel toolWindowViewModel;

		public virtual IToolWindowViewModel ToolWindowViewModel
		{
			get { return this.toolWindowViewModel; }
			set
			{
				// Unsubscribing from the old host first stops a replaced host from still
				// triggering reloads.
				if (this.toolWindowViewModel != null)
				{
					this.toolWindowViewModel.PropertyChanged -= this.OnToolWindowViewModelPropertyChanged;
				}

				this.toolWindowViewModel = value;

				if (this.toolWindowViewModel != null)
				{
					this.toolWindowViewModel.PropertyChanged += this.OnToolWindowViewModelPropertyChanged;
				}
			}
		}

		private void OnToolWindowViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Only the change to selected triggers a reload; deselection is ignored.
			if (e.PropertyName == nameof(toolWindowViewModel.IsSelected) && this.IsSelected)
			{
				// Reload provider.
				this.UpdateAsync().FireAndForget();
			}
		}

		protected bool IsSelected => this.ToolWindowViewModel?.IsSelected ?? false;

		public LocalizableString Title
		{
			get => this.ToolWindowViewModel?.Title ?? LocalizableString.Empty;
			set
			{
				if (this.ToolWindowViewModel != null)
				{
					this.ToolWindowViewModel.Title = value;
				}
			}
		}

		public void UpdateBadge(bool badgeVisible = true, int badgeValue = 0, ToolWindowBadgeSeverity badgeSeverity = ToolWindowBadgeSeverity.Normal)
		{
			if (this.ToolWindowViewModel == null) return;

			this.ToolWindowViewModel.ShowBadge = badgeVisible;
			this.ToolWindowViewModel.BadgeValue = badgeValue;

			// Any severity other than the two named cases leaves the previous badge color in
			// place.
			switch (badgeSeverity)
			{
				case ToolWindowBadgeSeverity.Normal:
					this.ToolWindowViewModel.BadgeColor = ColorScheme.DockControl.ToolWindowBadgeBackgroundDefault;
					break;
				case ToolWindowBadgeSeverity.High:
					this.ToolWindowViewModel.BadgeColor = ColorScheme.DockControl.ToolWindowBadgeBackgroundError;
					break;
			}
		}
		
		protected virtual Task UpdateAsync() => Task.CompletedTask;
	}
}
