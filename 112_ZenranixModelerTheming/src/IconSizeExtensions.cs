using System;
using Eto.Drawing;

namespace Zenranix.Modeler.Theming
{
    public static class IconSizeExtensions
    {
        /// <summary>
        /// Icons are drawn at 16 pixels; the sizes scale that nominal size (a 16 pixel icon comes
        /// out at 8 for Half, 24 for OneAndAHalf, 32 for Double, 64 for Quadruple). Screen DPI is not
        /// applied here.
        /// </summary>
        public static Size ToSize(this IconSize iconSize)
        {
            const int normal = 16;
            switch (iconSize)
            {
                case IconSize.Normal:
                case IconSize.NormalUnscaled:
                    return new Size(normal, normal);
                case IconSize.Half:
                    return new Size(normal / 2, normal / 2);
                case IconSize.OneAndAHalf:
                    return new Size(normal * 3 / 2, normal * 3 / 2);
                case IconSize.Double:
                    return new Size(normal * 2, normal * 2);
                case IconSize.Quadruple:
                    return new Size(normal * 4, normal * 4);
                default:
                    throw new ArgumentOutOfRangeException(nameof(iconSize), iconSize, null);
            }
        }
    }
}
