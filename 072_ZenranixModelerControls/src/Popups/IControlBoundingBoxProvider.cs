/*
 * Returns the bounding rectangle of a control that is passed in as a plain object.
 */
using Eto.Drawing;

namespace Zenranix.Modeler.Controls.Popups
{
    public interface IControlBoundingBoxProvider
    {
        Rectangle GetBoundingBox(object control);
    }
}
