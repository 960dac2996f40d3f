namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.ControlBars.NewButtons
{
	/// <summary>
	/// Control bar view of a grid's new button; all behaviour comes from the shared control-bar
	/// button base.
	/// </summary>
	internal class GridNewButtonView : GridControlBarButtonView<GridNewButton>
	{
		public GridNewButtonView(GridControlBarView container, GridNewButton element) : base(container, element)
		{
		}
	}
}
