/*
 * Toolbar for the console: three level toggles, a clear button, scroll lock and a widget-filter
 * menu. The toggles and the menu write their state into the view model. The view model's events
 * come back on the UI thread to refresh the checks, the count labels and the menu. A flag stops
 * the toggles from sending refreshed values back while they are being set.
 */
using System.Collections.Generic;
using Eto.Drawing;
using Zenranix.Modeler.Controls.ToolBar;
using Zenranix.Modeler.Controls.ToolBar.ViewModels;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility.Logging;

namespace Zenranix.Modeler.WebUI.JSEngine.ToolWindow
{
	class JsConsoleToolBar : ToolBar
	{
		private readonly JsConsoleContentViewModel viewModel;
		private readonly ToggleButtonViewModel infoButton;
		private readonly ToggleButtonViewModel warningButton;
		private readonly ToggleButtonViewModel errorButton;
		private readonly ToggleButtonViewModel scrollLockButton;
		private readonly MenuViewModel filterMenu;

		public JsConsoleToolBar(JsConsoleContentViewModel viewModel)
		{
			this.viewModel = viewModel;
			// The empty label is filled with the count by UpdatButtonCounts.
			infoButton = this.AddToggleButton(JsConsoleContentViewModel.InfoIcon, "");
			infoButton.PropertyChanged += OnButtonChecked;

			warningButton = this.AddToggleButton(JsConsoleContentViewModel.WarningIcon, "");
			warningButton.PropertyChanged += OnButtonChecked;

			errorButton = this.AddToggleButton(JsConsoleContentViewModel.ErrorIcon, "");
			errorButton.PropertyChanged += OnButtonChecked;

			AddSeparatorIfNecessary();

			this.AddButton(EtoIcons.Clear, OnClearLogClick, "Clear");

			scrollLockButton = this.AddToggleButton(EtoIcons.Lock, "Scroll Lock");
			scrollLockButton.PropertyChanged += OnScrollLockChanged;

			// The menu starts empty and is filled by UpdateMenu.
			filterMenu = this.AddMenu(new List<MenuItemModel>(), null, "", "", ToolBarItemAlignment.Right);

			viewModel.LogLevelsChanged += () => Eto.Forms.Application.Instance.Invoke(UpdateButtonStates);
			viewModel.LogLinesChanged += () => Eto.Forms.Application.Instance.Invoke(this.UpdatButtonCounts);
			viewModel.WidgetFilterChanged += () => Eto.Forms.Application.Instance.Invoke(this.UpdateMenu);

			// Events report only later changes, so the initial state is pulled in here.
			UpdateButtonStates();
			UpdatButtonCounts();
			UpdateMenu();
		}

		/// <summary>
		/// Set while UpdateButtonStates writes Checked. Otherwise the first write would push
		/// half-updated states back, such as a new Info value alongside an old Warning value.
		/// </summary>
		private bool updatingButtonState;

		private void UpdateButtonStates()
		{
			updatingButtonState = true;
			infoButton.Checked = viewModel.LogLevelEnabled(Zenranix.Modeler.Utility.Logging.LogLevel.Info);
			warningButton.Checked = viewModel.LogLevelEnabled(Zenranix.Modeler.Utility.Logging.LogLevel.Warning);
			errorButton.Checked = viewModel.LogLevelEnabled(Zenranix.Modeler.Utility.Logging.LogLevel.Error);
			updatingButtonState = false;
		}

		private void UpdatButtonCounts()
		{
			var (numInfo, numWarning, numError) = viewModel.GetLogCounts();

			infoButton.Label = $"{numInfo} Info";
			warningButton.Label = $"{numWarning} Warnings";
			errorButton.Label = $"{numError} Errors";
		}

		private void OnButtonChecked(object sender, System.ComponentModel.PropertyChangedEventArgs args)
		{
			// PropertyChanged fires for every property, including the Label that each count
			// refresh rewrites.
			if (args.PropertyName != nameof(ToggleButtonViewModel.Checked))
				return;

			if (updatingButtonState)
				return;

			// All three levels are pushed. SetLogLevelEnabled ignores the unchanged ones, so only
			// the toggled level raises events.
			viewModel.SetLogLevelEnabled(Zenranix.Modeler.Utility.Logging.LogLevel.Info, infoButton.Checked);
			viewModel.SetLogLevelEnabled(Zenranix.Modeler.Utility.Logging.LogLevel.Warning, warningButton.Checked);
			viewModel.SetLogLevelEnabled(Zenranix.Modeler.Utility.Logging.LogLevel.Error, errorButton.Checked);
		}

		private void OnScrollLockChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			viewModel.ScrollLock = scrollLockButton.Checked;
		}

		private void OnClearLogClick()
		{
			viewModel.ClearLogs();
		}

		/// <summary>
		/// The list is rebuilt in full from the sources in the store. This happens at construction
		/// and on each WidgetFilterChanged.
		/// </summary>
		private void UpdateMenu()
		{
			var menuItems = new List<MenuItemModel>
			{
				new ActionMenuItemModel("All", OnClickShowAll, null, null, System.Windows.Forms.Keys.None, true),
				new SeparatorMenuItemModel("")
			};

			foreach (var (type, icon) in viewModel.GetWidgetTypes())
			{
				// Each toggle captures its own loop variable, so every item sets the filter for
				// its own source.
				var item = new ToggleMenuItemModel(
					type, @checked => viewModel.SetWidgetFilter(type, @checked),
					icon, null, System.Windows.Forms.Keys.None, true, viewModel.WidgetFilterEnabled(type));

				menuItems.Add(item);
			}

			filterMenu.MenuItems = menuItems;
			filterMenu.Label = viewModel.GetFilterCaption();
		}

		private void OnClickShowAll()
		{
			viewModel.ClearFilter();
		}
	}
}
