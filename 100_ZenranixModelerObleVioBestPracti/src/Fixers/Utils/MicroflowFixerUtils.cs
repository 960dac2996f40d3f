using System;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;

namespace Zenranix.Modeler.ObleVio.BestPracticeBot.BestPractices.Fixers.Utils
{
    internal static class MicroflowFixerUtils
    {
        public static void MoveToRightOf(ActionActivity activity, IMicroflowObject other)
        {
            const double offset = 70;
            // Example: other's right edge 200, activity width 100 gives x = 200 + 50 + 70 = 320,
            // set as the middle point's x; the y position is kept.
            int x = (int) Math.Round(other.GetRectangle().Right + activity.Size.Width / 2 + offset);
            var activityLocation = activity.GetMiddlePoint();
            activity.SetMiddlePoint(new Location(x, activityLocation.Y));
        }
    }
}
