/*
 * Enumerates the menu groups for tool windows, starting with Default.
 */
namespace Zenranix.Modeler.Core.View.ToolWindows
{
	public enum ToolWindowMenu
	{
		Default,
		DebugWindows,
		SupportTools
	}
}
