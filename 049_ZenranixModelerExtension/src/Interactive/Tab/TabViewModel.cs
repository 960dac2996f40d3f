/*
 * Observable view model for a tab. The Title and Icon setters raise PropertyChanged only when the
 * value actually changes. Controls is a mutable observable collection that listeners can watch
 * directly.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Eto.Drawing;
using Eto.Forms;

namespace Zenranix.Modeler.Extension.Interactive.Tab;

public sealed class TabViewModel : INotifyPropertyChanged
{
    /// <summary>
    /// Default title, so a new tab has a non-empty Title before any assignment.
    /// </summary>
    private string title = "Extension tab";
    private Image icon;

    /// <summary>
    /// Starts with an empty handler so OnPropertyChanged can invoke it without a null check.
    /// </summary>
    public event PropertyChangedEventHandler PropertyChanged = (i, x) => { };

    public string Title
    {
        get => title;
        set
        {
            // Assigning an equal value returns early and raises no event; otherwise a null or
            // empty value throws ArgumentNullException.
            if (title == value)
                return;

            title = string.IsNullOrEmpty(value) ? throw new ArgumentNullException(nameof(value)) : value;

            OnPropertyChanged();
        }
    }

    public Image Icon
    {
        get => icon;
        set
        {
            // Compared by reference, so a different Image object raises a change even if it looks
            // identical; null is accepted.
            if (ReferenceEquals(icon, value))
                return;

            icon = value;
            OnPropertyChanged();
        }
    }

    public ObservableCollection<StackLayoutItem> Controls { get; }
        = new ObservableCollection<StackLayoutItem>();

    private void OnPropertyChanged([CallerMemberName] string propertyName = null)
        => PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
}
