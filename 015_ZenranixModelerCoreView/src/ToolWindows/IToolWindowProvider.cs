/*
 * Describes a tool window for registration: id, titles, menu placement, default docking and sizes,
 * its view and view model, and extra menu items. Its values match the parameters of the
 * RegisterToolWindow methods on the dock control and main menu view models. IToolWindowViewModel
 * is the view model that is built from them: it keeps the same defaults and adds badge, visibility
 * and menu item state.
 */
using System.Collections.Generic;
using Eto.Drawing;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Core.View.MainWindow;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.ToolWindows
{
	[RegisterAll]
	public interface IToolWindowProvider
	{
		string Id { get; }
		string Title { get; }
		string MenuItemTitle { get; }
		/// <summary>
		/// Chooses which kind of dynamically added menu applies to this tool window; None is one of
		/// the options.
		/// </summary>
		DynamicallyAddedMenuKind DynamicallyAddedMenu { get; }
		int MenuItemPosition { get; }
		bool DefaultIsVisible { get; }
		DefaultDockPosition DefaultDockPosition { get; }
		int DefaultSize { get; }
		int MinSize { get; }
		int Order { get; }
		IDockableWindowContent View { get; }
		IToolWindowContentViewModel ViewModel { get; }
		/// <summary>
		/// Disable the view. This flag can be used in views that consist of multiple views, like the task view, which has two separate child views.
		/// </summary>
		bool IsEnabled { get; }

		void Init();
		/// <summary>
		/// Feeds the getExtraMenuItems parameter of the main menu's RegisterToolWindow.
		/// </summary>
		IEnumerable<IMenuItemViewModel> GetExtraMenuItems();
	}

	public interface IToolWindowViewModel : IDockableWindowViewModel, System.ComponentModel.INotifyPropertyChanged
	{
		string Id { get; }

		int BadgeValue { get; set; }

		Color BadgeColor { get; set; }

		bool ShowBadge { get; set; }

		DefaultDockPosition DefaultPosition { get; }

		int Order { get; }

		int DefaultSize { get; }

		bool DefaultIsVisible { get; }

		/// <summary>
		/// Current visibility can be set, unlike DefaultIsVisible, which is read-only.
		/// </summary>
		bool IsVisible { get; set; }

		int MinSize { get; }

		/// <summary>
		/// Can be set, so the menu item can be attached after the view model exists.
		/// </summary>
		IMenuItemViewModel MenuItemViewModel { get; set; }

		IToolWindowContentViewModel ContentViewModel { get; }
	}
}
