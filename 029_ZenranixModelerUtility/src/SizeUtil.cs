/*
 * Size helpers: the dpi-scaled 16-pixel icon size used by the strips, and rounding a SizeF up to
 * whole pixels.
 */
using System;
using System.Drawing;
using Zenranix.Modeler.Theming;

namespace Zenranix.Modeler.Utility
{
    public static class SizeUtil {

        private const int ICON_DIMENSION = 16;

        /// <summary>
        /// Recomputed from the 16-pixel base on each read.
        /// </summary>
        public static Size DefaultIconSize => new Size(DpiUtil.DpiAware(ICON_DIMENSION), DpiUtil.DpiAware(ICON_DIMENSION));

        public static Size Ceiling(this SizeF size) {
            // Each dimension rounds up: 10.2 by 3.0 becomes 11 by 3.
            return new Size((int)Math.Ceiling(size.Width), (int)Math.Ceiling(size.Height));
        }
    }
}
