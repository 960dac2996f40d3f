/*
 * Supplies the WPF handler for SelectableTreeColumnPanel, backed by a SelectableTreeColumnBorder.
 */
using System.Windows.Media;
using Eto.Forms;
using Eto.Wpf.Forms.Controls;
using Zenranix.Modeler.Controls.Tree;
using Zenranix.Modeler.Utility.Gui;

namespace Zenranix.Modeler.Controls.Windows.Tree
{
	[PlatformHandler(typeof(SelectableTreeColumnPanel.ISelectableTreeColumnPanelHandler))]
	public class SelectableTreeColumnPanelHandler : PanelHandler, SelectableTreeColumnPanel.ISelectableTreeColumnPanelHandler
	{
		public SelectableTreeColumnPanelHandler()
		{
			// A transparent rather than null background keeps empty areas hit-testable, and
			// Focusable false keeps the border out of keyboard focus.
			Control = new SelectableTreeColumnBorder
			{
				Handler = this,
				Focusable = false,
				Background = Brushes.Transparent
			};
		}
	}
}
