/*
 * Extension helpers on action activities. One places an activity beside another object, and the
 * others check the shape of the surrounding flow; each negated check starts its graph walk with a
 * fresh visited set.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Microflows;

namespace Zenranix.Modeler.ObleVio.BestPracticeBot.BestPractices.Fixers.Microflow
{
    internal static class ActionActivityAssistExtensions
    {
        public static void MoveToRightOf(this ActionActivity activity, IMicroflowObject other)
        {
            const double offset = 70;
            // Sets the middle point to the other object's right edge plus half the activity's
            // width plus the gap. For example, a right edge of 300 and a width of 80 give 300 + 40
            // + 70 = 410.
            int x = (int) System.Math.Round(other.GetRectangle().Right + activity.Size.Width / 2 + offset);
            var activityLocation = activity.GetMiddlePoint();
            activity.SetMiddlePoint(new Common.Location(x, activityLocation.Y));
        }

        public static bool IsNotFollowedByCallAction(this ActionActivity activity)
        {
            return !activity.IsFollowedByCallAction(new HashSet<System.Guid>());
        }

        public static bool IsNotFollowingDecision(this ActionActivity activity)
        {
            return !activity.IsFollowingDecision(new HashSet<System.Guid>());
        }

        public static bool HasLinearSequenceFlow(this ActionActivity activity)
        {
            // Zero flows also pass this check, so an activity with no flows counts as linear.
            return activity.GetIncomingSequenceFlows().Count < 2 &&
                   activity.GetOutgoingSequenceFlows().Count < 2;
        }
    }
}
