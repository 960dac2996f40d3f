/*
 * View for a grid select-all button within a control bar view; all behaviour comes from the
 * generic button view base.
 */
namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.ControlBars.SelectAllButtons
{
	class GridSelectAllButtonView : GridControlBarButtonView<GridSelectAllButton>
	{
		public GridSelectAllButtonView(GridControlBarView container, GridSelectAllButton element) : base(container, element)
		{
		}
	}
}
