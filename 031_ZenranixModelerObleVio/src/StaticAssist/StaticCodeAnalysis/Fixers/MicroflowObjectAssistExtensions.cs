/*
 * Walks sequence flows to answer two reachability questions. IsFollowingDecision searches
 * backwards through incoming flows for an ExclusiveSplit. IsFollowedByCallAction searches forwards
 * through outgoing flows for a microflow or Java action call. Both fill a shared set of visited
 * object IDs, so cycles end the search, and ActionActivityAssistExtensions passes a new set for
 * each query. CreateSequenceFlow adds a flow between two objects to the origin's microflow.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.JavaActions.CallActions;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;

namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Fixers
{
    internal static class MicroflowObjectAssistExtensions
    {
        public static bool IsFollowingDecision(this IMicroflowObject mfObject, ISet<Guid> visitedMicroflowObjectIds)
        {
            // The starting object counts too, and a split returns true before the visited check.
            if (mfObject is ExclusiveSplit)
            {
                return true;
            }

            // An object already visited returns false, so a cycle in the flows ends the recursion.
            if (visitedMicroflowObjectIds.Contains(mfObject.ID))
            {
                return false;
            }

            visitedMicroflowObjectIds.Add(mfObject.ID);
            return mfObject.GetIncomingSequenceFlows().Any(flow => flow.Origin.IsFollowingDecision(visitedMicroflowObjectIds));
        }

        public static bool IsFollowedByCallAction(this IMicroflowObject mfObject, ISet<Guid> visitedMicroflowObjectIds)
        {
            if (mfObject is ActionActivity actionActivity)
            {
                // A starting activity that is itself a call returns true at once.
                if (actionActivity.Action is MicroflowCallAction || actionActivity.Action is JavaActionCallAction)
                {
                    return true;
                }
            }

            if (visitedMicroflowObjectIds.Contains(mfObject.ID))
            {
                return false;
            }

            visitedMicroflowObjectIds.Add(mfObject.ID);
            return mfObject.GetOutgoingSequenceFlows().Any(flow => flow.Destination.IsFollowedByCallAction(visitedMicroflowObjectIds));
        }

        public static void CreateSequenceFlow(this IMicroflowObject origin, IMicroflowObject destination)
        {
            var flow = new SequenceFlow(origin.GetMicroflow(), origin, destination);
            origin.GetMicroflow().AddFlow(flow);
        }
    }
}
