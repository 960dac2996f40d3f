/*
 * Draws a grid control bar's deselect-all button; it adds no behaviour and passes the container
 * and element straight to the base view.
 */
#nullable disable

using Zenranix.Modeler.Utility.Resources;
using Zenranix.Modeler.WebUI.Util;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.ControlBars.DeselectAllButtons
{
    #region Views

    #endregion
    class GridDeselectAllButtonView : GridControlBarButtonView<GridDeselectAllButton>
    {
        public GridDeselectAllButtonView(GridControlBarView container, GridDeselectAllButton element)
            : base(container, element)
        {
        }
    }
}
