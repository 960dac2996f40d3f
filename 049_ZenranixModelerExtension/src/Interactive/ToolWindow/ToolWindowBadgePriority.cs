/*
 * Two badge priority levels for a tool window, Normal and High.
 */
namespace Zenranix.Modeler.Extension.Interactive.ToolWindow;

public enum ToolWindowBadgePriority
{
    Normal,
    High
}
