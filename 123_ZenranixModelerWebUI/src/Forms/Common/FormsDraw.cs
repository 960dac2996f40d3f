/*
 * Paints page widgets in the editor with GDI+. Text boxes and drop-downs show a bracketed caption
 * of the bound attribute, and buttons show an optional image left of their text. The public draw
 * methods funnel into DrawInputBox and DrawText, which share one font, padding and border pen. The
 * Compute methods measure with the same font and padding, so layout and painting agree. A
 * never-editable input gets a grey background, and such a button gets a flatter gradient and grey
 * text.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.WebUI.Forms.Actions;
using Zenranix.Modeler.WebUI.Forms.ConditionSettings;
using Zenranix.Modeler.WebUI.Pages;

namespace Zenranix.Modeler.WebUI.Forms.Common
{
	/// <summary>
	/// Draws the input controls and buttons of page widgets in the page editor. Input controls show
	/// the attribute they are bound to, in brackets; controls that are never editable are drawn
	/// grey.
	/// </summary>
	public static class FormsDraw
	{
		/// <summary>
		/// Padding around text: above and below for the text-box height, and left and right inside
		/// input boxes and buttons.
		/// </summary>
		private const int TEXT_PADDING = 3;
		private const int IMAGE_TEXT_GAP = 3;

		/// <summary>
		/// Static GDI+ objects are created once and shared by every draw call, so callers must not
		/// dispose them.
		/// </summary>
		public static readonly Pen LinePen = new Pen(Color.FromArgb(170, 170, 170));
		public static readonly Font ButtonFont = new Font("Tahoma", 8.25f);

		private static readonly Font InputFont = new Font("Tahoma", 8.25f);
		private static readonly Brush BoundTextBrush = new SolidBrush(Color.FromArgb(0, 102, 204));
		private static readonly Brush EditableBackgroundBrush = Brushes.White;
		private static readonly Brush ReadOnlyBackgroundBrush = new SolidBrush(Color.FromArgb(235, 235, 235));

		/// <summary>
		/// The height of one line of input text with its padding above and below.
		/// </summary>
		public static int ComputeTextBoxHeight(Graphics graphics)
		{
			// "Xg" has a capital and a descender, so the measured height fits any line. For
			// example, a 13.2-pixel height rounds up to 14, and 2 × 3 padding makes it 20.
			return (int)Math.Ceiling(graphics.MeasureString("Xg", InputFont).Height) + 2 * TEXT_PADDING;
		}

		public static void DrawTextBox(Graphics graphics, Rectangle rectangle, AttributePath attributePath, EditableEnum editable)
		{
			// Without a variable, the caption is just the attribute, as in "[Name]".
			DrawInputBox(graphics, rectangle, GetBoundCaption(null, attributePath), BoundTextBrush, editable);
		}

		public static void DrawTextBox(Graphics graphics, Rectangle rectangle, PageVariable variable, AttributePath attributePath, EditableEnum editable)
		{
			DrawInputBox(graphics, rectangle, GetBoundCaption(variable, attributePath), BoundTextBrush, editable);
		}

		public static void DrawDropDown(Graphics graphics, Rectangle rectangle, AttributePath attributePath, EditableEnum editable)
		{
			DrawDropDown(graphics, rectangle, GetBoundCaption(null, attributePath), BoundTextBrush, editable);
		}

		public static void DrawDropDown(Graphics graphics, Rectangle rectangle, PageVariable variable, AttributePath attributePath, EditableEnum editable)
		{
			DrawDropDown(graphics, rectangle, GetBoundCaption(variable, attributePath), BoundTextBrush, editable);
		}

		/// <summary>
		/// An input box with a square arrow area on the right, as wide as the box is high.
		/// </summary>
		public static void DrawDropDown(Graphics graphics, Rectangle rectangle, string text, Brush textBrush, EditableEnum editable)
		{
			// The arrow area is square, or takes the whole width when the box is narrower than it
			// is tall. For example, a 100×20 box gives a 20-pixel arrow area and an 80-pixel text
			// area.
			var arrowWidth = Math.Min(rectangle.Height, rectangle.Width);
			var textRectangle = new Rectangle(rectangle.X, rectangle.Y, rectangle.Width - arrowWidth, rectangle.Height);
			// Background and border cover the whole rectangle; only the text is kept out of the
			// arrow area.
			DrawInputBox(graphics, rectangle, text, textBrush, editable, textRectangle);

			var arrowCenter = new Point(rectangle.Right - arrowWidth / 2, rectangle.Y + rectangle.Height / 2);
			// At least 2 pixels. For a 20-pixel area, 20 / 6 = 3, so the triangle is 6 pixels wide
			// and runs from 1 above the centre to 2 below it.
			var arrowSize = Math.Max(2, arrowWidth / 6);
			graphics.FillPolygon(Brushes.DimGray, new[]
			{
				new Point(arrowCenter.X - arrowSize, arrowCenter.Y - arrowSize / 2),
				new Point(arrowCenter.X + arrowSize, arrowCenter.Y - arrowSize / 2),
				new Point(arrowCenter.X, arrowCenter.Y + arrowSize / 2 + 1)
			});
		}

		public static Size ComputeButtonSize(Graphics graphics, ButtonConfig config)
		{
			// An empty caption measures as zero, which also drops the image gap below.
			var textSize = string.IsNullOrEmpty(config.Text)
				? Size.Empty
				: Size.Ceiling(graphics.MeasureString(config.Text, ButtonFont));
			var imageWidth = config.LeftImage?.Width ?? 0;
			var gap = imageWidth > 0 && textSize.Width > 0 ? IMAGE_TEXT_GAP : 0;
			// At least as tall as a text box, and taller when the image plus its padding needs it.
			var height = Math.Max(ComputeTextBoxHeight(graphics), (config.LeftImage?.Height ?? 0) + 2 * TEXT_PADDING);
			// Padding counts twice on each side. For example, a 16-pixel image and 40-pixel text
			// give 16 + 3 + 40 + 12 = 71.
			return new Size(imageWidth + gap + textSize.Width + 4 * TEXT_PADDING, height);
		}

		/// <summary>
		/// A button with a light gradient; the image sits left of the caption, both centred.
		/// </summary>
		public static void DrawButton(Graphics graphics, Rectangle rectangle, ButtonConfig config)
		{
			// Nothing is drawn for an empty rectangle, since the gradient brush needs a non-empty
			// one.
			if (rectangle.Width <= 0 || rectangle.Height <= 0)
				return;

			var enabled = config.Editable != EditableEnum.Never;
			using (var brush = new LinearGradientBrush(rectangle,
				enabled ? Color.White : Color.FromArgb(245, 245, 245),
				enabled ? Color.FromArgb(225, 225, 225) : Color.FromArgb(235, 235, 235),
				LinearGradientMode.Vertical))
			{
				graphics.FillRectangle(brush, rectangle);
			}
			// Width and height minus one keep the right and bottom border lines inside the
			// rectangle.
			graphics.DrawRectangle(LinePen, rectangle.X, rectangle.Y, rectangle.Width - 1, rectangle.Height - 1);

			var textSize = string.IsNullOrEmpty(config.Text)
				? Size.Empty
				: Size.Ceiling(graphics.MeasureString(config.Text, ButtonFont));
			var imageWidth = config.LeftImage?.Width ?? 0;
			var gap = imageWidth > 0 && textSize.Width > 0 ? IMAGE_TEXT_GAP : 0;
			var contentWidth = imageWidth + gap + textSize.Width;
			// Content is centred but never starts closer than the padding to the left edge; wider
			// content runs off the right and is clipped. For example, 59 pixels of content in a
			// 100-wide button start at X + 20.
			var x = rectangle.X + Math.Max(TEXT_PADDING, (rectangle.Width - contentWidth) / 2);

			// The graphics state is saved and restored, so the caller's clip region is unchanged
			// after drawing.
			var state = graphics.Save();
			graphics.SetClip(rectangle);
			if (config.LeftImage != null)
			{
				graphics.DrawImage(config.LeftImage, x, rectangle.Y + (rectangle.Height - config.LeftImage.Height) / 2,
					config.LeftImage.Width, config.LeftImage.Height);
				x += imageWidth + gap;
			}
			if (textSize.Width > 0)
			{
				graphics.DrawString(config.Text, ButtonFont, enabled ? Brushes.Black : Brushes.Gray,
					x, rectangle.Y + (rectangle.Height - textSize.Height) / 2f);
			}
			graphics.Restore(state);
		}

		/// <summary>
		/// The size of the bound attribute's caption as DrawInputWidgetCaption draws it.
		/// </summary>
		public static Size ComputeInputWidgetCaptionSize(Graphics graphics, AttributePath attributePath)
		{
			// Uses the same caption and font as DrawInputWidgetCaption, so the size matches what
			// it draws, unless the text is trimmed in a smaller rectangle.
			return Size.Ceiling(graphics.MeasureString(GetBoundCaption(null, attributePath), InputFont));
		}

		public static void DrawInputWidgetCaption(Graphics graphics, Rectangle rectangle, AttributePath attributePath)
		{
			DrawText(graphics, GetBoundCaption(null, attributePath), BoundTextBrush, rectangle);
		}

		private static void DrawInputBox(Graphics graphics, Rectangle rectangle, string text, Brush textBrush, EditableEnum editable)
		{
			DrawInputBox(graphics, rectangle, text, textBrush, editable, rectangle);
		}

		private static void DrawInputBox(Graphics graphics, Rectangle rectangle, string text, Brush textBrush, EditableEnum editable, Rectangle textRectangle)
		{
			// Nothing is drawn for an empty rectangle.
			if (rectangle.Width <= 0 || rectangle.Height <= 0)
				return;

			graphics.FillRectangle(editable == EditableEnum.Never ? ReadOnlyBackgroundBrush : EditableBackgroundBrush, rectangle);
			graphics.DrawRectangle(LinePen, rectangle.X, rectangle.Y, rectangle.Width - 1, rectangle.Height - 1);

			// The text is inset horizontally only; DrawText centres it vertically.
			var inner = Rectangle.Inflate(textRectangle, -TEXT_PADDING, 0);
			DrawText(graphics, text, textBrush, inner);
		}

		private static void DrawText(Graphics graphics, string text, Brush brush, Rectangle rectangle)
		{
			if (string.IsNullOrEmpty(text) || rectangle.Width <= 0 || rectangle.Height <= 0)
				return;

			// Draws a single line only; text that does not fit is cut with an ellipsis.
			using (var format = new StringFormat(StringFormatFlags.NoWrap)
			{
				LineAlignment = StringAlignment.Center,
				Trimming = StringTrimming.EllipsisCharacter
			})
			{
				graphics.DrawString(text, InputFont, brush, rectangle, format);
			}
		}

		/// <summary>
		/// "[Name]" for an attribute, "[Variable/Name]" when it is read from a page variable; an
		/// unbound control shows "[Unknown]".
		/// </summary>
		private static string GetBoundCaption(PageVariable variable, AttributePath attributePath)
		{
			// A null path and an empty description both give "[Unknown]".
			var attribute = attributePath?.GetDescription();
			if (string.IsNullOrEmpty(attribute))
				return "[Unknown]";
			// For example, a variable named "Customer" and attribute "Name" give
			// "[Customer/Name]".
			return variable == null ? $"[{attribute}]" : $"[{variable.DefaultVariableName}/{attribute}]";
		}
	}
}
