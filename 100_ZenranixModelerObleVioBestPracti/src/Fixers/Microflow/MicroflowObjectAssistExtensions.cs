/*
 * Depth-first walks over a microflow's sequence-flow graph. One walks backwards through incoming
 * flows looking for a decision, and the other walks forwards through outgoing flows looking for a
 * microflow or Java action call. The caller supplies the visited set, which ends the walk on
 * cycles. Because the set is shared across branches, an object reached twice is explored only
 * once.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.JavaActions.CallActions;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;

namespace Zenranix.Modeler.ObleVio.BestPracticeBot.BestPractices.Fixers.Microflow
{
    internal static class MicroflowObjectAssistExtensions
    {
        public static bool IsFollowingDecision(this IMicroflowObject mfObject, ISet<System.Guid> visitedMicroflowObjectIds)
        {
            // This runs before the visited check, so a split that is reached again still returns
            // true. The starting object itself also counts.
            if (mfObject is ExclusiveSplit)
            {
                return true;
            }

            if (visitedMicroflowObjectIds.Contains(mfObject.ID))
            {
                return false;
            }

            visitedMicroflowObjectIds.Add(mfObject.ID);

            return mfObject.GetIncomingSequenceFlows().Any(flow => IsFollowingDecision(flow.Origin, visitedMicroflowObjectIds));
        }

        public static bool IsFollowedByCallAction(this IMicroflowObject mfObject, ISet<System.Guid> visitedMicroflowObjectIds)
        {
            // The starting object counts as well, so a call activity answers true for itself.
            if (mfObject is ActionActivity activity)
            {
                if (activity.Action is MicroflowCallAction || activity.Action is JavaActionCallAction)
                {
                    return true;
                }
            }

            if (visitedMicroflowObjectIds.Contains(mfObject.ID))
            {
                return false;
            }

            visitedMicroflowObjectIds.Add(mfObject.ID);

            return mfObject.GetOutgoingSequenceFlows().Any(flow => IsFollowedByCallAction(flow.Destination, visitedMicroflowObjectIds));
        }

        public static void CreateSequenceFlow(this IMicroflowObject origin, IMicroflowObject destination)
        {
            origin.GetMicroflow().AddFlow(new SequenceFlow(origin.GetMicroflow(), origin, destination));
        }
    }
}
