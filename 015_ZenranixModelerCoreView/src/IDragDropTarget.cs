/*
 * Drop target contract: Accepts returns a Result for a dragged object, and Drop places the object
 * at a point.
 */
using Zenranix.Modeler.Utility;
using Point = Eto.Drawing.PointF;

namespace Zenranix.Modeler.Core.View
{
    public interface IDragDropTarget
    {
        Result Accepts(object obj);
        void Drop(object obj, Point location);
    }
}
