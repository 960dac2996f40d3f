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
            // added to the current middle point as a shift rather than set as an absolute
            // position.
            int x = (int) Math.Round(other.GetRectangle().Right + activity.Size.Width / 2 + offset);
            var activityLocation = activity.GetMiddlePoint();
            activity.SetMiddlePoint(activityLocation + new Location(x, 0));
        }
    }
}
