using System;
using System.Drawing;

namespace Zenranix.Modeler.Utility
{
    public static class ColorUtil
    {
        /// <summary>
        /// The colour the fraction of the way from one colour to the other, per channel (alpha
        /// included): 0 gives from, 1 gives to; the fraction is kept within 0 to 1.
        /// </summary>
        public static Color Lerp(Color from, Color to, float fraction)
        {
            var t = Math.Max(0f, Math.Min(1f, fraction));
            int Channel(int a, int b) => (int)Math.Round(a + (b - a) * t);
            return Color.FromArgb(Channel(from.A, to.A), Channel(from.R, to.R), Channel(from.G, to.G), Channel(from.B, to.B));
        }
    }
}
