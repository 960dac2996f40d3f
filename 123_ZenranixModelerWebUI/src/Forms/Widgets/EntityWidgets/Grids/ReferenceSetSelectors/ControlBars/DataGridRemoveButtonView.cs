/*
 * Provides the view for a reference set selector's remove button in the grid control bar,
 * forwarding container and element to the generic base view.
 */
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.ControlBars;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.ReferenceSetSelectors.ControlBars
{
  internal class DataGridRemoveButtonView : GridControlBarButtonView<DataGridRemoveButton>
  {
    public DataGridRemoveButtonView(GridControlBarView container, DataGridRemoveButton element) : base(container, element)
    {
    }
  }
}
