using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using Eto.Forms;

namespace Zenranix.Modeler.Extension.Interactive.Menu;

public sealed class MenuItemViewModel : INotifyPropertyChanged
{
    /// <summary>
    /// Used until Text is assigned; Text can never become null or empty.
    /// </summary>
    private string text = "Extension menu";
    private Action action;
    private bool isEnabled = true;

    /// <param name="menuItemType">Can't change this value after creation.</param>
    /// <param name="position">Can't change this value after creation.</param>
    /// <param name="childItems">Can't change this value after creation. The provided
    /// collection will be copied internally only once. Modifying the child items collection
    /// is not supported</param>
    /// <param name="useSeparator">Can't change this value after creation.</param>
    /// <param name="shortcutKey">Can't change this value after creation.</param>
    /// <exception cref="ArgumentException">
    /// If <paramref name="menuItemType"/> is <see cref="MenuItemType.Root"/> and empty <paramref name="childItems"/>.
    /// </exception>
    public MenuItemViewModel(MenuItemType menuItemType, int position,
        IEnumerable<MenuItemViewModel> childItems = null, bool useSeparator = false,
        Keys shortcutKey = Keys.None)
    {
        MenuItemType = menuItemType;
        Position = position;
        // Takes a copy once, so later changes to the caller's sequence are not seen; a null
        // argument becomes an empty list.
        ChildItems = new List<MenuItemViewModel>(childItems ?? Enumerable.Empty<MenuItemViewModel>()).AsReadOnly();
        UseSeparator = useSeparator;
        ShortcutKey = shortcutKey;

        // Non-root items start with a no-op action, so Action is never null for them. Root items
        // keep a null action, which the Action setter enforces.
        if (MenuItemType != MenuItemType.Root)
            Action = () => { };

        // This check runs after the properties are already assigned; a root item with zero
        // children throws.
        if (MenuItemType == MenuItemType.Root && !ChildItems.Any())
            throw new ArgumentException($"Root {nameof(MenuItemType)} must have at least 1 {nameof(ChildItems)} entry.");

        // Every child must itself have type Child, so Root or Tools items cannot be nested. Items
        // built this way can only appear below another item.
        if (ChildItems.Any(i => i.MenuItemType != MenuItemType.Child))
            throw new ArgumentException($"Only {nameof(MenuItemType.Child)} {nameof(MenuItemType)} types can be used in menu {nameof(ChildItems)} collection.");
    }

    public event PropertyChangedEventHandler PropertyChanged = (i, x) => { };

    public string Text
    {
        get => text;
        set
        {
            if (text == value) return;

            text = string.IsNullOrEmpty(value) ? throw new ArgumentNullException(nameof(value)) : value;

            OnPropertyChanged();
        }
    }

    public bool IsEnabled
    {
        get => isEnabled;
        set
        {
            if (isEnabled == value) return;

            isEnabled = value;
            OnPropertyChanged();
        }
    }

    public MenuItemType MenuItemType { get; }

    /// <remarks>
    /// Action is mandatory for any <see cref="MenuItemType"/> except for <see cref="MenuItemType.Root"/>.
    /// For <see cref="MenuItemType.Root"/>, action is not allowed at all.
    /// </remarks>
    /// <exception cref="ArgumentNullException">
    /// If <paramref name="value"/> is null and <see cref="MenuItemType"/> is not <see cref="MenuItemType.Root"/>.
    /// </exception>
    /// <exception cref="ArgumentException">
    /// If <paramref name="value"/> is not null and <see cref="MenuItemType"/> is <see cref="MenuItemType.Root"/>.</exception>
    public Action Action
    {
        get => action;
        set
        {
            // Setting the current value again is ignored before any validation runs, so setting
            // null on a Root item is a no-op.
            if (ReferenceEquals(action, value)) return;

            switch (value)
            {
                case null when MenuItemType != MenuItemType.Root:
                    throw new ArgumentNullException(nameof(value));
                case null:
                    break;
                default:
                    if (MenuItemType == MenuItemType.Root)
                        throw new ArgumentException($"{nameof(Action)} must be null for {nameof(MenuItemType)} {nameof(MenuItemType.Root)}.");
                    break;
            }

            action = value;

            OnPropertyChanged();
        }
    }

    public int Position { get; }

    public IReadOnlyList<MenuItemViewModel> ChildItems { get; }

    public bool UseSeparator { get; }

    public Keys ShortcutKey { get; }

    private void OnPropertyChanged([CallerMemberName] string propertyName = null)
        => PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
}
