using Zenranix.StudioPro.ExtensionsAPI.Localization;
using System.Collections.Generic;

namespace Zenranix.StudioPro.ExtensionsAPI.UI.Menu;

/// <summary>
/// Represents a top-level menu, sub-menu, or menu item within an Eto.Forms <see cref="MenuBar"/> or <see cref="ContextMenu"/>.
/// </summary>
/// <param name="placeUnder">Specifies the path of any parent menu items under which this item should be created. If not specified, the item will appear in the main menu bar.</param>
/// <param name="placeAfter">Specifies the preceding menu item under which this item should be created. If not specified, the item will appear at the end of the list.</param>
/// <param name="caption">The name that will be displayed for this menu item in the UI</param>
/// <param name="separator">Indicates whether the menu item is preceded by or followed by a separator line</param>
public sealed class SubMenuViewModel(
    LocalizableString caption,
    IReadOnlyList<LocalizableString> placeUnder,
    LocalizableString? placeAfter = null,
    MenuSeparator separator = MenuSeparator.None
) : MenuViewModelBase(caption, placeUnder, placeAfter, separator)
{
}
