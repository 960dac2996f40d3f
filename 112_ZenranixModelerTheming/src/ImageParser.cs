/*
 * Converts raw or base64 image bytes into Eto images and back. Format sniffing goes to
 * ImageFormatUtil and SVG rasterising goes to the injected ISvgImageParser. Before bitmap
 * decoding, non-SVG data passes through PngImageToSharpInEtoWorkaround, which strips a PNG pHYs
 * chunk. Decoding failures caught here turn into null, or into the fallback image when
 * errorImageOnFailure is set. All Eto image creation and encoding runs through
 * Application.Instance.Invoke, so an Eto Application must exist before these methods are called.
 */
using System;
using System.Net;
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Modeler.Utility;
using Image = Eto.Drawing.Image;

namespace Zenranix.Modeler.Theming
{
    [Service]
    internal class ImageParser : IImageParser
    {
        private readonly ISvgImageParser svgImageParser;

        public ImageParser(ISvgImageParser svgImageParser)
        {
            this.svgImageParser = svgImageParser;
        }

        public bool IsPngImage(byte[] imageData) => ImageFormatUtil.IsPngImage(imageData);
        public bool IsJpgImage(byte[] imageData) => ImageFormatUtil.IsJpgImage(imageData);
        public bool IsBmpImage(byte[] imageData) => ImageFormatUtil.IsBmpImage(imageData);
        public bool IsGifImage(byte[] imageData) => ImageFormatUtil.IsGifImage(imageData);
        public bool IsSvgImage(byte[] imageData) => ImageFormatUtil.IsSvgImage(imageData);

        public Eto.Drawing.Image? Parse(byte[] imageData, bool errorImageOnFailure = false)
        {
            // Null or empty input never reaches a decoder; the flag alone decides between null and
            // the fallback image.
            if (imageData == null || imageData.Length == 0)
                return errorImageOnFailure ? GetErrorImage() : null;
            
            // The SVG check comes before the DPI workaround, which only rewrites PNG data. A null
            // result from the SVG parser becomes the fallback image only when the flag is set.
            if (IsSvgImage(imageData)) return Application.Instance.Invoke(() => svgImageParser.Parse(imageData) ?? (errorImageOnFailure ? GetErrorImage() : null));
            
            // Returns the same array for non-PNG data or for a PNG with no pHYs chunk ahead of
            // IDAT.
            var imageDataWithoutDpiInfo = PngImageToSharpInEtoWorkaround.RemoveDpiData(imageData);
            
            var parseBitmap = () =>
            {
                // Any exception from the Bitmap constructor is swallowed here, not only format
                // errors, and mapped through the flag.
                try
                {
                    return new Bitmap(imageDataWithoutDpiInfo);
                }
                catch (Exception)
                {
                    return errorImageOnFailure ? GetErrorImage() : null;
                }
            };

            // Invoke runs the delegate on the UI thread and hands its result back to this caller.
            return Application.Instance.Invoke(parseBitmap);
        }

        public Eto.Drawing.Image? Parse(string base64ImageData, bool errorImageOnFailure = false)
        {
            if (string.IsNullOrEmpty(base64ImageData))
                return errorImageOnFailure ? GetErrorImage() : null;
            try
            {
                // Only the FormatException from invalid base64 is caught here; failures decoding
                // the resulting bytes are handled by the byte-array overload.
                var data = Convert.FromBase64String(base64ImageData);
                return Parse(data, errorImageOnFailure);
            }
            catch (FormatException)
            {
                return errorImageOnFailure ? GetErrorImage() : null;
            }
        }

        public byte[]? ToByteArray(Image? image)
        {
            if (image == null)
                return null;

            return Application.Instance.Invoke(() =>
            {
                // Bitmaps are encoded directly as PNG; any other Image kind is first copied into a
                // new Bitmap so it can be written out.
                if (image is Bitmap bitmap)
                    return bitmap.ToByteArray(Eto.Drawing.ImageFormat.Png);

                var newBitmap = new Bitmap(image);
                return newBitmap.ToByteArray(Eto.Drawing.ImageFormat.Png);
            });
        }

        /// <exception cref="InvalidOperationException"></exception>
        /// <exception cref="IndexOutOfRangeException"></exception>
        public (int Width, int Height) GetPngImageSize(byte[] imageData)
        {
            if (!IsPngImage(imageData))
                throw new InvalidOperationException("Expected PNG image format");
            // At least 24 bytes are needed so that both 4-byte reads at offsets 16 and 20 stay
            // inside the array.
            if (imageData.Length < 24)
                throw new IndexOutOfRangeException("Invalid PNG image data");

            // Width and height sit at bytes 16 to 23, after the 8-byte signature, the 4-byte chunk
            // length and the 4-byte IHDR type. PNG stores them big-endian.
            var width = BitConverter.ToInt32(imageData, 16);
            var height = BitConverter.ToInt32(imageData, 20);

            if (!BitConverter.IsLittleEndian) 
                return (width, height);
            
            // On little-endian hosts the bytes are reversed. For example, a width of 256 is stored
            // as 00 00 01 00 and first reads as 65536, and this step turns it back into 256.
            width = IPAddress.HostToNetworkOrder(width);
            height = IPAddress.HostToNetworkOrder(height);

            return (width, height);
        }

        private static Image GetErrorImage()
        {
            return EtoIcons.FallbackImage_100;
        }
    }
}
