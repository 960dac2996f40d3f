// The canvas view of a mobile layout's header (see Header): a shaded bar the full width available, named in the middle.
using System.Drawing;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.WebUI.Forms.Elements;
using DpiUtil = Zenranix.Modeler.Theming.DpiUtil;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.Headers
{
	internal class HeaderView : OutlinedWidgetView<Header>
	{
		/// <summary>
		/// A fixed height scaled for screen DPI; the width comes from what is offered.
		/// </summary>
		private static readonly int HEIGHT = DpiUtil.DpiAware(40);
		/// <summary>
		/// A light grey fill, created once and shared by all header views.
		/// </summary>
		private static readonly Brush BACKGROUND_BRUSH = new SolidBrush(Color.FromArgb(235, 235, 235));
		private static readonly Font FONT = StyleSheet.SmallFont;

		public HeaderView(IFormsContainerView container, Header widget)
			: base(container, widget)
		{
		}

		protected override Size CalculateContentSize(Graphics graphics, int maxWidth)
		{
			return new Size(maxWidth, HEIGHT);
		}

		public override void Paint(Graphics graphics)
		{
			// The fill comes before base.Paint so that whatever the base draws lands on top of the
			// shading.
			graphics.FillRectangle(BACKGROUND_BRUSH, InnerRectangle);
			base.Paint(graphics);
			// The text is centred both ways, and a name too long for the bar is cut off with an
			// ellipsis.
			using (var format = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center, Trimming = StringTrimming.EllipsisCharacter })
			{
				graphics.DrawString($"Header '{Element.Name}'", FONT, Brushes.DimGray, InnerRectangle, format);
			}
		}
	}
}
