using System.Collections.Generic;

namespace Zenranix.StudioPro.ExtensionsAPI.UI.Menu;

/// <summary>
/// Supplies menus for the application's main menu bar.
/// </summary>
public abstract class MenuBarExtension : UIExtensionBase
{
    /// <summary>
    /// Gets the set of menus to be added to the top bar of the app window.
    /// </summary>
    public abstract IEnumerable<MenuViewModelBase> GetMenus();
}
