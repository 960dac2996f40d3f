/*
 * A named group of toolbar items that can be shown as a dropdown menu.
 */
using System.Collections.Generic;

namespace Zenranix.Modeler.FormEditorControls
{
    public interface IToolbarCategory
    {
        string Name { get; }
        bool IsDropdownMenu { get; }
        IEnumerable<IToolBarItem> Items { get; }
    }
}
