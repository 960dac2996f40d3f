/*
 * A button that opens a file dialog when clicked and keeps the chosen path in the control's
 * property store. The IDialogs service given to the constructor shows the dialog using
 * FileDialogTitle and FileDialogFilter. A null or empty result, as after a cancel, leaves the
 * previous path and raises no event; a non-empty result goes through the SelectedFilePath setter.
 */
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Internationalization;
using System;
using Eto.Forms;

namespace Zenranix.Modeler.Controls.Buttons;

public class OpenFileButton : Button
{
    private static readonly object selectedFilePathKey = new();
    /// <summary>
    /// The event handlers are stored in Properties under this string key, built from the class and
    /// event names, so AddHandlerEvent, RemoveEvent and TriggerEvent must all use the same key.
    /// </summary>
    private static readonly string selectedFilePathChangedEventKey = $"{nameof(OpenFileButton)}.{nameof(SelectedFilePathChanged)}";
    private readonly IDialogs dialogs;

    [UsedImplicitly]
    public event EventHandler<EventArgs> SelectedFilePathChanged
    {
        add => Properties.AddHandlerEvent(selectedFilePathChangedEventKey, value);
        remove => Properties.RemoveEvent(selectedFilePathChangedEventKey, value);
    }

    [UsedImplicitly]
    public string SelectedFilePath
    {
        // If no path has been set, reading this returns an empty string rather than null.
        get => Properties.Get(selectedFilePathKey, () => string.Empty);
        // The callback raises SelectedFilePathChanged only after a set through this property, so
        // picking a file from the dialog notifies listeners.
        set => Properties.Set(selectedFilePathKey, value, () => Properties.TriggerEvent(selectedFilePathChangedEventKey, this, EventArgs.Empty));
    }

    public string FileDialogTitle { get; set; }
    public string FileDialogFilter { get; set; } = string.Empty;

    public OpenFileButton(IDialogs dialogs)
    {
        this.dialogs = dialogs;

        Click += ShowDialog;
    }

    private void ShowDialog(object sender, EventArgs args)
    {
        var selectedFilePath = dialogs.OpenFile(FileDialogTitle, FileDialogFilter);

        if (!string.IsNullOrEmpty(selectedFilePath))
        {
            SelectedFilePath = selectedFilePath;
        }
    }
}
