using System.Collections.Generic;
using System.Drawing;
using Zenranix.Modeler.FormEditorControls;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.Widgets;

namespace Zenranix.Modeler.WebUI.Forms.DropZones
{
    /// <summary>
    /// A place in a page editor's container view where widgets can be dropped: laid out by the
    /// container's view helper between (or instead of) its widget views.
    /// </summary>
    public interface IFormsDropZone : IDropZone, IDeterminesHeight
    {
        void SetSize(int width, int height);

        /// <summary>
        /// Lays the drop zone out within the width the container's view helper gives it, as the
        /// helper does its widget views.
        /// </summary>
        void CalculateSize(Graphics graphics, int maxWidth);

        /// <summary>
        /// Grows the drop zone to fill the height the container offers; it never gets smaller
        /// than the height it was made with.
        /// </summary>
        void SetPreferredHeight(int preferredHeight);

        /// <summary>
        /// The view to select after the removed widget view left the container: the widget after
        /// it, else the one before it, else the container itself.
        /// </summary>
        IView GetSelectionAfterRemove(IList<IWidgetView> widgetViews, IWidgetView removedView);
    }
}
