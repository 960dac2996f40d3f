/*
 * Draws a pill-shaped label with an optional icon followed by text. The control resizes, reshapes
 * and may reposition itself on each paint. GetBoundingBox lays out the icon offset, icon width,
 * margin, text width and the icon offset again across, with the text offset above and below the
 * text height. All of these spacings are scaled by DpiUtil. CalculateSize adds the border around
 * that box, and the control's Region is cut to the rounded path. AttachTo pins the badge to parent
 * edges using its Margin.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Microflows
{
	public sealed partial class Badge : UserControl
	{
		/// <summary>
		/// These spacings are recomputed through DpiUtil on each access, so they follow the current
		/// DPI scale.
		/// </summary>
		private static float BorderBrushWidth => DpiUtil.DpiAware(2f);

		private static float TextOffsetY => DpiUtil.DpiAware(7f);
		private static float IconOffsetX => DpiUtil.DpiAware(9f);
		private static float TextMargin => DpiUtil.DpiAware(3f);

		public Badge()
		{
			InitializeComponent();

			Font = StyleSheet.SmallFont;
		}

		public Size CalculateSize(Graphics graphics)
		{
			var boundingBox = GetBoundingBox(GetTextSize(graphics));
			// Inflate grows each side by the given amount, so width and height each gain 4 border
			// widths. At a border of 2 this adds 8, and the result is truncated to int.
			boundingBox.Inflate(BorderBrushWidth * 2, BorderBrushWidth * 2);

			return new Size((int)boundingBox.Width, (int)boundingBox.Height);
		}

		[Category("Appearance")]
		[DefaultValue(null)]
		public Side? AttachTo { get; set; }

		[Category("Appearance")]
		[DefaultValue(null)]
		public Image Icon { get; set; }

		protected override void OnPaintBackground(PaintEventArgs pevent)
		{
			// Do not paint the background normally because the background is round -> it will be shaped like an 8-bit
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			SuspendLayout();

			var graphics = e.Graphics;
			var textSize = GetTextSize(graphics);
			var boundingBox = GetBoundingBox(textSize);

			// Creates the detailed border that gives the effect
			var path = GetBorderPath(boundingBox);

			// Resize the Badge so its large enough to fit the text
			var size = CalculateSize(graphics);
			// Size and Region are assigned only when they differ, so an unchanged badge does not
			// reassign them on every paint.
			if (Size != size)
			{
				Size = size;
			}

			// Reshape the Badge so the fill is smooth (without it, it will be 8-bit)
			var reigon = new Region(path);
			if (Region == null || !Region.Equals(reigon, graphics))
			{
				Region = reigon;
			}

			// Deal with the attachments
			if (AttachTo.HasValue)
			{
				// Flags can combine; Bottom is applied after Top and Right after Left, so they win
				// if both are set. Bottom and Right read Parent, so Parent must be set.
				var side = AttachTo.Value;
				var top = Top;
				var left = Left;

				if (side.HasFlag(Side.Top)) top = Margin.Top;
				if (side.HasFlag(Side.Left)) left = Margin.Left;
				if (side.HasFlag(Side.Bottom)) top = Parent.Height - Height - Margin.Bottom;
				if (side.HasFlag(Side.Right)) left = Parent.Width - Width - Margin.Right;

				if (top != Top) Top = top;
				if (left != Left) Left = left;
			}

			// Draw everything
			var iconOffsetY = (boundingBox.Height - IconHeight) / 2;
			GraphicsUtil.DrawAndFillPath(graphics, path, ColorTranslator.FromHtml("#EEEEEE"), Color.White, BorderBrushWidth, false);
			if (Icon != null) graphics.DrawImage(Icon, boundingBox.X + IconOffsetX, boundingBox.Y + iconOffsetY, IconWidth, IconHeight);

			// With no icon, IconWidth is 0, so the text starts at IconOffsetX plus TextMargin.
			var labelOffsetX = IconOffsetX + IconWidth + TextMargin;
			if (!string.IsNullOrEmpty(Text)) graphics.DrawString(Text, Font, StyleSheet.CaptionBrush, boundingBox.X + labelOffsetX, boundingBox.Y + TextOffsetY);

			// Stop layouting
			ResumeLayout();
		}

		private static GraphicsPath GetBorderPath(RectangleF boundingBox)
		{
			// A radius of half the height turns the short sides into full semicircles.
			var roundingRadius = boundingBox.Height / 2;
			return DrawUtil.CreateRoundedRectangle(Rectangle.Round(boundingBox), (int) roundingRadius);
		}

		private RectangleF GetBoundingBox(SizeF labelSize)
		{
			var borderLeft = BorderBrushWidth;
			var borderTop = BorderBrushWidth;
			// At 100% DPI, a 16-wide icon and 40-wide text give 9+16+3+40+9 = 77. Text 13 high
			// gives 7+13+7 = 27. The box starts one border width in from the corner.
			var width = IconOffsetX + IconWidth + TextMargin + labelSize.Width + IconOffsetX;
			var height = TextOffsetY + labelSize.Height + TextOffsetY;

			return new RectangleF(borderLeft, borderTop, width, height);
		}

		private SizeF GetTextSize(Graphics graphics)
		{
			return graphics.MeasureString(Text, Font);
		}

		/// <summary>
		/// An absent icon counts as zero size in every layout calculation.
		/// </summary>
		private float IconHeight => Icon?.Height ?? 0;
		private float IconWidth => Icon?.Width ?? 0;
	}
}
