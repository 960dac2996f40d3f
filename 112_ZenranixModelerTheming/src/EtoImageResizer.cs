/*
 * Extension helpers that shrink or redraw Eto images as new 32-bit RGBA bitmaps, reusing the input
 * when the size is unchanged.
 */
using Eto;
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Common;

namespace Zenranix.Modeler.Theming {
	public static class EtoImageResizer {

		[CanBeNull]
		public static Image ScaleDown([CanBeNull] this Image image, Size maxSize)
		{
			if (image == null)
				return null;

			Size largerThanMaximum = image.Size.FitToExactSize(maxSize);

			// Resizes only when the image is wider or taller than the target; otherwise the input
			// itself is returned.
			if (LessOrEquals(image.Size, largerThanMaximum))
				return image;

			return image.Resize(largerThanMaximum);
		}

		public static Image Resize([NotNull] this Image image, Size size)
		{
			if (image.Size.Equals(size))
				return image;

			// Each dimension is clamped to at least 1, e.g. a requested 0x20 becomes 1x20.
			Size realSize = Size.Max(size, MinSize);
			Bitmap bitmap = new Bitmap(realSize, PixelFormat.Format32bppRgba);
			using (Graphics graphics = new Graphics(bitmap))
			{
				graphics.ImageInterpolation = ImageInterpolation.High;
				graphics.PixelOffsetMode = PixelOffsetMode.Half;
				graphics.DrawImage(image, new RectangleF(image.Size), new RectangleF(realSize));
			}

			return bitmap;
		}

		private static bool LessOrEquals(Size first, Size second)
			=> first.Height <= second.Height && first.Width <= second.Width;

		private static readonly Size MinSize = new Size(1, 1);
		/// <summary>
		/// Read once at type initialization, defaulting to 1.0 when no application or main form
		/// exists.
		/// </summary>
		public static float LogicalPixelSize { get; } = Application.Instance?.MainForm?.LogicalPixelSize ?? 1.0f;
	}
}
