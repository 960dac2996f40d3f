using System;
using System.Drawing;
using System.IO;
using Zenranix.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Theming
{
    /// <summary>
    /// Turns raw image bytes (PNG, JPG, GIF, BMP or SVG) into System.Drawing images for the WinForms
    /// parts.
    /// </summary>
    public interface ILegacyImageParser
    {
        /// <summary>
        /// Null or unreadable data gives null, or a blank placeholder image when errorImageOnFailure
        /// is set.
        /// </summary>
        [CanBeNull]
        Image? Parse(byte[] imageData, bool errorImageOnFailure = false);
    }

    [Service]
    internal class LegacyImageParser : ILegacyImageParser
    {
        private const int ERROR_IMAGE_SIZE = 16;

        public Image? Parse(byte[] imageData, bool errorImageOnFailure = false)
        {
            if (imageData == null || imageData.Length == 0)
                return errorImageOnFailure ? GetErrorImage() : null;

            try
            {
                // SVG is drawn to a bitmap by the Svg library's System.Drawing renderer.
                var image = ImageFormatUtil.IsSvgImage(imageData)
                    ? FromSvgBytes(imageData)
                    : FromBytes(imageData);
                return image ?? (errorImageOnFailure ? GetErrorImage() : null);
            }
            catch (Exception e) when (e is ArgumentException || e is System.Runtime.InteropServices.ExternalException || e is System.Xml.XmlException)
            {
                return errorImageOnFailure ? GetErrorImage() : null;
            }
        }

        /// <summary>
        /// The image keeps no hold on the bytes: it is copied out of the stream it was read from.
        /// </summary>
        private static Image FromBytes(byte[] data)
        {
            using var stream = new MemoryStream(data);
            using var image = Image.FromStream(stream);
            return new Bitmap(image);
        }

        private static Image FromSvgBytes(byte[] data)
        {
            using var stream = new MemoryStream(data);
            var document = Svg.SvgDocument.Open<Svg.SvgDocument>(stream);
            return document.Draw();
        }

        private static Image GetErrorImage() => new Bitmap(ERROR_IMAGE_SIZE, ERROR_IMAGE_SIZE);
    }
}
