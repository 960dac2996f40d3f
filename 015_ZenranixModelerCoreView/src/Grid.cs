/*
 * Snaps coordinates and points to the nearest multiple of 10, rounding halfway values away from
 * zero.
 */
using Eto.Drawing;
using Zenranix.Modeler.Theming;

namespace Zenranix.Modeler.Core.View
{
    internal static class Grid
    {
        public static PointF Snap(PointF point)
        {
            return new PointF(Snap(point.X), Snap(point.Y));
        }

        private const int SIZE = 10;
        private const float HALFSIZE = (float)SIZE / 2;

        /// <summary>
        /// C# % keeps the sign of the dividend. Examples: 14.9 gives mod 4.9 and snaps to 10; 15
        /// gives mod 5 and snaps to 20; -15 gives mod -5, which becomes -10 and then -20.
        /// </summary>
        public static float Snap(float coordinate)
        {
            float mod = coordinate % 10;
            float snapped = coordinate - mod;
            if (mod >= HALFSIZE)
            {
                snapped = snapped + SIZE;
            }
            else if (mod <= -HALFSIZE)
            {
                snapped = snapped - SIZE;
            }
            return snapped;
        }
    }
}
