/*
 * Describes one tool window: its id and titles, menu placement, default visibility and dock
 * position, order, and the view and view model it supplies. Only Menu, IsEnabled and
 * GetExtraMenuItems have defaults: the default menu, enabled, and no extra menu items.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Core.View.MainWindow;
using Zenranix.Modeler.Internationalization;

namespace Zenranix.Modeler.Core.View.ToolWindows
{
	public abstract class ToolWindowProvider : IToolWindowProvider
	{
		public abstract string Id { get; }
		public abstract LocalizableString Title { get; }
		public abstract LocalizableString MenuItemTitle { get; }
		public virtual ToolWindowMenu Menu => ToolWindowMenu.Default;
		public abstract int MenuItemPosition { get; }
		public virtual bool IsEnabled => true;
		public abstract bool DefaultIsVisible { get; }
		public abstract DockPosition DefaultDockPosition { get; }
		public abstract int Order { get; }
		public abstract IDockableWindowContent View { get; }
		public abstract IToolWindowContentViewModel ViewModel { get; }
		public virtual IEnumerable<IMenuItemViewModel> GetExtraMenuItems() => new IMenuItemViewModel[0];

		public abstract void Init();
	}
}
