using System;
using System.Windows.Media.Imaging;

namespace Zenranix.Modeler.WindowsShell
{
    /// <summary>
    /// Helpers for turning store image URLs into WPF images.
    /// </summary>
    public static class ImageUrlUtil
    {
        /// <summary>
        /// Creates a BitmapImage from an URL
        /// </summary>
        /// <param name="imageUrl">The URL of the image</param>
        /// <returns>The BitmapImage created from the URL or null if the argument was not well-formed</returns>
        public static BitmapImage FromUrl(string imageUrl)
        {
            // Relative, malformed or null URLs give null instead of letting Uri throw.
            if (!Uri.IsWellFormedUriString(imageUrl, UriKind.Absolute))
            {
                return null;
            }

            // With no CacheOption set, the image loads lazily from the URI after EndInit.
            var bi = new BitmapImage();
            bi.BeginInit();
            bi.UriSource = new Uri(imageUrl);
            bi.EndInit();
            return bi;
        }
    }
}
