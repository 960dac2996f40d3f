using Zenranix.StudioPro.ExtensionsAPI.Model;
using Zenranix.StudioPro.ExtensionsAPI.UI.Tab;

namespace Zenranix.StudioPro.ExtensionsAPI.UI.Services;

/// <summary>
/// Provides access to the docking window service for tab and pane navigation capabilities.
/// </summary>
public interface IDockingWindowService
{
    /// <summary>
    /// Opens the given tab
    /// </summary>
    /// <param name="tab">The tab to open</param>
    void OpenTab(TabViewModelBase tab);

    /// <summary>
    /// Closes the given tab
    /// </summary>
    /// <param name="tab">The tab to close</param>
    void CloseTab(TabViewModelBase tab);

    /// <summary>
    /// Opens the given pane
    /// </summary>
    /// <param name="paneId">The id of the pane to open</param>
    void OpenPane(string paneId);

    /// <summary>
    /// Closes the given pane
    /// </summary>
    /// <param name="paneId">The id of the pane to close</param>
    void ClosePane(string paneId);

    /// <summary>
    /// Opens the editor tab where the element resides, and scrolls to and selects the given intra-unit element.
    /// </summary>
    /// <param name="unit">The unit that the ViewModelBase of the tab is saved to.</param>
    /// <param name="elementToFocus">The intra-unit element to focus</param>
    /// <returns>True if the element was focused successfully.</returns>
    bool TryOpenEditor(IAbstractUnit unit, IElement? elementToFocus = null);

    /// <summary>
    /// Gets the active editor tab.
    /// </summary>
    /// <param name="model">Our App object.</param>
    /// <param name="unit">Our unit representation.</param>
    /// <returns>True if there is an active editor (not a form).</returns>
    bool TryGetActiveEditor(IModel model, out IAbstractUnit unit);
}
