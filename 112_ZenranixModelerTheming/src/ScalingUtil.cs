/*
 * Resizes an image to a requested pixel size and returns the input itself when its width and
 * height already match. ScaleFast uses the Bitmap resize constructor; ScaleSmooth draws onto a new
 * bitmap through a high-quality Graphics.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Zenranix.Modeler.Theming
{
	public static class ScalingUtil
	{
		public static Image ScaleFast(Image image, int width, int height)
		{
			// A new Bitmap is returned only when the sizes differ, so callers must compare
			// references before disposing the result.
			return !ScalingUtil.HasRequestedSize(image, width, height) ? new Bitmap(image, width, height) : image;
		}

		public static Image ScaleSmooth(Image image, int width, int height)
		{
			if (ScalingUtil.HasRequestedSize(image, width, height))
				return image;
			Bitmap bitmap = new Bitmap(width, height);
			bitmap.SetResolution(image.HorizontalResolution, image.VerticalResolution);
			using (System.Drawing.Imaging.ImageAttributes imageAttrib = new System.Drawing.Imaging.ImageAttributes())
			{
				// Mirroring edge pixels keeps bicubic sampling from blending a faint border into
				// the edges of the scaled image.
				imageAttrib.SetWrapMode(WrapMode.TileFlipXY);
				using (Graphics graphics = ScalingUtil.CreateGraphicsFromImage(bitmap))
					graphics.DrawImage(image, new Rectangle()
					{
						Width = width,
						Height = height
					}, 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, imageAttrib);
			}
			return bitmap;
		}

		private static bool HasRequestedSize(Image image, int width, int height)
		{
			return image.Width == width && image.Height == height;
		}

		private static Graphics CreateGraphicsFromImage(Image image)
		{
			Graphics graphics = Graphics.FromImage(image);
			graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
			graphics.SmoothingMode = SmoothingMode.HighQuality;
			graphics.CompositingQuality = CompositingQuality.HighQuality;
			graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;
			// SourceCopy writes source pixels, alpha included, rather than blending them with the
			// blank bitmap.
			graphics.CompositingMode = CompositingMode.SourceCopy;
			return graphics;
		}
	}
}
