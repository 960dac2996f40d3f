/*
 * Describes one tool window: its id, titles, menu placement, default visibility and dock position,
 * order, view and view model, extra menu items, and an enabled flag, with an Init step.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Core.View.MainWindow;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.ToolWindows
{
	[RegisterAll]
	public interface IToolWindowProvider
	{
		string Id { get; }

		LocalizableString Title { get; }
        LocalizableString MenuItemTitle { get; }

        ToolWindowMenu Menu { get; }
        int MenuItemPosition { get; }

        bool DefaultIsVisible { get; }

		DockPosition DefaultDockPosition { get; }

		int Order { get; }

		IDockableWindowContent View { get; }

		IToolWindowContentViewModel ViewModel { get; }

		IEnumerable<IMenuItemViewModel> GetExtraMenuItems();

		bool IsEnabled { get; }

		void Init();
	}
}
