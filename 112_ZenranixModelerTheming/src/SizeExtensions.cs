using System;
using Eto.Drawing;
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Theming
{
    public static class SizeExtensions
    {
        /// <summary>
        /// Fits the provided size to be contained in the bounding box. If the size is empty or the bounding box is large
        /// enough to contain the current size already, size will be returned.
        /// </summary>
        public static Size FitToExactSize(this Size size, Size boundingBox)
        {
            if (size.IsEmpty || boundingBox.Contains(size.Width, size.Height)) 
                return size;

            // The smaller scale factor keeps the aspect ratio. For example, 200x100 in a 100x100
            // box gives 0.5, so the result is 100x50.
            var widthDiff = (double) boundingBox.Width / size.Width;
            var heightDiff = (double) boundingBox.Height / size.Height;
            var ratio = Math.Min(widthDiff, heightDiff);

            // Math.Ceiling can round one pixel past the box, so both sides are clamped to it.
            var width = IntUtil.LimitToRange((int) Math.Ceiling(size.Width * ratio), 0, boundingBox.Width);
            var height = IntUtil.LimitToRange((int) Math.Ceiling(size.Height * ratio), 0, boundingBox.Height);

            return new Size(width, height);
        }
    }
}
