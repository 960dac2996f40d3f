using System.Collections.Generic;

namespace Zenranix.Modeler.Extension.Interactive.Menu;

/// <summary>
/// Supplies the menu items an add-in adds to the application.
/// </summary>
public abstract class ExtensionMenuBase
{
    /// <summary>
    /// Defines all menu extensions provided by a <see cref="ExtensionMenuBase"/> implementation.
    /// </summary>
    public abstract IEnumerable<MenuItemViewModel> CreateMenus();
}
