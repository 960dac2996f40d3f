using Zenranix.Modeler.Extension.Interactive.Tab;
using Zenranix.Modeler.Extension.Model;
using Zenranix.Modeler.Extension.Model.Projects;

namespace Zenranix.Modeler.Extension.Interactive;

/// <summary>
/// Provides a generic access to the GUI nature of modeler.
/// </summary>
public interface IModelerGui
{
    /// <summary>
    /// Opens a new tab.
    /// </summary>
    void OpenTab(TabViewModel tab);

    /// <summary>
    /// Closes an open tab.
    /// </summary>
    void CloseTab(TabViewModel tab);

    /// <summary>
    /// Tries to get the unit that is being dragged.
    /// </summary>
    bool TryGetDragInfo(object dragData, IModel model, out IAbstractUnit abstractUnit);

    /// <summary>
    /// Try to open a document of type <see cref="IDocument"/>.
    /// </summary>
    /// <param name="document">A document which will be displayed in modeler GUI.</param>
    bool TryOpenDocument(IDocument document);

    /// <summary>
    /// Tries to get the currently active <see cref="IDocument"/>.
    /// </summary>
    /// <param name="model"><see cref="IModel"/> to look in.</param>
    /// <param name="document">Is <see cref="IDocument"/> or null if no element found.</param>
    bool TryGetActiveDocument(IModel model, out IDocument document);
}
