// Svg.Skia draws the document model of Svg.Custom, whose namespace Svg is also that of the Svg package.
extern alias SvgCustom;
using System;
using System.Collections.Generic;
using System.Xml;
using Eto.Forms;
using SkiaSharp;
using SvgCustom::Svg;
using Svg.Skia;
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Theming
{
    /// <summary>
    /// Renders SVG bytes to PNG through Svg.Skia and passes the encoded bytes to a factory.
    /// </summary>
    [Service]
    internal class SvgImageParser : ISvgImageParser
    {
        public Eto.Drawing.Image? Parse(byte[] imageData)
        {
            // The default factory wraps the rendered PNG bytes in an Eto Bitmap.
            return Parse(imageData, parsedData => new Eto.Drawing.Bitmap(parsedData));
        }

        /// <summary>
        /// Returns default for null or empty data and for malformed XML. Other exceptions thrown
        /// while opening the document are not caught here.
        /// </summary>
        public T? Parse<T>(byte[] imageData, Func<byte[], T> valueFactory)
        {
            if (imageData == null || imageData.Length == 0)
                return default;

            // When SVGs are drawn on the backend, only certain colors are valid. The 'color' property is not valid. Therefore a check is needed if an SVG has a 'currentColor' attribute which is invalid.
            // In that case 'currentColor' needs to be replaced with Black because that is what the SVG standard requires.
            // Reference: https://svgwg.org/svg2-draft/color.html#ColorKeywords
            // Note: in newer versions of Svg, the color property could be removed and this replacing can then also be removed. 
            try
            {
                using var stream = new System.IO.MemoryStream(imageData);
                var document = SvgDocument.Open<SvgDocument>(stream);
                return DrawSvgDocument(document, valueFactory);
            } catch (XmlException)
            {
                return default;
            }
        }


        /// <summary>
        /// Draws once. On OutOfMemoryException it removes linear-gradient fills and retries exactly
        /// once. Every other failure, including a null render, returns default.
        /// </summary>
        private static T? DrawSvgDocument<T>(SvgDocument svgDocument, Func<byte[], T> valueFactory)
        {
            SanitizeColors(svgDocument);

            try
            {
                var rendered = Draw(svgDocument, valueFactory);

                if (rendered == null)
                    throw new NullReferenceException("Failed to render SVG image");

                return rendered;
            }
            catch (OutOfMemoryException)
            {
                // Draw function may fail on OutOfMemory, which then crashes the xaml editor

                StripSvgElement(svgDocument);

                try
                {
                    var rendered = Draw(svgDocument, valueFactory);

                    if (rendered == null)
                        throw new NullReferenceException("Failed to render SVG image");

                    return rendered;
                }
                catch (Exception)
                {
                    return default;
                }
            } catch (Exception)
            {
                return default;
            }
        }

        /// <summary>
        /// Gives the document black as its colour when it has no color attribute. Also resolves
        /// each currentColor value.
        /// </summary>
        private static void SanitizeColors(SvgDocument svgDocument)
        {
            if (!svgDocument.ContainsAttribute("color"))
            {
                svgDocument.Color = new SvgColourServer(System.Drawing.Color.Black);
            }

            // Holds the Color of the element visited just before the current one in breadth-first
            // order. It is null only for the first element.
            SvgPaintServer lastColor = null;

            // Don't use recursion for risk of overflowing the stack
            var stack = new Queue<SvgElement>();
            // A queue makes this a breadth-first walk, so the variable name stack does not mean
            // LIFO order.
            stack.Enqueue(svgDocument);
            while (stack.Count > 0)
            {
                var current = stack.Dequeue();
                foreach (var child in current.Children)
                {
                    stack.Enqueue(child);
                }

                if (current.TryGetAttribute("color", out var colorValue) && colorValue == "currentColor")
                {
                    current.Color = lastColor ?? new SvgColourServer(System.Drawing.Color.Black);
                }

                lastColor = current.Color;
            }
        }

        
        private static T? Draw<T>(SvgDocument svgDocument, Func<byte[], T> valueFactory)
        {
            using var skSvg = SKSvg.CreateFromSvgDocument(svgDocument);
            
            if (skSvg.Picture == null)
                return default;
            
            // The canvas covers both the viewBox and the drawn bounds. The int cast truncates, so
            // a width of 24.7 becomes 24.
            var maxWidth = (int)Math.Max(svgDocument.ViewBox.Width, skSvg.Picture.CullRect.Width);
            var maxHeight = (int)Math.Max(svgDocument.ViewBox.Height, skSvg.Picture.CullRect.Height);

            using var bitmap = new SKBitmap(maxWidth, maxHeight);
            
            using var canvas = new SKCanvas(bitmap);
            // Clearing to transparent keeps areas not covered by the picture see-through in the
            // PNG.
            canvas.Clear(SKColors.Transparent);
            
            canvas.DrawPicture(skSvg.Picture);
            canvas.Flush();

            using var encodedImage = bitmap.Encode(SKEncodedImageFormat.Png, 100);
            // If encoding returns null, the factory receives an empty array rather than null.
            return valueFactory.Invoke(encodedImage?.ToArray() ?? Array.Empty<byte>());
        }

        /// <summary>
        /// Recurses through the whole tree and replaces only linear-gradient fills with none.
        /// </summary>
        private static void StripSvgElement(SvgElement svgElement)
        {
            if (svgElement.Fill is SvgLinearGradientServer)
            {
                svgElement.Fill = SvgPaintServer.None;
            }

            svgElement.Children.ForEach(StripSvgElement);
        }
    }
}
