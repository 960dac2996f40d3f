namespace Zenranix.StudioPro.ExtensionsAPI.UI.DockablePane;

/// <summary>
/// The view model of a dockable pane that a DockablePaneExtension opens.
/// </summary>
public abstract class DockablePaneViewModelBase : ViewModelBase
{
    /// <summary>
    /// Should be called when the pane is closed.
    /// </summary>
    public Action? OnClosed { get; set; }

    string title = "Extension pane";

    /// <summary>
    /// The title of the pane; may not be null or empty.
    /// </summary>
    public string Title
    {
        get => this.title;
        set => SetPropertyIfChanged(ref this.title, value);
    }
}
