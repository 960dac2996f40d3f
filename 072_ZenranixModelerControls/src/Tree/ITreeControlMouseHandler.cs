/*
 * Receives mouse events from tree items, namely move, leave, down, up and double-click.
 * TransformEventLocation maps an event's location for a given sender to a PointF.
 */
using Eto.Drawing;
using Eto.Forms;

namespace Zenranix.Modeler.Controls.Tree
{
    public interface ITreeControlMouseHandler
    {
        void OnTreeItemMouseMove(MouseEventArgs mouseEventArgs);
        void OnTreeItemMouseLeave(MouseEventArgs mouseEventArgs);
        void OnTreeItemMouseDown(MouseEventArgs mouseEventArgs);
        void OnTreeItemMouseUp(MouseEventArgs mouseEventArgs);
        void OnTreeItemMouseDoubleClick(MouseEventArgs mouseEventArgs);
        PointF TransformEventLocation(object sender, MouseEventArgs e);
    }
}
