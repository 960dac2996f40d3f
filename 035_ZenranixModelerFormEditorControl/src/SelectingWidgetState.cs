/*
 * Waits after a left press on a view to decide between a click, a double-click and a drag. Release
 * returns to the pointer state, and a double-click also opens the view's properties. Moving a
 * movable view at least MINIMUM_DRAG_DISTANCE from the press point starts a drag-and-drop that
 * allows copy or move.
 */
using Zenranix.Modeler.Utility;
using System.Drawing;
using System.Windows.Forms;

namespace Zenranix.Modeler.FormEditorControls
{
    public class SelectingWidgetState : EditState
    {
        private readonly IView subject;
        private readonly Point mouseDownLocation;
        private const int MINIMUM_DRAG_DISTANCE = 10;

        public SelectingWidgetState(FormEditorControl formEditorControl, IView subject, Point mouseDownLocation, IKeysPressedProvider keysPressedProvider) : base(formEditorControl, keysPressedProvider)
        {
            this.subject = subject;
            this.mouseDownLocation = mouseDownLocation;
        }

        internal override void LeftMouseUp(MouseEventArgs e)
        {
            formEditorControl.EnterPointerState();
        }

        internal override void LeftMouseDoubleClick(MouseEventArgs e)
        {
            formEditorControl.EnterPointerState();
            subject?.EditProperties();
        }

        internal override void MouseMove(MouseEventArgs e)
        {
            // Views that are not movable never start a drag, and movements shorter than 10 are
            // ignored so that a click is not taken as a drag.
            if (subject is IMoveableView && DrawUtil.Distance(e.Location, mouseDownLocation) >= MINIMUM_DRAG_DISTANCE)
            {
                formEditorControl.EnterPointerState();
                formEditorControl.DoDragDropModeler(subject, DragDropEffects.Copy | DragDropEffects.Move);
            }
        }
    }
}
