/*
 * Turns a microflow into a flat graph of MxObject nodes and MxFlow edges, and records which flow
 * each suggestion point sits on. Walk first builds flows only for sequence flows whose two ends
 * share a container. ProcessObjects then converts the objects and splices each loop between a
 * start marker and an end marker, rewiring and adding flows in the shared list. Ghost suggestion
 * points get origin-only flows last. The flow list and the suggestion mapping are changed in place
 * by the helpers before both are wrapped in a TraverseResult.
 */
using System;

namespace Zenranix.Modeler.ObleVio
{
    using System.Collections.Generic;
    using System.Linq;
    using Zenranix.Modeler.Common.Visitor;
    using Zenranix.Modeler.Microflows;
    using Zenranix.Modeler.ObleVio.MarsService;
    using Zenranix.Modeler.ObleVio.MarsService.Model;
    using Zenranix.Modeler.ObleVio.MarsService.Model.Actions;
    using Zenranix.Modeler.Utility;

    public interface IModelWalker
    {
        TraverseResult Walk(IMicroflowBase microflow, IReadOnlyList<ISuggestionPoint> suggestionPoints);
    }

    [Service]
    public class ModelWalker : IModelWalker
    {
        public TraverseResult Walk(IMicroflowBase microflow, IReadOnlyList<ISuggestionPoint> suggestionPoints)
        {
            IList<IMicroflowObject> objects = microflow.GetAll<IMicroflowObject>();
            // Flows that cross a container boundary, such as into or out of a loop body, are
            // dropped here; ConnectContainedObjects later replaces them with flows through the
            // loop's start and end markers.
            List<MxFlow> flows = microflow.GetSequenceFlows().Where(x => x.Origin.Container == x.Destination.Container)
                .Select(y => new MxFlow(y)).ToList();
            // Each sequence-flow suggestion point is matched by its flow's ID string. First throws
            // if that flow was filtered out above, and ToDictionary throws if two points wrap the
            // same sequence flow, since such points compare equal.
            Dictionary<ISuggestionPoint, IMxFlow> suggestionPointMapping =
                suggestionPoints.OfType<SequenceFlowSuggestionPoint>().ToDictionary(x => (ISuggestionPoint)x, s =>
                    (IMxFlow)flows.First(x => x.Id == s.SequenceFlow.ID.ToString()));

            List<IMxObject> mxObjects = ProcessObjects(objects, flows, suggestionPointMapping, suggestionPoints.OfType<LoopSuggestionPoint>().ToList() );
            // Runs after ProcessObjects, so ghost flows are never rewired by ConnectNextObjects
            // and keep the raw origin ID even when that origin is a loop.
            AddGhostFlows(suggestionPoints.OfType<GhostSuggestionPoint>(), suggestionPointMapping, flows);

            return new TraverseResult(flows, mxObjects, suggestionPointMapping);
        }

        private void AddGhostFlows(IEnumerable<GhostSuggestionPoint> ghostSuggestionPoints,
            Dictionary<ISuggestionPoint, IMxFlow> suggestionPointMapping,
            List<MxFlow> flows)
        {
            foreach (GhostSuggestionPoint ghost in ghostSuggestionPoints)
            {
                // The flow has only an origin; its destination is null.
                MxFlow flow = new MxFlow(ghost.OriginObject.ID.ToString(), null);
                suggestionPointMapping.Add(ghost, flow);
                flows.Add(flow);
            }
        }

        private List<IMxObject> ProcessObjects(IList<IMicroflowObject> objects, List<MxFlow> flows, Dictionary<ISuggestionPoint, IMxFlow> suggestionPointsMapping, IReadOnlyList<LoopSuggestionPoint> loopSuggestionPoints)
        {
            List<IMxObject> mxObjects = new List<IMxObject>();
            foreach (IMicroflowObject microflowObject in objects)
            {
                if (microflowObject is LoopedActivity loop)
                {
                    // Loops are expected to convert, because Value is read here without checking
                    // Successful.
                    MxObject mxObject = loop.ConvertToMxObject().Value;
                    var startLoop = new StartLoopedActivityModel { Id = Guid.NewGuid().ToString() };
                    var endLoop = new EndLoopedActivityModel { Id = Guid.NewGuid().ToString() };
                    mxObjects.Add(mxObject);
                    mxObjects.Add(startLoop);
                    mxObjects.Add(endLoop);

                    // Must run before the loop-to-start flow is added below, or that flow would
                    // also have its origin moved to the end marker. Example: loop L -> X becomes
                    // endLoop -> X, and then L -> startLoop is added.
                    ConnectNextObjects(flows, mxObject, endLoop);
                    ConnectContainedObjects(flows, loop, startLoop, endLoop, suggestionPointsMapping,
                        loopSuggestionPoints.FirstOrDefault(x => x.OriginObject.Equals(loop)));
                    flows.Add(new MxFlow(mxObject.Id, startLoop.Id));
                }
                else
                {
                    // Objects that fail to convert are left out of the result, but flows that
                    // touch them stay in the flow list.
                    Result<MxObject> result = microflowObject.ConvertToMxObject();
                    if (result.Successful)
                    {
                        mxObjects.Add(result.Value);
                    }
                }
            }

            return mxObjects;
        }

        /// <summary>
        /// Moves the origin of each flow that leaves the loop object to the end marker, so
        /// successors follow the loop body rather than the loop node itself.
        /// </summary>
        private static void ConnectNextObjects(List<MxFlow> flows, MxObject loop, EndLoopedActivityModel endLoop)
        {
            foreach (MxFlow nextFlow in flows.Where(f => f.OriginId == loop.Id ))
            {
                nextFlow.OriginId = endLoop.Id;
            }
        }

        private static void ConnectContainedObjects(List<MxFlow> flows, LoopedActivity loop,
            StartLoopedActivityModel startLoop, EndLoopedActivityModel endLoop, Dictionary<ISuggestionPoint, IMxFlow> suggestionPointMapping, LoopSuggestionPoint loopSuggestionPoint)
        {
            // Only children that convert count as body nodes.
            var mxObjectsLoop = loop.Objects.Where(x => x.ConvertToMxObject().Successful).ToList();
            if (mxObjectsLoop.Any())
            {
                foreach (IMicroflowObject loopChildObject in mxObjectsLoop)
                {
                    // A child with no incoming flow in the list starts the body and is linked from
                    // the start marker; a child with no outgoing flow ends it and is linked to the
                    // end marker. Example: body A -> B yields startLoop -> A -> B -> endLoop.
                    if (!loopChildObject.GetIncomingSequenceFlows().Any(x => flows.Any(y => y.Id == x.ID.ToString())))
                    {
                        flows.Add(new MxFlow(startLoop.Id, loopChildObject.ID.ToString()));
                    }

                    if (!loopChildObject.GetOutgoingSequenceFlows().Any(x => flows.Any(y => y.Id == x.ID.ToString())))
                    {
                        flows.Add(new MxFlow(loopChildObject.ID.ToString(), endLoop.Id));
                    }
                }
            }
            else
            {
                /* Handle Loops with no children */
                MxFlow emptyLoopFlow = new MxFlow(startLoop.Id, endLoop.Id);
                flows.Add(emptyLoopFlow);

                // A loop suggestion point is only mapped when the loop has no convertible
                // children; otherwise it stays out of the mapping.
                if (loopSuggestionPoint != null)
                {
                    suggestionPointMapping.Add(loopSuggestionPoint, emptyLoopFlow);
                }
            }
        }
    }
}
