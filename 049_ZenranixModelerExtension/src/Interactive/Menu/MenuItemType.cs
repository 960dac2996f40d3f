using System.ComponentModel;

namespace Zenranix.Modeler.Extension.Interactive.Menu;

/// <summary>
/// The Description text is a human-readable label for each level.
/// </summary>
public enum MenuItemType
{
    /// <summary>
    /// Item will appear at the root main menu level.
    /// </summary>
    [Description("Root level")]
    Root,

    /// <summary>
    /// Item can only be added as child of another menu item.
    /// </summary>
    [Description("Child level")]
    Child,

    /// <summary>
    /// Item will appear under Tools submenu level.
    /// </summary>
    [Description("Tools submenu level")]
    Tools
}
