/*
 * Extension methods that scale an image to one of the named icon sizes, and return null for a null
 * image. Each helper converts its IconSize to pixels and ends in ScaleSmoothDpiUnaware. All except
 * DefaultSizeUnscaled first pass the size through DpiUtil.DpiAware.
 */
using System.Drawing;
using Zenranix.Modeler.Utility;
using Zenranix.Common;

namespace Zenranix.Modeler.Theming
{
    internal static class IconResizer
    {
        [CanBeNull]
        public static Image DefaultSize([CanBeNull] this Image icon)
        {
            return ResizeIconDpiAware(icon, IconSize.Normal);
        }

        /// <summary>
        /// Uses the same Normal size as DefaultSize but skips the DpiUtil adjustment.
        /// </summary>
        [CanBeNull]
        public static Image DefaultSizeUnscaled([CanBeNull] this Image icon)
        {
            return ResizeIcon(icon, IconSize.Normal);
        }

        [CanBeNull]
        public static Image HalfSize([CanBeNull] this Image icon)
        {
            return ResizeIconDpiAware(icon, IconSize.Half);
        }

        [CanBeNull]
        public static Image OneAndAHalfSize([CanBeNull] this Image icon)
        {
            return ResizeIconDpiAware(icon, IconSize.OneAndAHalf);
        }

        [CanBeNull]
        public static Image DoubleSize([CanBeNull] this Image icon)
        {
            return ResizeIconDpiAware(icon, IconSize.Double);
        }

        [CanBeNull]
        private static Image ResizeIconDpiAware([CanBeNull] Image icon, IconSize iconSize)
        {
            var size = iconSize.ToSize();
            // The DPI adjustment is applied here, once, before handing off to the shared
            // pixel-size overload that every helper reaches.
            var dpiSize = DpiUtil.DpiAware(new Size(size.Width, size.Height));
            return ResizeIcon(icon, dpiSize);
        }

        [CanBeNull]
        private static Image ResizeIcon([CanBeNull] Image icon, IconSize iconSize)
        {
            var size = iconSize.ToSize();
            var iconSizePixels = new Size(size.Width, size.Height);
            return ResizeIcon(icon, iconSizePixels);
        }

        [CanBeNull]
        private static Image ResizeIcon([CanBeNull] Image icon, Size size)
        {
            // A null image yields null instead of throwing, which is what the CanBeNull contracts
            // above promise.
            if (icon == null)
            {
                return null;
            }

            return icon.ScaleSmoothDpiUnaware(size.Width, size.Height);
        }
    }
}
