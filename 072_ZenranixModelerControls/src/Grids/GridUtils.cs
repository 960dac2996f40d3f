/*
 * Holds property-key names for grid cells and an extension that flags a grid view to focus its
 * inner selected row and then focuses the view.
 */
using Eto.Forms;

namespace Zenranix.Modeler.Controls.Grids;

internal static class GridUtils
{
    public const string ELEMENT_TYPE_PROPERTY_KEY = "ElementType";
    public const string MAX_IMAGE_SIZE_PROPERTY_KEY = "MaxImageSize";

    public static void SetFocusInnerSelection(this GridView gridView)
    {
        gridView.Properties[GridStyling.FOCUS_INNER_SELECTED_ROW] = true;
        gridView.Focus();
    }
}
