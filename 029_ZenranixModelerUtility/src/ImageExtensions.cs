/*
 * Builds new bitmaps from existing images, one stacking an overlay on a base image and one fading
 * an image to a given opacity. Each runs through Eto's Application.Instance.Invoke so the drawing
 * happens on the UI thread and the bitmap is returned to the caller; the input images are left
 * unchanged.
 */
using System.Drawing;
using System.Drawing.Imaging;
using Eto.Forms;

namespace Zenranix.Modeler.Utility {
	public static class ImageExtensions {
		public static Image Overlay(this Image baseImage, Image overlay) {
			return Application.Instance.Invoke(() => {
				// The result takes the base image's size; overlay parts beyond it are clipped.
				var newBitmap = new Bitmap(baseImage.Width, baseImage.Height);
				Graphics graphics = Graphics.FromImage(newBitmap);
				graphics.DrawImage(baseImage, 0, 0);
				graphics.DrawImage(overlay, 0, 0);
				return newBitmap;
			});
		}

		public static Image Transparent(this Image image, float opacity) {
			return Application.Instance.Invoke(() => {
				var newBitmap = new Bitmap(image.Width, image.Height);
				var colorMatrix = new ColorMatrix();
				// Matrix33 scales the alpha channel: opacity 0.5 halves every pixel's alpha, and 1
				// leaves it as it was.
				colorMatrix.Matrix33 = opacity;

				var attributes = new ImageAttributes();
				attributes.SetColorMatrix(colorMatrix);

				using (Graphics graphics = Graphics.FromImage(newBitmap)) {
					graphics.DrawImage(image,
						new Rectangle(0, 0, newBitmap.Width, newBitmap.Height),
						0,
						0,
						newBitmap.Width,
						newBitmap.Height,
						GraphicsUnit.Pixel,
						attributes);
				}

				return newBitmap;
			});
		}
	}
}
