/*
 * Kinds of dynamically added menu that a tool window provider can declare.
 */
namespace Zenranix.Modeler.Core.View.MainWindow
{
	public enum DynamicallyAddedMenuKind
	{
		None,
		DebugWindows,
		Separator
	}
}
