using Eto.Drawing;
using Eto.Forms;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Controls.Popups
{
    /// <summary>
    /// The screen rectangle of the Eto control that toggles a popup (a window, an icon); a popup
    /// shown without a toggle control gets an empty one.
    /// </summary>
    [Service]
    internal class ControlBoundingBoxProvider : IControlBoundingBoxProvider
    {
        public Rectangle GetBoundingBox(object control) =>
            control is Control etoControl
                ? new Rectangle(Point.Round(etoControl.PointToScreen(PointF.Empty)), etoControl.Size)
                : Rectangle.Empty;
    }
}
