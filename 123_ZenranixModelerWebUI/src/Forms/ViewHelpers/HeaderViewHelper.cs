using System.Drawing;
using Zenranix.Modeler.Theming;

namespace Zenranix.Modeler.WebUI.Forms.ViewHelpers
{
	/// <summary>
	/// A header strip the width of its container: a background and border, an icon on the left
	/// followed by a text, and an optional icon on the right.
	/// </summary>
	public class HeaderViewHelper : EmptyViewHelper
	{
		private static readonly int PADDING = DpiUtil.DpiAware(2);

		private readonly HeaderConfig config;

		public HeaderViewHelper(HeaderConfig config)
		{
			this.config = config;
		}

		/// <summary>
		/// The height of the text or of the taller icon, whichever is more, with padding above and
		/// below.
		/// </summary>
		public override void CalculateSize(Graphics graphics, int maxWidth)
		{
			width = maxWidth;
			var contentHeight = (int) System.Math.Ceiling(StyleSheet.DefaultFont.GetHeight(graphics));
			if (config.Icon != null)
				contentHeight = System.Math.Max(contentHeight, config.Icon.Height);
			if (config.RightIcon != null)
				contentHeight = System.Math.Max(contentHeight, config.RightIcon.Height);
			height = contentHeight + 2 * PADDING;
		}

		public override void Paint(Graphics graphics)
		{
			base.Paint(graphics);
			var rectangle = Rectangle;
			if (config.BackgroundColor != null)
				graphics.FillRectangle(config.BackgroundColor, rectangle);
			if (config.BorderColor != null)
				graphics.DrawRectangle(config.BorderColor, rectangle);

			var textLeft = rectangle.X + PADDING;
			if (config.Icon != null)
			{
				graphics.DrawImage(config.Icon, rectangle.X + PADDING, rectangle.Y + (rectangle.Height - config.Icon.Height) / 2);
				textLeft += config.Icon.Width + PADDING;
			}

			var textRight = rectangle.Right - PADDING;
			if (config.RightIcon != null)
			{
				textRight -= config.RightIcon.Width;
				graphics.DrawImage(config.RightIcon, textRight, rectangle.Y + (rectangle.Height - config.RightIcon.Height) / 2);
				textRight -= PADDING;
			}

			if (!string.IsNullOrEmpty(config.Text) && textRight > textLeft)
			{
				var textRectangle = new RectangleF(textLeft, rectangle.Y, textRight - textLeft, rectangle.Height);
				using (var format = new StringFormat { LineAlignment = StringAlignment.Center, Trimming = StringTrimming.EllipsisCharacter, FormatFlags = StringFormatFlags.NoWrap })
					graphics.DrawString(config.Text, StyleSheet.DefaultFont, config.TextBrush ?? Brushes.Black, textRectangle, format);
			}
		}

		/// <summary>
		/// What the header shows; any part left null is not drawn.
		/// </summary>
		public class HeaderConfig
		{
			public Image Icon { get; set; }

			public Image RightIcon { get; set; }

			public Brush BackgroundColor { get; set; }

			public Pen BorderColor { get; set; }

			public Brush TextBrush { get; set; }

			public string Text { get; set; }
		}
	}
}
