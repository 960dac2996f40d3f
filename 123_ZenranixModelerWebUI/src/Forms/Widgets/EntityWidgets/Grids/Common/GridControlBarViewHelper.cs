using System.Drawing;
using Zenranix.Modeler.WebUI.Forms.ViewHelpers;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.ControlBars;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common
{
	/// <summary>
	/// Lays out a grid's control bar as the top part of the grid's view. The bar works out its
	/// height while its buttons are placed, so it is placed once here, at its current location,
	/// to know its height before the grid's parts are stacked.
	/// </summary>
	internal sealed class GridControlBarViewHelper : ViewHelperFromView<GridControlBarView>
	{
		public GridControlBarViewHelper(GridControlBarView view)
			: base(view)
		{
		}

		public override void CalculateSize(Graphics graphics, int maxWidth)
		{
			View.Width = maxWidth;
			View.SetLocation(graphics, View.Rectangle.Location);
		}
	}
}
