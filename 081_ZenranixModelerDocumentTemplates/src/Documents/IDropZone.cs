/*
 * Drop target that combines the paste, drag-and-drop and widget container contracts, holds one
 * settable widget, exposes its containing widget and lists the types it accepts.
 */
using System;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DocumentTemplates.Documents.Styling;
using Zenranix.Modeler.DocumentTemplates.Documents.Widgets;

namespace Zenranix.Modeler.DocumentTemplates.Documents
{
    public interface IDropZone : IHandlePaste, IDragDropTarget, IWidgetContainer
    {
        Widget Widget { get; set; }

        Widget ContainingWidget { get; }

        void CascadeStyle(MxStyle contextStyle);

        Type[] GetAcceptedTypes();
    }
}
