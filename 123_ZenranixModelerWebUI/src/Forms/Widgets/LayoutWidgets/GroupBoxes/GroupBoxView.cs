/*
 * Draws a group box on the canvas: a header strip holding the caption when ShowHeader is set, and
 * under it the child widgets laid out by a WidgetContainerViewHelper. HeaderHeight is zero when
 * the header is hidden, so sizing, placing and height all add or subtract it in the same way.
 * Paint works out the header from the contents rectangle and draws it just above the children.
 */
using System.Collections.Generic;
using System.Drawing;
using Zenranix.Modeler.FormEditorControls;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.ViewHelpers;
using DpiUtil = Zenranix.Modeler.Theming.DpiUtil;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.LayoutWidgets.GroupBoxes
{
	/// <summary>
	/// View of a group box: a header strip with its caption (when the header is shown) above its
	/// widgets, which are laid out one under the other with a drop zone between them.
	/// </summary>
	public class GroupBoxView : ConditionallyVisibleWidgetView<GroupBox>, IFormsContainerView
	{
		/// <summary>
		/// Both values are scaled for screen DPI.
		/// </summary>
		private static readonly int HEADER_HEIGHT = DpiUtil.DpiAware(22);
		private static readonly int CAPTION_MARGIN = DpiUtil.DpiAware(5);

		private readonly WidgetContainerViewHelper contentsView;

		public GroupBoxView(IFormsContainerView container, GroupBox widget)
			: base(container, widget)
		{
			var zIndex = 0;
			contentsView = new WidgetContainerViewHelper(this, Element.Widgets, ref zIndex, Element.InsertWidget, widget1 => Element.RemoveChild(widget1), RenderCompact);
		}

		private int HeaderHeight => Element.ShowHeader ? HEADER_HEIGHT : 0;

		protected override Size CalculateContentSize(Graphics graphics, int maxWidth)
		{
			contentsView.CalculateSize(graphics, maxWidth);
			// For example, contents 300 by 100 with the header shown give a size 300 wide and 100
			// plus HEADER_HEIGHT high.
			return new Size(contentsView.Rectangle.Width, contentsView.Rectangle.Height + HeaderHeight);
		}

		protected override void SetContentLocation(Graphics graphics, Point location)
		{
			base.SetContentLocation(graphics, location);
			// The contents sit HeaderHeight below the content top, leaving room for the strip.
			contentsView.SetLocation(graphics, new Point(location.X, location.Y + HeaderHeight));
		}

		public override void SetPreferredHeight(int preferredHeight)
		{
			// The helper gets only what remains below the header, and the total height adds the
			// header back.
			contentsView.SetPreferredHeight(preferredHeight - HeaderHeight);
			Height = contentsView.Rectangle.Height + HeaderHeight;
		}

		public override void Paint(Graphics graphics)
		{
			// The base is painted first so the header line and caption are drawn over it.
			base.Paint(graphics);
			if (!Element.ShowHeader)
				return;

			var contents = contentsView.Rectangle;
			// Rebuilt from the contents, which were placed HEADER_HEIGHT below the content top.
			var header = new Rectangle(contents.X, contents.Y - HEADER_HEIGHT, contents.Width, HEADER_HEIGHT);
			graphics.DrawLine(FormsDraw.LinePen, header.Left, header.Bottom - 1, header.Right, header.Bottom - 1);
			// A missing caption is drawn as empty text.
			var caption = Element.Caption?.Template ?? "";
			var textSize = graphics.MeasureString(caption, FormsDraw.ButtonFont);
			// Vertically centred: the height left over around the text is split evenly above and
			// below.
			graphics.DrawString(caption, FormsDraw.ButtonFont, Brushes.Black, header.X + CAPTION_MARGIN, header.Y + (HEADER_HEIGHT - textSize.Height) / 2);
		}

		public IEnumerable<IView> GetChildren(bool onlyVisible)
		{
			return contentsView.GetChildren();
		}

		public IView DeleteChild(IMoveableView childView)
		{
			return contentsView.RemoveChild(childView);
		}
	}
}
