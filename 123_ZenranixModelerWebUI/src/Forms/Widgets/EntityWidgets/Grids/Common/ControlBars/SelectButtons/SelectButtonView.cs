/*
 * View for a select button within a control bar view; all behaviour comes from the generic button
 * view base.
 */
namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.ControlBars.SelectButtons
{
	class SelectButtonView : GridControlBarButtonView<SelectButton>
	{
		public SelectButtonView(GridControlBarView container, SelectButton element) : base(container, element)
		{
		}
	}
}
