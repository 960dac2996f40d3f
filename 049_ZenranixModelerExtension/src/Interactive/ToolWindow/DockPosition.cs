/*
 * Sides where a tool window can be docked: left, right or bottom.
 */
namespace Zenranix.Modeler.Extension.Interactive.ToolWindow;

public enum DockPosition
{
    Left,
    Right,
    Bottom
}
