/*
 * Style names for Scrollable controls, one each for scrolling only vertically, scrolling only
 * horizontally, and no scrolling; set them as a control's Style string.
 */
using Eto.Forms;
using Zenranix.Common;

namespace Zenranix.Modeler.Controls.Containers;

public static class ScrollableStyling
{
    [UsedImplicitly] public const string SCROLLABLE_VERTICAL_ONLY = "ScrollableVerticalOnly";
    [UsedImplicitly] public const string SCROLLABLE_HORIZONTAL_ONLY = "ScrollableHorizontalOnly";
    [UsedImplicitly] public const string SCROLLABLE_DISABLED_SCROLL = "ScrollableDisabledScroll";
}
