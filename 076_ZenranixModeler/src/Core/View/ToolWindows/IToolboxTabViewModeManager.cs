/*
 * Reads a toolbox tab's display mode and changes it, with the setter reporting its outcome as a
 * bool.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Theming;

namespace Zenranix.Modeler.Core.View.ToolWindows
{
	public interface IToolboxTabViewModeManager
	{
		ToolboxTabMode GetViewMode(ToolboxTab toolboxTab);
		bool SetViewMode(ToolboxTab toolboxTab, ToolboxTabMode toolboxTabMode);
	}
}
