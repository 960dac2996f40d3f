/*
 * Priority of a dockable pane badge; Normal, being zero, is the default.
 */
namespace Zenranix.StudioPro.ExtensionsAPI.UI.DockablePane;

public enum DockablePaneBadgePriority
{
    Normal,
    High
}
