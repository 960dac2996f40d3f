/*
 * Panel base for docked tool-window content; OnToolWindowClosing does nothing unless overridden.
 */
using System.ComponentModel;
using Eto.Forms;
using Zenranix.Modeler.Core.Gui;

namespace Zenranix.Modeler.Core.View.ToolWindows
{
	public class ToolWindowControl : Panel, IDockableWindowContent
	{
		public virtual void OnToolWindowClosing(CancelEventArgs cancelEventArgs)
		{
		}
	}
}
