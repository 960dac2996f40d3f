using System.Drawing;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.WebUI.Forms.Elements;
using DpiUtil = Zenranix.Modeler.Theming.DpiUtil;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.FormCalls
{
	/// <summary>
	/// Canvas view of a placeholder in a layout: a shaded box, the full width available, with the
	/// placeholder's name in the middle; the pages that use the layout fill it.
	/// </summary>
	internal class PlaceholderView : OutlinedWidgetView<Placeholder>
	{
		private static readonly int MINIMUM_HEIGHT = DpiUtil.DpiAware(40);
		private static readonly int PADDING = DpiUtil.DpiAware(4);
		private static readonly Brush BACKGROUND_BRUSH = new SolidBrush(Color.FromArgb(245, 245, 245));
		private static readonly Font FONT = StyleSheet.SmallFont;

		public PlaceholderView(IFormsContainerView container, Placeholder widget)
			: base(container, widget)
		{
		}

		private string Text => $"Placeholder '{Element.Name}'";

		protected override Size CalculateContentSize(Graphics graphics, int maxWidth)
		{
			var textHeight = (int)graphics.MeasureString(Text, FONT, maxWidth).Height;
			return new Size(maxWidth, System.Math.Max(MINIMUM_HEIGHT, textHeight + 2 * PADDING));
		}

		public override void Paint(Graphics graphics)
		{
			graphics.FillRectangle(BACKGROUND_BRUSH, InnerRectangle);
			base.Paint(graphics);
			using (var format = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center, Trimming = StringTrimming.EllipsisCharacter })
			{
				graphics.DrawString(Text, FONT, Brushes.DimGray, InnerRectangle, format);
			}
		}
	}
}
