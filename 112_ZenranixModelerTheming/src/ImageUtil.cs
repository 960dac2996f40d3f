using System;
using System.Collections.Concurrent;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Linq;
using System.Resources;
using System.Diagnostics.CodeAnalysis;

namespace Zenranix.Modeler.Theming
{
  /// <summary>
  /// Helper methods for dealing with <see cref="System.Drawing.Image"/>s
  /// </summary>
  [SuppressMessage("Microsoft.Security", "CA2106:SecureAsserts")]
  public static class ImageUtil
  {
    internal const int MIN_WIDTH = 1;
    internal const int MIN_HEIGHT = 1;

    /// <summary>
    /// Converts a image to a icon
    /// </summary>
    /// <param name="image">The image.</param>
    /// <returns>The icon.</returns>
    public static System.Drawing.Icon ToSystemIcon(this Image image)
    {
      // The cast throws InvalidCastException for any image that is not a Bitmap, such as a
      // Metafile.
      var bitmap = (Bitmap)image;
      // The icon wraps a native handle created here; disposing the icon does not free that handle.
      return System.Drawing.Icon.FromHandle(bitmap.GetHicon());
    }

    /// <summary>
    /// Smoothly scales an image by a given factor, taking the DPI scaling into account.
    /// 
    /// Can downscale and upscale.
    /// </summary>
    /// <param name="image">
    /// The image.
    /// </param>
    /// <param name="scaleFactor">
    /// The scale factor.
    /// </param>
    /// <returns>
    /// The scaled image.
    /// </returns>
    public static Image Scale(this Image image, double scaleFactor)
    {
      // The product goes through DpiAware before rounding, so a 100-pixel image scaled by 0.5 is
      // 50 pixels before screen scaling; Convert.ToInt32 rounds halves to even.
      int newWidth = System.Convert.ToInt32(DpiUtil.DpiAware(image.Width * scaleFactor));
      int newHeight = System.Convert.ToInt32(DpiUtil.DpiAware(image.Height * scaleFactor));
      return ScaleSmoothDpiUnaware(image, newWidth, newHeight);
    }

    /// <summary>
    /// Scales down the image if the width or height is larger than the maximum width or height.
    /// </summary>
    /// <param name="image">The image.</param>
    /// <param name="maxWidth"> The maximum width. </param>
    /// <param name="maxHeight">The maximum height.</param>
    /// <returns> The new image. </returns>
    public static Image ScaleDown(this Image image, int maxWidth, int maxHeight)
    {
      // A null image is passed through unchanged, and so is an image already within both limits.
      if (image == null || image.Width <= maxWidth && image.Height <= maxHeight)
      {
        return image; // Image is fine, no need for scaling down.
      }

      // The smaller ratio keeps the aspect ratio and fits both limits: 400x200 into 100x100 gives
      // 0.25, so 100x50 before DPI scaling.
      var scaleFactor = Math.Min((double)maxWidth / image.Width, (double)maxHeight / image.Height);

      // Scale applies DPI scaling after this, so the result can exceed maxWidth or maxHeight on
      // scaled screens.
      return Scale(image, scaleFactor); // Scale down the image.
    }

    /// <summary>
    /// Scales the image without DPI awareness.
    /// </summary>
    /// <param name="image">The image.</param>
    /// <param name="width">The width.</param>
    /// <param name="height">The height.</param>
    /// <returns>The scaled image.</returns>
    public static Image ScaleSmoothDpiUnaware(this Image image, int width, int height)
    {
      // If the image is already the corrent size, return it
      if (image.Width == width && image.Height == height)
      {
        // The same instance is returned, not a copy, so callers must not dispose it assuming it is
        // new.
        return image;
      }

      // Zero or negative sizes are clamped to 1, since a Bitmap needs positive dimensions.
      var newWidth = Math.Max(width, MIN_WIDTH);
      var newHeight = Math.Max(height, MIN_HEIGHT);
      var scaled = new Bitmap(newWidth, newHeight);
      scaled.SetResolution(image.HorizontalResolution, image.VerticalResolution);
      using (var wrapMode = new ImageAttributes())
      {
        // Flipped tiling stops bicubic sampling from blending transparent pixels in at the edges.
        wrapMode.SetWrapMode(WrapMode.TileFlipXY);
        using (var graphics = CreateGraphicsFromImage(scaled))
        {
          graphics.DrawImage(image, new Rectangle { Width = newWidth, Height = newHeight }, 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, wrapMode);
        }
      }

      return scaled;
    }

    /// <summary>
    /// Creates the graphics from image.
    /// </summary>
    /// <param name="image">The image.</param>
    /// <returns> The graphic. </returns>
    private static Graphics CreateGraphicsFromImage(Image image)
    {
      var graphics = Graphics.FromImage(image);
      graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
      graphics.SmoothingMode = SmoothingMode.HighQuality;
      graphics.CompositingQuality = CompositingQuality.HighQuality;
      graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;
      // SourceCopy replaces destination pixels, keeping source alpha instead of blending it over
      // the new bitmap.
      graphics.CompositingMode = CompositingMode.SourceCopy;
      return graphics;
    }
  }
}
