/*
 * Drag-and-drop contract. It reads one typed element or all of them from an Eto DataObject or a
 * legacy drag object, starts drags for one or many elements with the allowed effects, and raises
 * DragStarted and DragEnded. Drags can also be handled by a Guid: the same id is used to set the
 * data, start the drag and end it.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Eto.Drawing;
using Eto.Forms;

namespace Zenranix.Modeler.Controls.DragDrop;

public interface IDragDropHelper
{
    IEnumerable<TElement> GetAll<TElement>(DataObject dataObject);

    TElement GetSingle<TElement>(DataObject dataObject);

    IEnumerable<TElement> GetAll<TElement>(ILegacyDragDropObject legacyDragDropObject) where TElement : class;

    TElement GetSingle<TElement>(ILegacyDragDropObject legacyDragDropObject) where TElement : class;

    void StartDragDrop<TElement>(Control control, IEnumerable<TElement> data, DragEffects allowedEffects);

    void StartDragDrop<TElement>(Control control, TElement data, DragEffects allowedEffects);

    event EventHandler<DragStartedEventArgs> DragStarted;

    event EventHandler DragEnded;

    void SetDragDropData<TElement>(Guid dragId, IEnumerable<TElement> data);

    void StartDragDropById<TElement>(Guid dragId, IEnumerable<TElement> data);

    void EndDragDropById(Guid dragId);
}
