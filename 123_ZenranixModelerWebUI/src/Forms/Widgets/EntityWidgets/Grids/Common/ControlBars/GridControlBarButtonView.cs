namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.ControlBars
{
	using Zenranix.Modeler.WebUI.Forms.ButtonBars;

	/// <summary>
	/// Canvas view of a button in a grid's control bar.
	/// </summary>
	internal abstract class GridControlBarButtonView<TButton> : ControlBarButtonView<TButton>
		where TButton : GridControlBarButton
	{
		protected GridControlBarButtonView(GridControlBarView container, TButton element)
			: base(container, element)
		{
		}
	}
}
