using Eto.Forms;
using Zenranix.StudioPro.ExtensionsAPI.Localization;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Zenranix.StudioPro.ExtensionsAPI.UI.Menu;

/// <summary>
/// Represents a menu or menu item within an Eto.Forms <see cref="MenuBar"/> or <see cref="ContextMenu"/>.
/// </summary>
/// <param name="caption">The name that will be displayed for this menu item in the UI</param>
/// <param name="placeUnder">Specifies the path of any parent menu items under which this item should be created.  If not specified, the item will appear in the main menu bar.</param>
/// <param name="placeAfter">Specifies the preceding menu item under which this item should be created. If not specified, the item will appear at the end of the list.</param>
/// <param name="separator">Indicates whether the menu item is preceded by or followed by a separator line</param>
/// <exception cref="System.ArgumentNullException"> If <paramref name="caption"/> is null or empty.</exception>
/// <exception cref="System.ArgumentNullException"> If <paramref name="placeUnder"/> is null or it contains no or empty strings.</exception>
/// <exception cref="System.ArgumentNullException"> If <paramref name="placeAfter"/> is null or empty</exception>
public abstract class MenuViewModelBase : ViewModelBase
{
    /// <summary>
    /// Caption is validated only here; the Caption setter does not recheck for empty text.
    /// </summary>
    private LocalizableString caption;
    private bool isEnabled = true;

    /// <summary>
    /// Internal, so only menu types in this assembly can derive, such as MenuItemViewModel and
    /// SubMenuViewModel.
    /// </summary>
    internal MenuViewModelBase(LocalizableString caption, IReadOnlyList<LocalizableString> placeUnder, LocalizableString? placeAfter, MenuSeparator separator)
    {
        // An empty caption is rejected with ArgumentNullException even when the caption value
        // itself exists.
        if (string.IsNullOrEmpty(caption.LocalizedString))
        {
            throw new ArgumentNullException(nameof(caption));
        }

        // An empty list is allowed and means a top-level menu; only a null list or a blank entry
        // is rejected.
        if (placeUnder is null || placeUnder.Any(s => string.IsNullOrWhiteSpace(s)))
        {
            throw new ArgumentNullException(nameof(placeUnder));
        }

        // A PlaceAfter with null text passes this check; only whitespace or empty text is
        // rejected.
        if (placeAfter is not null and { LocalizedString: not null } && string.IsNullOrWhiteSpace(placeAfter.Value.LocalizedString))
        {
            throw new ArgumentException("PlaceAfter should be null or non-empty", nameof(placeAfter));
        }

        // PlaceUnder keeps the caller's list instance, so later changes to that list affect this
        // menu.
        PlaceUnder = placeUnder;
        PlaceAfter = placeAfter;
        this.caption = caption;
        Separator = separator;
    }

    /// <summary>
    /// Specifies the path of any parent menu items under which this item should be created. If <see cref="PlaceUnder"/> isn't specified, the item will appear in the main menu bar.
    /// </summary>
    public IReadOnlyList<LocalizableString> PlaceUnder { get; }

    /// <summary>
    /// Specifies the preceding menu item under which this item should be created. If <see cref="PlaceAfter"/> isn't specified, the item will appear at the end of the list.
    /// </summary>
    public LocalizableString? PlaceAfter { get; }

    /// <summary>
    /// Specifies whether to add separator before or after the menu item.
    /// </summary>
    public MenuSeparator Separator { get; }

    /// <summary>
    /// Allows you to change the name associated with this menu item in the UI. Example usage: On switching to a different language the caption should be changed to its corresponding value in the selected language.
    /// </summary>
    public LocalizableString Caption
    {
        get => caption;
        set => SetPropertyIfChanged(ref caption, value);
    }

    /// <summary>
    /// Allows to enable or disable a menu or <see cref="MenuItemViewModel"/> in the UI; setting it to <see cref="false"/> will disable the
    /// corresponding UI component (<see cref="MenuItem"/>, <see cref="SubMenuItem"/>, or <see cref="MenuBar"/> top-level menu) visually and functionally.
    /// </summary>
    /// <exception cref="System.NotSupportedException"> When disabling the <see cref="MenuBar"/> top-level menu</exception>
    public bool IsEnabled
    {
        get => isEnabled;
        set
        {
            // Top-level menus, those with an empty PlaceUnder, can be enabled but never disabled;
            // setting true is always allowed.
            if (!value && PlaceUnder.Count == 0)
            {
                throw new NotSupportedException("Top-level menu cannot be disabled");
            }

            SetPropertyIfChanged(ref isEnabled, value);
        }
    }
}
