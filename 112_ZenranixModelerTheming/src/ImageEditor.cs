/*
 * Produces and caches half-alpha copies of bitmaps, doing the cache lookup and the pixel work on
 * the UI thread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Theming {

	[Service]
	public class ImageEditor : IImageEditor {

		public Image MakeSemiTransparent(Image image)
		{
			if (image == null)
				return null;

			if (!(image is Bitmap imageAsBitmap))
				return image;

			// Running through Invoke on the UI thread also keeps the non-thread-safe dictionary
			// from concurrent access.
			return Application.Instance.Invoke(() =>
			{
				if (semiTransparentImagesCache.TryGetValue(image, out var semiTransparentImage))
					return semiTransparentImage;

				Image result = MakeBitmapSemiTransparent(imageAsBitmap);
				semiTransparentImagesCache.Add(image, result);
				return result;
			});
		}

		private static Image MakeBitmapSemiTransparent(Bitmap bitmap)
		{
			try
			{
				using var clonedBitmap = bitmap.Clone();
				using var bitmapData = clonedBitmap.Lock();
				// Select is lazy, so the Bitmap constructor must consume it before the lock is
				// released at the end of scope.
				var semiTransparentPixels = bitmapData.GetPixels().Select(color =>
				{
					color.A *= 0.5f;
					return color;
				});

				return new Bitmap(bitmap.Width, bitmap.Height, PixelFormat.Format32bppRgba, semiTransparentPixels);
			}
			catch (NotSupportedException)
			{
				// On failure the original bitmap is returned and still cached as the result.
				return bitmap;
			}
		}

		private readonly Dictionary<Image, Image> semiTransparentImagesCache = new Dictionary<Image, Image>();
	}
}
