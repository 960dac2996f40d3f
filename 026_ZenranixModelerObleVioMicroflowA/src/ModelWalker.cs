using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Loops;
using Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService;
using Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.Model;
using Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.Model.Actions;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist
{
    [Service]
    public class ModelWalker : IModelWalker
    {
        /// <summary>
        ///     Returns all flows and objects as IMX appropriate object
        /// </summary>
        /// <param name="microflow">Any source that derives from IMicroflowBase</param>
        /// <param name="suggestionPoints"></param>
        /// <returns>ModelWalkers result of all flows and objects.</returns>
        public TraverseResult Walk(IMicroflowBase microflow, IReadOnlyList<ISuggestionPoint> suggestionPoints)
        {
            var objects = microflow.GetAll<IMicroflowObject>();

            // Flows that cross a container boundary, such as into or out of a loop, are dropped.
            // Loop bodies are joined through start and end loop nodes instead.
            var flows = microflow.GetSequenceFlows().Where(x => x.Origin.Container == x.Destination.Container)
                .Select(y => new MxFlow(y)).ToList();

            // Every sequence flow point needs a kept flow. First throws if its flow crossed
            // containers. ToDictionary throws on a duplicate point.
            var suggestionPointMapping = suggestionPoints.OfType<SequenceFlowSuggestionPoint>()
                .ToDictionary(x => (ISuggestionPoint)x,
                    s => (IMxFlow)flows.First(x => x.Id == s.SequenceFlow.ID.ToString()));

            // Processing edits flows in place. A mapped flow whose origin is a loop ends up
            // starting at that loop's end node.
            var processedObjects = ProcessObjects(objects, flows, suggestionPointMapping, suggestionPoints.OfType<LoopSuggestionPoint>().ToList());

            // Ghost flows are added after processing, so one from a loop keeps the loop's own id
            // as its origin.
            AddGhostFlows(suggestionPoints.OfType<GhostSuggestionPoint>(), suggestionPointMapping, flows);

            return new TraverseResult(flows, processedObjects, suggestionPointMapping);
        }

        private void AddGhostFlows(IEnumerable<GhostSuggestionPoint> ghostSuggestionPoints, Dictionary<ISuggestionPoint, IMxFlow> suggestionPointMapping,
            List<MxFlow> flows)
        {
            foreach (var ghostSuggestionPoint in ghostSuggestionPoints)
            {
                // The null destination marks an open end after the origin object, where the
                // suggestion goes.
                var ghostFlow = new MxFlow(ghostSuggestionPoint.OriginObject.ID.ToString(), null);
                suggestionPointMapping.Add(ghostSuggestionPoint, ghostFlow);
                flows.Add(ghostFlow);
            }
        }

        /// <summary>
        ///     Converts objects to Marses standardized objects. Supports LoopActions.
        ///     All other objects that arent supported are ignored.
        /// </summary>
        /// <param name="objects">List of objects from Microflow</param>
        /// <param name="loopSuggestionPoints"></param>
        /// <returns>List of IMxObject</returns>
        private List<IMxObject> ProcessObjects(IList<IMicroflowObject> objects, List<MxFlow> flows, Dictionary<ISuggestionPoint, IMxFlow> suggestionPointsMapping, IReadOnlyList<LoopSuggestionPoint> loopSuggestionPoints)
        {
            var mxObjects = new List<IMxObject>();

            foreach (var obj in objects)
            {
                switch (obj)
                {
                    // A loop becomes three nodes: the loop, a start node and an end node. Their
                    // GUIDs are new on every walk.
                    case LoopedActivity loop:
                        var loopedObject = loop.ConvertToMxObject().Value;

                        var startLoop = new StartLoopedActivityModel {Id = Guid.NewGuid().ToString()};
                        var endLoop = new EndLoopedActivityModel {Id = Guid.NewGuid().ToString()};

                        mxObjects.Add(loopedObject);
                        mxObjects.Add(startLoop);
                        mxObjects.Add(endLoop);

                        // This must run before the loop-to-start flow is added. Otherwise that
                        // flow would also be moved to start at the end node. The resulting chain
                        // is loop → start → body → end → next.
                        ConnectNextObjects(flows, loopedObject, endLoop);
                        // Passes null when no loop point targets this loop.
                        ConnectContainedObjects(flows, loop, startLoop, endLoop, suggestionPointsMapping, loopSuggestionPoints.FirstOrDefault(x => x.OriginObject.Equals(loop)));
                        flows.Add(new MxFlow(loopedObject.Id, startLoop.Id));
                        break;

                    default:
                        // Objects that fail conversion are left out. Flows that touch them stay in
                        // the list.
                        var activityObject = obj.ConvertToMxObject();

                        if (activityObject.Successful)
                        {
                            mxObjects.Add(activityObject.Value);
                        }
                        break;
                }
            }

            return mxObjects;
        }

        /// <summary>
        ///     Connects the end loop to all objects that have the loop as an origin
        /// </summary>
        /// <param name="flows">All flows in the microflow</param>
        /// <param name="loop">The loop itself</param>
        /// <param name="endLoop">The end loop of the microflow</param>
        private static void ConnectNextObjects(List<MxFlow> flows, MxObject loop, EndLoopedActivityModel endLoop)
        {
            foreach (var mxFlow in flows.Where(f => f.OriginId == loop.Id))
                mxFlow.OriginId = endLoop.Id;
        }

        /// <summary>
        ///     Connects the loops objects with the start and end loops, when no other logic is present.
        /// </summary>
        /// <param name="flows">All flows in the microflow</param>
        /// <param name="loop">The loop itself</param>
        /// <param name="startLoop">The start loop activity</param>
        /// <param name="endLoop">The end loop activity</param>
        private static void ConnectContainedObjects(List<MxFlow> flows, LoopedActivity loop, StartLoopedActivityModel startLoop, EndLoopedActivityModel endLoop, Dictionary<ISuggestionPoint, IMxFlow> suggestionPointMapping, LoopSuggestionPoint loopSuggestionPoint)
        {
            // This holds every body object that converts, not only the first.
            var firstObjects = loop.Objects.Where(x => x.ConvertToMxObject().Successful).ToList();

            if (firstObjects.Any())
            {
                foreach (var firstObject in firstObjects)
                {
                    // An object with no kept incoming flow is an entry and is linked from the
                    // start node. One with no kept outgoing flow is an exit and is linked to the
                    // end node. For a body A→B this adds start→A and B→end.
                    if (!firstObject.GetIncomingSequenceFlows().Any(x =>
                        flows.Any(y => y.Id == x.ID.ToString())))
                    {
                        flows.Add(new MxFlow(startLoop.Id, firstObject.ID.ToString()));
                    }

                    if (!firstObject.GetOutgoingSequenceFlows().Any(x =>
                        flows.Any(y => y.Id == x.ID.ToString())))
                    {
                        flows.Add(new MxFlow(firstObject.ID.ToString(), endLoop.Id));
                    }
                }
            }
            else
            {
                // An empty loop, or one where nothing converts, gets a direct start→end flow. This
                // is the only place a loop point is mapped. For a loop with converted body
                // objects, the point stays unmapped.
                var emptyLoopFlow = new MxFlow(startLoop.Id, endLoop.Id);
                flows.Add(emptyLoopFlow);

                if (loopSuggestionPoint != null)
                {
                    suggestionPointMapping.Add(loopSuggestionPoint, emptyLoopFlow);
                }
            }
        }
    }
}
