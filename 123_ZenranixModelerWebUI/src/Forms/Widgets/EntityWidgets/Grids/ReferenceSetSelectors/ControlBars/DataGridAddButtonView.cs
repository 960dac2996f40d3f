using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.ControlBars;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.ReferenceSetSelectors.ControlBars
{
  /// <summary>
  /// Toolbar add button view of a reference set selector; all behaviour comes from the shared
  /// control-bar button base.
  /// </summary>
  internal class DataGridAddButtonView : GridControlBarButtonView<DataGridAddButton>
  {
    public DataGridAddButtonView(GridControlBarView container, DataGridAddButton element) : base(container, element)
    {
    }
  }
}
