/*
 * Drag-and-drop contract that reads one or all typed elements from an Eto DataObject or one class
 * element from a WinForms IDataObject, and starts a drag of one or many elements with allowed
 * effects.
 */
using System.Collections.Generic;
using Eto.Forms;

namespace Zenranix.Modeler.Controls.Tree
{
    public interface IDragDropHelper
    {
        IEnumerable<TElement> GetAll<TElement>(DataObject dataObject);
        TElement GetSingle<TElement>(DataObject dataObject);
        TElement GetSingle<TElement>(System.Windows.Forms.IDataObject dataObject) where TElement : class;

        void StartDragDrop<TElement>(Control control, IEnumerable<TElement> data, DragEffects allowedEffects);
        void StartDragDrop<TElement>(Control control, TElement data, DragEffects allowedEffects);
    }
}
