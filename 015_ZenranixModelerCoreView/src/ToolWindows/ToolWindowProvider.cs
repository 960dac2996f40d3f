using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Core.View.MainWindow;

namespace Zenranix.Modeler.Core.View.ToolWindows
{
	/// <summary>
	/// Consists of a IDockableWindowContent and IToolWindowContentViewModel
	/// </summary>
	public abstract class ToolWindowProvider : IToolWindowProvider
	{
		/// <summary>
		/// Id, Title and menu entries describe the window before Init runs; View and ViewModel are
		/// only set once Init has been called.
		/// </summary>
		public abstract string Id { get; }
		public abstract string Title { get; }
		public abstract string MenuItemTitle { get; }
		public virtual DynamicallyAddedMenuKind DynamicallyAddedMenu => DynamicallyAddedMenuKind.None;
		public abstract int MenuItemPosition { get; }

		public abstract bool DefaultIsVisible { get; }

		public abstract DefaultDockPosition DefaultDockPosition { get; }

		/// <summary>
		/// Width for side docks, height for the bottom dock.
		/// </summary>
		public virtual int DefaultSize => 280;

		public virtual int MinSize => 0;

		public abstract int Order { get; }

		/// <summary>
		/// Can be overridden if the provider should not be loaded for some reason. This is useful if a provider is enabled/disabled on runtime
		/// </summary>
		public virtual bool IsEnabled => true;

		public abstract IDockableWindowContent View { get; }

		public virtual IEnumerable<IMenuItemViewModel> GetExtraMenuItems()
		{
			return Enumerable.Empty<IMenuItemViewModel>();
		}

		public abstract IToolWindowContentViewModel ViewModel { get; }
		public abstract void Init();
	}
}
