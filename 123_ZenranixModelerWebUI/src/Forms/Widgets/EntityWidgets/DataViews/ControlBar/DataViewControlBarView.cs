/*
 * Editor view for a data view's control bar. It offers four kinds of buttons that can be added to
 * the bar. It draws the bar's outline and greys it out when the data view does not show its
 * control bar.
 */
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.ControlBars;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.ButtonBars;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids;
using System;
using System.Collections.Generic;
using System.Drawing;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataViews;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.FormEditorControls;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataViews.ControlBar
{
	public class DataViewControlBarView : ButtonBarView<DataViewControlBar>
	{
		/// <summary>
		/// Each entry pairs a caption with two factories: one for the model button, created with
		/// init true, and one for its view. The list is static and shared by every control bar
		/// view.
		/// </summary>
		private static readonly IList<ItemType> buttonTypes = ListUtil.New(
			ItemType.Create<DataViewSaveButton, DataViewSaveButtonView, DataViewControlBar, DataViewControlBarView>("Save", c => new DataViewSaveButton(c, true), (c, b) => new DataViewSaveButtonView(c, b)),
			ItemType.Create<DataViewCancelButton, DataViewCancelButtonView, DataViewControlBar, DataViewControlBarView>("Cancel", c => new DataViewCancelButton(c, true), (c, b) => new DataViewCancelButtonView(c, b)),
			ItemType.Create<DataViewCloseButton, DataViewCloseButtonView, DataViewControlBar, DataViewControlBarView>("Close", c => new DataViewCloseButton(c, true), (c, b) => new DataViewCloseButtonView(c, b)),
			ItemType.Create<DataViewActionButton, DataViewActionButtonView, DataViewControlBar, DataViewControlBarView>("Action", c => new DataViewActionButton(c, true), (c, b) => new DataViewActionButtonView(c, b)));

		/// <summary>
		/// The view's element is the data view's OldControlBar.
		/// </summary>
		public DataViewControlBarView(DataViewView container) : base(container, container.Element.OldControlBar)
		{
		}

		public override IEnumerable<ItemType> GetAllowedItemTypes()
		{
			return buttonTypes;
		}

		public override void Paint(System.Drawing.Graphics graphics)
		{
			graphics.DrawRectangle(FormsDraw.LinePen, Rectangle);
			// A translucent gray fill (alpha 50 of 255) covers the bar's rectangle after the
			// outline is drawn. This happens only while the control bar is hidden.
			if (!Element.Container.OldShowControlBar)
			{
				graphics.FillRectangle(new SolidBrush(Color.FromArgb(50, Color.Gray)), Rectangle);
			}
		}
	}
}
