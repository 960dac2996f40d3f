/*
 * Converts between model image identifiers, GDI+ images and base64 text, and renders SVG documents
 * to raster images. SVG rendering sets a default color first, then draws through DrawSvg and
 * reloads the result as a PNG image. If drawing runs out of memory, DrawSvg retries once after
 * removing linear gradient fills, and any other failure becomes a failed Result. CreateErrorImage
 * supplies a red-crossed placeholder that callers show in place of images that cannot be read.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;
using Svg;

namespace Zenranix.Modeler.Images
{
    [UseAcrossLayers]
    public static class ImageUtil
    {
        public static Image ToImage(this ImageIdentifier imageId, IHasContext context)
        {
            var mxImage = imageId.Resolve(context);
            return mxImage?.Image;
        }

        public static string ToImageBase64(this ImageIdentifier imageId, IHasContext context)
        {
            // A null identifier and one that does not resolve both give an empty string, not null.
            if (imageId == null)
            {
                return string.Empty;
            }

            var image = imageId.ToImage(context);
            if (image == null)
            {
                return string.Empty;
            }

            byte[] bytes;
            using (var stream = new MemoryStream())
            {
                // Saving in RawFormat writes the image in the format it was decoded from, not in
                // one fixed format.
                image.Save(stream, image.RawFormat);
                bytes = stream.ToArray();
            }

            return Convert.ToBase64String(bytes);
        }

        public static Image FromBase64String(string base64String)
        {
            if (string.IsNullOrEmpty(base64String))
            {
                return null;
            }

            try
            {
                // The MemoryStream is left open because GDI+ needs the source stream for the whole
                // lifetime of an image loaded with FromStream.
                return Image.FromStream(new MemoryStream(Convert.FromBase64String(base64String)));
            }
            catch (Exception)
            {
                // Bad base64 and unreadable image bytes both come back as null.
                return null;
            }       
        }

        public static Result<Image> ToImage(SvgDocument svgDocument)
        {
            // make sure the svg has a color set because the svg library does not support currentColor, use black instead
            if (!svgDocument.ContainsAttribute("color"))
            {
                svgDocument.Color = new SvgColourServer(System.Drawing.Color.Black);
            }

            // Failures keep their exception and message, and are passed on as a failed Result of
            // Image.
            var renderedImage = DrawSvg(svgDocument);

            if (renderedImage.Failed)
            {
                return Result.Failure<Image>(renderedImage.Exception, renderedImage.ErrorMessage);
            }

            var ms = new MemoryStream();
            // The bitmap is re-encoded as PNG and the stream is rewound to 0, so FromStream reads
            // from the start. The stream stays open for the returned image.
            renderedImage.Value.Save(ms, ImageFormat.Png);
            ms.Position = 0;
            return Result.Success(Image.FromStream(ms));
        }

        private static Result<Bitmap> DrawSvg(SvgDocument svgDocument)
        {
            try
            {
                return svgDocument.Draw();
            }
            catch (OutOfMemoryException)
            {
                // try again after stripping the svg of fancy stuff that we might not support but which can lead the os in a bad state
                StripSvgElement(svgDocument);
                try
                {
                    return svgDocument.Draw();
                }
                catch (Exception exception)
                {
                    // A failure on the retry carries the document ID and the exception, as a
                    // first-try failure does.
                    return Result.Failure<Bitmap>("failed to draw SVG image ID: " + svgDocument.ID).WithException(exception);
                }
            }
            catch (Exception exception)
            {
                return Result.Failure<Bitmap>("failed to draw SVG image ID: " + svgDocument.ID).WithException(exception);
            }
        }

        public static Bitmap CreateErrorImage(Size size)
        {
            // The outline and both diagonals stop at Width-1 and Height-1, the last pixel indices.
            // For 100x100 they span 0 to 99. The Graphics is disposed here, and the caller owns
            // the bitmap.
            var imageBitmap = new Bitmap(size.Width, size.Height);
            using (var g = Graphics.FromImage(imageBitmap))
            {
                g.DrawRectangle(Pens.Red, 0, 0, size.Width - 1, size.Height - 1);
                g.DrawLine(Pens.Red, 0, 0, size.Width - 1, size.Height - 1);
                g.DrawLine(Pens.Red, size.Width - 1, 0, 0, size.Height - 1);
            }

            return imageBitmap;
        }

        private static void StripSvgElement(SvgElement element)
        {
            // Only linear gradient fills are cleared. Every child is then visited, so nested
            // elements are stripped as well.
            if (element.Fill is SvgLinearGradientServer)
            {
                element.Fill = SvgPaintServer.None;
            }
            element.Children.ForEach(StripSvgElement);
        }
    }
}
