/*
 * Combines tabbed editing with selection handling and adds a context menu shown at an optional
 * location.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core.View.Editors;

namespace Zenranix.Modeler.WebEditors;

public interface ITabbedWebEditor : ITabbedEditor, ISelectionHandler
{
    void ShowContextMenu(Location? location);
}
