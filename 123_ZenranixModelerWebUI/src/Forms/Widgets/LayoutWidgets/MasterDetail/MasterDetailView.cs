/*
 * Shows a master-detail widget in the form editor as two region views side by side, sharing the
 * width after padding by their responsive weights. CalculateSizeInner sizes each region within its
 * share and returns the full width with the taller region's height plus padding. SetLocation
 * places the master at the left padding and the detail right after the master's share. Both
 * regions are fixed children: GetChildren returns both, and DeleteChild throws.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.FormEditorControls;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Common;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.LayoutWidgets.MasterDetail
{
	[UsedImplicitly]
	class MasterDetailView : WidgetView<MasterDetail>, IFormsContainerView
	{
		const int PADDING = 16;

		readonly MasterView masterView;
		readonly DetailView detailView;

		public MasterDetailView(IFormsContainerView container, MasterDetail widget) : base(container, widget)
		{
			masterView = new MasterView(this, Element.Master);
			detailView = new DetailView(this, Element.Detail);
		}

		public override Size CalculateSizeInner(Graphics graphics, int maxWidth)
		{
			// The weight is multiplied in before dividing. For example, maxWidth 416 with weights
			// 4 and 8 gives 400*4/12 = 133 and 400*8/12 = 266, with integer division dropping the
			// remainder.
			int masterWidth = (maxWidth - PADDING) * Element.Master.ResponsiveWeight / TotalWeight;
			int detailWidth = (maxWidth - PADDING) * Element.Detail.ResponsiveWeight / TotalWeight;

			Size s1 = masterView.CalculateSize(graphics, masterWidth);
			Size s2 = detailView.CalculateSize(graphics, detailWidth);

			return new Size(maxWidth, Math.Max(s1.Height, s2.Height) + PADDING);
		}

		int TotalWeight { get { return Element.Master.ResponsiveWeight + Element.Detail.ResponsiveWeight; } }

		public override void SetLocation(Graphics graphics, Point _location)
		{
			base.SetLocation(graphics, _location);
			// Recomputes the master share from the rectangle the base call just set, so this must
			// come after base.SetLocation.
			int masterWidth = (Rectangle.Width - PADDING) * Element.Master.ResponsiveWeight / TotalWeight;

			masterView.SetLocation(graphics, new Point(Rectangle.X + PADDING, Rectangle.Y));
			detailView.SetLocation(graphics, new Point(Rectangle.X + masterWidth + PADDING, Rectangle.Y));

		}

		public override void SetPreferredHeight(int preferredHeight)
		{
			// Both regions get this view's own rectangle height, so they end up equally tall.
			masterView.SetPreferredHeight(Rectangle.Height);
			detailView.SetPreferredHeight(Rectangle.Height);
		}

		public override void Paint(Graphics graphics)
		{
			graphics.DrawRectangle(FormsDraw.LinePen, Rectangle);
		}

		protected override IDocumentObjectForm GetPropertiesFormObject()
		{
			return new MasterDetailForm(this);
		}

		public IEnumerable<IView> GetChildren(bool onlyVisible)
		{
			return new IView[]
				{
					masterView, detailView
				};
		}

		public IView DeleteChild(IMoveableView childView)
		{
			throw new InvalidOperationException();
		}
	}
}
