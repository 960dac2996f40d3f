/*
 * Toolbox states with explicit values: empty, read-only, or holding content.
 */
namespace Zenranix.Modeler.Core.View.ToolWindows
{
	internal enum ToolboxMode
	{
		Empty = 0,
		ReadOnly = 1,
		Content = 2
	}
}
