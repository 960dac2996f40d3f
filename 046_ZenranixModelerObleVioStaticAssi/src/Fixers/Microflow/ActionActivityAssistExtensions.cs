using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Expansion;

namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Fixers.Microflow
{
    internal static class ActionActivityAssistExtensions
    {
        /// <summary>
        /// Sets the middle point's x to the other object's right edge plus half this
        /// width plus a default flow length; the existing y is kept.
        /// </summary>
        public static void MoveToRightOf(this ActionActivity activity, IMicroflowObject other)
        {
            var defaultFlowLength = ExpansionExtensions.FLOW_DEFAULT_LENGTH;
            var xCoordinate = (int)Math.Round((double)other.GetRectangle().Right + activity.Size.Width / 2 + defaultFlowLength);
            var middlePoint = activity.GetMiddlePoint();
            middlePoint.X = xCoordinate;
            activity.SetMiddlePoint(middlePoint);
        }

        /// <summary>
        /// A fresh visited set is passed on each call so earlier searches don't stop this one.
        /// </summary>
        public static bool IsNotFollowedByCallAction(this ActionActivity activity) =>
            !activity.IsFollowedByCallAction(new HashSet<Guid>());

        public static bool IsNotFollowingDecision(this ActionActivity activity) =>
            !activity.IsFollowingDecision(new HashSet<Guid>());

        /// <summary>
        /// At most one flow in and one out; zero counts as linear.
        /// </summary>
        public static bool HasLinearSequenceFlow(this ActionActivity activity)
            => activity.GetIncomingSequenceFlows().Count < 2 && activity.GetOutgoingSequenceFlows().Count < 2;
    }
}
