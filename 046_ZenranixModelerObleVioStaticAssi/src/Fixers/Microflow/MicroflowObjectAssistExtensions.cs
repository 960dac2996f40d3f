/*
 * Graph walks over microflow objects, used by the fixers. IsFollowingDecision follows incoming
 * sequence flows backwards looking for an exclusive split. IsFollowedByCallAction follows outgoing
 * flows forwards looking for a microflow or Java action call. CreateSequenceFlow adds a flow
 * between two objects to the origin's microflow.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.JavaActions.CallActions;

namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Fixers.Microflow
{
    internal static class MicroflowObjectAssistExtensions
    {
        public static bool IsFollowingDecision(this IMicroflowObject mfObject, ISet<Guid> visitedMicroflowObjectIds)
        {
            if (mfObject is ExclusiveSplit)
                return true;

            // The caller's visited set is filled as the walk goes, which stops loops in the flow
            // graph. The target type is checked before the set, so a split that is reached twice
            // still counts.
            if (visitedMicroflowObjectIds.Contains(mfObject.ID))
                return false;

            visitedMicroflowObjectIds.Add(mfObject.ID);
            return mfObject.GetIncomingSequenceFlows().Any(flow => flow.Origin.IsFollowingDecision(visitedMicroflowObjectIds));
        }

        public static bool IsFollowedByCallAction(this IMicroflowObject mfObject, ISet<Guid> visitedMicroflowObjectIds)
        {
            if (mfObject is ActionActivity activityObject && (activityObject.Action is MicroflowCallAction || activityObject.Action is JavaActionCallAction))
                return true;

            if (visitedMicroflowObjectIds.Contains(mfObject.ID))
                return false;

            visitedMicroflowObjectIds.Add(mfObject.ID);
            return mfObject.GetOutgoingSequenceFlows().Any(flow => flow.Destination.IsFollowedByCallAction(visitedMicroflowObjectIds));
        }

        public static void CreateSequenceFlow(this IMicroflowObject origin, IMicroflowObject destination)
        {
            origin.GetMicroflow().AddFlow(new SequenceFlow(origin.GetMicroflow(), origin, destination, 0, 0));
        }
    }
}
