/*
 * Observable view model for a toolbar button with a fixed priority. Changes to the icon,
 * visibility, enabled state and tooltip raise PropertyChanged, while Action is replaced without
 * any notification.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Eto.Drawing;

namespace Zenranix.Modeler.Extension.Interactive.Toolbar;

public sealed class ToolbarButtonViewModel : INotifyPropertyChanged
{
    private Image icon;
    private string tooltip;
    /// <summary>
    /// No-op default keeps Action non-null, so it can be invoked before one is assigned.
    /// </summary>
    private Action action = () => { };
    private bool isVisible = true;
    private bool isEnabled = true;

    public ToolbarButtonViewModel(int priority)
    {
        Priority = priority;
    }

    public event PropertyChangedEventHandler PropertyChanged = (i, x) => { };

    public Image Icon
    {
        get => icon;
        set
        {
            if (ReferenceEquals(value, icon)) return;
            // A null icon throws, even though the field starts null until the first assignment.
            icon = value ?? throw new ArgumentNullException(nameof(value));
            OnPropertyChanged();
        }
    }

    public int Priority { get; }

    public Action Action
    {
        get => action;
        // Null throws; no PropertyChanged is raised, so listeners are not told when the action is
        // swapped.
        set => action = value ?? throw new ArgumentNullException(nameof(value));
    }

    public bool IsVisible
    {
        get => isVisible;
        set
        {
            if (value == isVisible) return;
            isVisible = value;
            OnPropertyChanged();
        }
    }

    public bool IsEnabled
    {
        get => isEnabled;
        set
        {
            if (value == isEnabled) return;
            isEnabled = value;
            OnPropertyChanged();
        }
    }

    public string Tooltip
    {
        get => tooltip;
        set
        {
            // Tooltip accepts null or empty; string equality skips the event when unchanged.
            if (value == tooltip) return;
            tooltip = value;
            OnPropertyChanged();
        }
    }

    private void OnPropertyChanged([CallerMemberName] string propertyName = null)
        => PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
}
