/*
 * View model for a menu or submenu that holds items. The text is stored as a localizable string
 * with a derived plain Text. Items are returned ordered by Position, and a single change handler
 * is notified when the item list is replaced.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Controls.ViewModels;
using Zenranix.Modeler.Internationalization;

namespace Zenranix.Modeler.Controls.Menus;

/// <summary>
/// This view model contains position for the menu items.
/// The position keeps the order in which the items are stored.
/// </summary>
public abstract class MenuItemContainerViewModel : ViewModel, IMenuItemContainerViewModel
{
    private LocalizableString text;
    private bool isEnabled = true;

    public LocalizableString LocalizableText
    {
        get { return text; }
        set
        {
            // Text derives from LocalizableText, so Text is announced as changed only when
            // SetField reports a change.
            if (SetField(ref text, value))
            {
                this.OnPropertyChanged(nameof(Text));
            }
        }
    }

    public string Text => LocalizableText.ToString();

    public bool IsEnabled
    {
        get { return isEnabled; }
        set { SetField(ref isEnabled, value); }
    }

    private IEnumerable<IMenuItemViewModel> menuItems = new List<IMenuItemViewModel>();
    public IEnumerable<IMenuItemViewModel> MenuItems
    {
        // The list is sorted on each read, so callers get Position order however the list was set.
        get { return menuItems.OrderBy(i => i.Position); }
        set
        {
            menuItems = value;
            MenuItemsChanged?.Invoke();
        }
    }

    private event Action MenuItemsChanged;
    public void RegisterMenuItemsChangedHandler(Action action)
    {
        // Clears earlier handlers, so only the last registered action is called when MenuItems is
        // replaced.
        MenuItemsChanged = null;
        MenuItemsChanged += action;
    }
}
