/*
 * View for a grid search button within a control bar view; all behaviour comes from the generic
 * button view base.
 */
namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.ControlBars.SearchButtons
{
	class GridSearchButtonView : GridControlBarButtonView<GridSearchButton>
	{
		public GridSearchButtonView(GridControlBarView container, GridSearchButton element) : base(container, element)
		{
		}
	}
}
