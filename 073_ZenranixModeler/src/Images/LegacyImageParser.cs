using System;
using System.Drawing;
using System.IO;
using System.Runtime.Versioning;
using Zenranix.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Theming
{
    /// <summary>
    /// The System.Drawing counterpart of IImageParser, for the legacy (WinForms) views.
    /// </summary>
    public interface ILegacyImageParser
    {
        /// <summary>
        /// Returns null on failure, or a blank fallback image when errorImageOnFailure is true.
        /// </summary>
        [CanBeNull]
        [SupportedOSPlatform("windows")]
        Image Parse([CanBeNull] byte[] imageData, bool errorImageOnFailure = false);
    }

    [Service]
    [SupportedOSPlatform("windows")]
    public class LegacyImageParser : ILegacyImageParser
    {
        private const int FallbackImageSize = 16;

        public Image Parse(byte[] imageData, bool errorImageOnFailure = false)
        {
            if (imageData == null || imageData.Length == 0)
            {
                return errorImageOnFailure ? GetErrorImage() : null;
            }

            try
            {
                if (ImageFormatUtil.IsSvgImage(imageData))
                {
                    using var svgStream = new MemoryStream(imageData);
                    return Svg.SvgDocument.Open<Svg.SvgDocument>(svgStream).Draw();
                }

                // The stream must stay open as long as the image lives, so the image is copied
                // into a bitmap of its own.
                using var stream = new MemoryStream(imageData);
                using var image = Image.FromStream(stream);
                return new Bitmap(image);
            }
            catch (Exception)
            {
                return errorImageOnFailure ? GetErrorImage() : null;
            }
        }

        private static Image GetErrorImage()
        {
            return new Bitmap(FallbackImageSize, FallbackImageSize);
        }
    }
}
