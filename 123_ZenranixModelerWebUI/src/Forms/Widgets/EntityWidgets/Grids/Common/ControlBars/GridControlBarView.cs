namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.ControlBars
{
	using System.Collections.Generic;
	using System.Drawing;
	using System.Linq;
	using Zenranix.Modeler.WebUI.Forms.ButtonBars;
	using Zenranix.Modeler.WebUI.Forms.Common;
	using Zenranix.Modeler.WebUI.Forms.ControlBars;
	using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources;

	/// <summary>
	/// Canvas view of a grid's control bar. The buttons it offers are the ones the grid's data
	/// source allows.
	/// </summary>
	public class GridControlBarView : ButtonBarView<GridControlBar>
	{
		public GridControlBarView(IGridView container)
			: base(container, container.Grid.ControlBar)
		{
		}

		public override IEnumerable<ItemType> GetAllowedItemTypes()
		{
			var source = Element.Container.DataSource as IGridSource;
			return source == null ? Enumerable.Empty<ItemType>() : source.GetAllowedButtonTypes();
		}

		/// <summary>
		/// Draws only the outline; a hidden bar gets a translucent gray overlay, so it stays visible
		/// but looks disabled.
		/// </summary>
		public override void Paint(Graphics graphics)
		{
			graphics.DrawRectangle(FormsDraw.LinePen, Rectangle);
			if (!Element.Container.IsControlBarVisible)
			{
				graphics.FillRectangle(new SolidBrush(Color.FromArgb(50, Color.Gray)), Rectangle);
			}
		}
	}
}
