using Eto.Forms;
using Zenranix.StudioPro.ExtensionsAPI.Localization;
using System;
using System.Collections.Generic;

namespace Zenranix.StudioPro.ExtensionsAPI.UI.Menu;

/// <summary>
/// Represents individual items or actions within a menu.
/// <para/>
/// To customize the visual properties of the corresponding <see cref="ButtonMenuItem"/>, use the <see cref="SetMenuFormat"/> method in an extension.
/// </summary>
/// <param name="caption">The name that will be displayed for this menu item in the UI</param>
/// <param name="placeUnder">Specifies the path of any parent menu items under which this item should be created. If not specified, the item will appear in the main menu bar</param>
/// <param name="placeAfter">Specifies the preceding menu item under which this item should be created. If not specified, the item will appear at the end of the list</param>
/// <param name="separator">Indicates whether to add separator before or after the menu item</param>
/// <param name="shortcutKey">Represents a combination of key and modifiers which, when pressed together, the <see cref="Action"/> associated with this
/// menu item is triggered.</param>
public sealed class MenuItemViewModel(
    LocalizableString caption,
    IReadOnlyList<LocalizableString>? placeUnder = null,
    LocalizableString? placeAfter = null,
    MenuSeparator separator = MenuSeparator.None,
    Keys shortcutKey = Keys.None
) : MenuViewModelBase(caption, placeUnder ?? [], placeAfter, separator)
{
    /// <summary>
    /// A no-op default lets the item be clicked safely before an action is assigned.
    /// </summary>
    private Action action = () => { };

    /// <summary>
    /// Represents a combination of key and modifiers which, when pressed together, the <see cref="Action"/> associated with this
    /// menu item is triggered.
    /// </summary>
    public Keys ShortcutKey { get; } = shortcutKey;

    /// <summary>
    /// Specifies an action to be triggered each time this menu item is clicked.
    /// </summary>
    public Action Action
    {
        // The shortcut is fixed at construction, while the action can be replaced at any time.
        get => action;
        set => SetPropertyIfChanged(ref action, value);
    }
}
