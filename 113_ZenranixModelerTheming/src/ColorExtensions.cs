/*
 * Converts Eto colors, and scheme colors resolved against the theme current at call time, to
 * System.Drawing colors through their ARGB value.
 */
using System.Drawing;

namespace Zenranix.Modeler.Theming
{
    public static class ColorExtensions
    {
        public static Color ToLegacy(this ColorSchemeColor colorSchemeColor)
        {
            return Color.FromArgb(colorSchemeColor.FromTheme(ThemeManager.CurrentTheme).ToArgb());
        }

        public static Color ToLegacy(this Eto.Drawing.Color etoColor)
        {
            return Color.FromArgb(etoColor.ToArgb());
        }
    }
}
