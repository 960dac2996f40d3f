/*
 * Describes the state of a dockable tool window: its id, its badge value, colour and visibility,
 * its dock position, order and visibility with their defaults, its default size, its floating
 * state, current size and location, and the content view model it hosts.
 */
using Eto.Drawing;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core.View.MainWindow;

namespace Zenranix.Modeler.Core.View.ToolWindows
{
	public interface IToolWindowViewModel : IDockableWindowViewModel
	{
		string Id { get; }

		int BadgeValue { get; set; }

		Color BadgeColor { get; set; }

		bool ShowBadge { get; set; }

		DockPosition DefaultDockPosition { get; }

		DockPosition DockPosition { get; set; }

		int DefaultOrder { get; set; }

		int Order { get; set; }

		int DefaultSize { get; }

		/// <summary>
		/// The default visibility will be used, when all the settings are cleared.
		/// </summary>
		bool DefaultIsVisible { get; }

		bool IsVisible { get; set; }

		bool IsFloating { get; set; }

		IToolWindowContentViewModel ContentViewModel { get; }
		Size Size { get; set; }
		Point Location { get; set; }
	}
}
