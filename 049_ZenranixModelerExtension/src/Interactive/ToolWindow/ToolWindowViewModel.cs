/*
 * Observable view model for a dockable tool window. Id, menu title, menu position and default dock
 * side are fixed at construction. Title, badge state and child controls are settable, and each
 * raises PropertyChanged only when the new value differs from the stored one, so listeners see
 * only real changes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using Eto.Forms;

namespace Zenranix.Modeler.Extension.Interactive.ToolWindow;

public sealed class ToolWindowViewModel : INotifyPropertyChanged
{
    /// <summary>
    /// Starts null; Title cannot be set back to null, but it reads as null until it is first
    /// assigned.
    /// </summary>
    private string title;
    private bool isBadgeVisible;
    private int badgeValue;
    /// <summary>
    /// Holds Normal, the enum's first value, until it is assigned.
    /// </summary>
    private ToolWindowBadgePriority badgePriority;
    private IEnumerable<StackLayoutItem> childControls;

    /// <summary>
    /// Arguments are stored as given, without validation.
    /// </summary>
    public ToolWindowViewModel(string id, string menuItemTitle, int menuItemPosition, DockPosition defaultDockPosition)
    {
        Id = id;
        MenuItemTitle = menuItemTitle;
        MenuItemPosition = menuItemPosition;
        DefaultDockPosition = defaultDockPosition;
    }

    public event PropertyChangedEventHandler PropertyChanged = (i, x) => { };

    public string Id { get; }

    public string MenuItemTitle { get; }

    public int MenuItemPosition { get; }

    public DockPosition DefaultDockPosition { get; }

    public string Title
    {
        get => title;
        set
        {
            if (title == value) return;
            // Unlike a tab title, an empty string is allowed here; only null throws.
            title = value ?? throw new ArgumentNullException(nameof(value));
            OnPropertyChanged();
        }
    }

    public bool IsBadgeVisible
    {
        get => isBadgeVisible;
        set
        {
            if (isBadgeVisible == value) return;

            isBadgeVisible = value;
            OnPropertyChanged();
        }
    }

    public int BadgeValue
    {
        get => badgeValue;
        set
        {
            if (badgeValue == value) return;

            badgeValue = value;
            OnPropertyChanged();
        }
    }

    public ToolWindowBadgePriority BadgePriority
    {
        get => badgePriority;
        set
        {
            if (badgePriority == value) return;

            badgePriority = value;
            OnPropertyChanged();
        }
    }

    public IEnumerable<StackLayoutItem> ChildControls
    {
        // A null backing field reads as an empty sequence, so consumers can enumerate without a
        // null check.
        get => childControls ?? Enumerable.Empty<StackLayoutItem>();
        set
        {
            // Reference check: assigning the same sequence instance again raises nothing, even if
            // its contents changed in between.
            if (ReferenceEquals(childControls, value)) return;

            childControls = value;
            OnPropertyChanged();
        }
    }

    private void OnPropertyChanged([CallerMemberName] string propertyName = null)
        => PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
}
