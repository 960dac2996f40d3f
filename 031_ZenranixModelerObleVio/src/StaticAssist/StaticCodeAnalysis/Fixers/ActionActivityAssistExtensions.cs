using System;
using System.Collections.Generic;
using System.Drawing;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Expansion;

namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Fixers
{
    internal static class ActionActivityAssistExtensions
    {
        public static void MoveToRightOf(this ActionActivity activity, IMicroflowObject other)
        {
            var gap = ExpansionExtensions.FLOW_DEFAULT_LENGTH;
            // The new x is the other object's right edge plus half this activity's width plus the
            // default flow length; for example right 300, width 120 and gap 50 give 410, set as the
            // middle point's x.
            var offset = (int)Math.Round((double)(other.GetRectangle().Right + activity.Size.Width / 2 + gap));
            var middlePoint = activity.GetMiddlePoint();
            middlePoint.X = offset;
            activity.SetMiddlePoint(middlePoint);
        }

        public static bool IsNotFollowedByCallAction(this ActionActivity activity)
        {
            // A fresh visited set per query stops the walk from looping forever on cycles in the
            // flow graph.
            return !activity.IsFollowedByCallAction(new HashSet<Guid>());
        }

        public static bool IsNotFollowingDecision(this ActionActivity activity)
        {
            return !activity.IsFollowingDecision(new HashSet<Guid>());
        }

        public static bool HasLinearSequenceFlow(this ActionActivity activity)
        {
            // Zero flows count as linear; only two or more on either side fail.
            var hasTooManyIncomingFlows = activity.GetIncomingSequenceFlows().Count >= 2;
            var hasTooManyOutgoingFlows = activity.GetOutgoingSequenceFlows().Count >= 2;
            return !hasTooManyIncomingFlows && !hasTooManyOutgoingFlows;
        }
    }
}
