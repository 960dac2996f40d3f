/*
 * Converts an Eto color to a System.Drawing color through its packed ARGB value.
 */
using Eto.Drawing;

namespace Zenranix.Modeler.Theming
{
    public static class ColorExtensions
    {
        public static System.Drawing.Color ToLegacy(this Color etoColor)
        {
            return System.Drawing.Color.FromArgb(etoColor.ToArgb());
        }
    }
}
