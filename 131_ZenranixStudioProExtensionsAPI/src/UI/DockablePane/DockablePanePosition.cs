/*
 * Position of a dockable pane; Left, being zero, is the default value.
 */
namespace Zenranix.StudioPro.ExtensionsAPI.UI.DockablePane;

public enum DockablePanePosition
{
    Left,
    Right,
    Bottom
}
