/*
 * Computes the shortest distance from a point to a line segment: it projects the point onto the
 * segment and clamps to the nearer endpoint when the projection falls outside it.
 */
using Eto.Drawing;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.DomainModels
{
    internal static class DomainModelViewUtil
    {
        public static float DistanceToLine(PointF p, PointF p0, PointF p1)
        {
            var v1 = new Vector(p1.X, p1.Y);
            var v0 = new Vector(p0.X, p0.Y);
            var pv = new Vector(p.X, p.Y);

            var u = v1 - v0;
            var inProductPv = InProduct(pv - v0, u);

            // A zero-length segment gives a dot product of 0 and returns the distance to p0 before
            // any division. Example: p0=(0,0), p1=(10,0), p=(15,3) gives 150 against 100, so the
            // distance to p1, about 5.83, is returned.
            if (inProductPv <= 0)
            {
                return p.Distance(p0);
            }

            var inProduct = InProduct(u, u);
            if (inProduct <= inProductPv)
            {
                return p.Distance(p1);
            }

            var v = MultiplyBy(inProductPv / inProduct, u);

            var projection = p0 + new PointF(v.X, v.Y);
            return p.Distance(projection);
        }

        private static float InProduct(Vector v0, Vector v1)
        {
            return v0.X * v1.X + v0.Y * v1.Y;
        }

        private static Vector MultiplyBy(float number, Vector v)
        {
            return new Vector(v.X * number, v.Y * number, 0);
        }
    }
}
