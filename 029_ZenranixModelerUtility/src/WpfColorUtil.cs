/*
 * Converts System.Drawing colors to WPF colors and keeps a few shared WPF color values.
 */
using System.Windows.Media;
using System.Windows.Forms;

namespace Zenranix.Modeler.Utility
{
    public static class WpfColorUtil
    {
        public static Color ToColor(this System.Drawing.Color color)
        {
            // All four ARGB channels are copied, so transparency is kept; for example opaque
            // Drawing White (A=255, R=G=B=255) becomes a WPF color with the same four values.
            return Color.FromArgb(color.A, color.R, color.G, color.B);
        }
        /// <summary>
        /// FromRgb sets alpha to 255, so these literal colors are fully opaque.
        /// </summary>
        public static Color DarkBlue = Color.FromRgb(0x00, 0x79, 0xC3);
        public static Color DarkGray = System.Drawing.Color.DarkGray.ToColor();
        public static Color LightGray = Color.FromRgb(225, 225, 225);
        public static Color White = System.Drawing.Color.White.ToColor();
        public static Color DimGray = System.Drawing.Color.DimGray.ToColor();
    }
}
