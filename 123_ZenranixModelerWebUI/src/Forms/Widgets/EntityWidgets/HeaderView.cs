/*
 * Draws a fixed-height header strip for an entity widget: a pale yellow vertical gradient with an
 * outline, the configured icon near the top-left corner, and the configured text beside it,
 * centered vertically. HeaderConfig only carries the icon, brush and text that Paint reads.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.ViewHelpers;
using StyleSheet = Zenranix.Modeler.Theming.StyleSheet;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets
{
	internal class HeaderView : EmptyViewHelper
	{
		private const int TEXT_PADDING = 2;
		public const int HEADER_HEIGHT = 20;

		private readonly HeaderConfig config;

		public HeaderView(HeaderConfig config)
		{
			this.config = config;
		}

		public override void Paint(Graphics graphics)
		{
			base.Paint(graphics);
			var baseColor = Color.LemonChiffon;
			var topColor = ColorUtil.Lerp(baseColor, Color.White, .75f);
			graphics.FillRectangleGradient(Rectangle, topColor, baseColor, LinearGradientMode.Vertical);
			graphics.DrawRectangle(FormsDraw.LinePen, Rectangle);
			graphics.DrawImage(config.Icon, Rectangle.Location + new Size(TEXT_PADDING, TEXT_PADDING));

			//Measure a dummy string to align different bound objects
			const string testString = "Header label";
			var stringSize = graphics.MeasureString(testString, StyleSheet.BoundObjectFont);
			// A fixed sample string is measured so every header gets the same vertical offset,
			// whatever its text. For example, a measured height of 15 gives (20 - 15) / 2 = 2.5,
			// which is truncated to 2.
			int stringAligment = (int)((HEADER_HEIGHT - stringSize.Height) / 2);

			//Text to be displayed
			var displayText = config.Text;
			var displayTextColor = config.TextBrush;
			graphics.DrawString(displayText, StyleSheet.BoundObjectFont, displayTextColor, Rectangle.X + config.Icon.Width + TEXT_PADDING, Rectangle.Y + stringAligment);
		}

		public override Rectangle Rectangle
		{
			// Height is always HEADER_HEIGHT; only the location and the width come from the base
			// helper.
			get { return new Rectangle(location.X, location.Y, width, HEADER_HEIGHT); }
		}
	}

	public class HeaderConfig
	{
		public Image Icon { get; set; }
		public Brush TextBrush { get; set; }
		public string Text { get; set; }
	}
}
