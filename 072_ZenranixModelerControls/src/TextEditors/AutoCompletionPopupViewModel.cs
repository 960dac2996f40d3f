/*
 * Popup placement for the completion list: it keeps the Location given by the control, reports
 * width -1, and turns off restricting the location to the screen.
 */
using Eto.Drawing;
using Zenranix.Modeler.Controls.Popups;

namespace Zenranix.Modeler.Controls.TextEditors;

public class AutoCompletionPopupViewModel : PopupViewModel
{
    public override int Width => -1;

    internal Point Location { get; set; }

    protected override bool RestrictLocationToScreen => false;

    protected override Point GetDesiredLocation(Rectangle popupContentBoundingBox)
    {
        return Location;
    }
}
