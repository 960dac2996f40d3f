/*
 * Computes which variables are in scope at each object of a microflow, and flags sequence flows
 * that cross between error paths and normal paths. CalculateScopeVariables first clears old scopes
 * and indexes sequence flows by origin and destination. It then runs a depth-first search that
 * records successor and predecessor links, skipping back edges. Next it walks forward from every
 * object that has no incoming flow. An object is handled only after scopes have arrived from all
 * its recorded predecessors, and its scope is the intersection of those scopes. Error source and
 * destination flags are set and propagated during that walk, then turned into a FlowConflict on
 * each flow. The static helpers work from ScopeVariables already stored on an object.
 */
using System.Collections.Generic;
using MoreLinq;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Microflows.Loops;
using Zenranix.Modeler.Projects;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Common;
using Zenranix.Modeler.DomainModels;

namespace Zenranix.Modeler.Microflows
{
    public class ScopeAlgorithm
    {
        /// <summary>
        /// The microflow whose objects and flows are analysed. Its ScopeVariables and flow
        /// conflicts are overwritten by CalculateScopeVariables.
        /// </summary>
        private readonly MicroflowBase microflow;

        /// <summary>
        /// Sequence flows indexed by destination object. CollectSequenceFlows fills it, and
        /// GetSequenceFlows adds empty lists on demand.
        /// </summary>
        private readonly Dictionary<IMicroflowObject, List<SequenceFlow>> incomingFlows;
        /// <summary>
        /// Sequence flows indexed by origin object. Every object visited by the DFS gets an entry,
        /// which the later indexer lookups depend on.
        /// </summary>
        private readonly Dictionary<IMicroflowObject, List<SequenceFlow>> outgoingFlows;
        /// <summary>
        /// Holds the error and conflict flags for each sequence flow. These are collected during
        /// the walk and applied to the flows at the end.
        /// </summary>
        private readonly Dictionary<SequenceFlow, SequenceFlowInfo> flowInfos;

        /// <summary>
        /// Only creates empty indexes. All analysis happens in CalculateScopeVariables.
        /// </summary>
        internal ScopeAlgorithm(MicroflowBase microflow)
        {
            this.microflow = microflow;

            incomingFlows = new Dictionary<IMicroflowObject, List<SequenceFlow>>();
            outgoingFlows = new Dictionary<IMicroflowObject, List<SequenceFlow>>();
            flowInfos = new Dictionary<SequenceFlow, SequenceFlowInfo>();
        }

        /// <summary>
        /// Works from the object's stored ScopeVariables, so the result reflects the last
        /// CalculateScopeVariables run.
        /// </summary>
        public static List<Variable> CalculateOutgoingScopeVariables(IMicroflowObject obj)
        {
            var definition = VariableSourceUtil.GetVariableDefinition(obj);
            var actualScope = obj.ScopeVariables;

            return CalculateOutgoingScope(obj, actualScope, definition);
        }

        /// <summary>
        /// The error-handler scope is the outgoing scope minus the variable the object defines,
        /// matched by name. For example, an outgoing scope of {A, Result} with definition Result
        /// gives {A}.
        /// </summary>
        public static List<Variable> CalculateOutgoingErrorHandlerScope(IMicroflowObject obj)
        {
            var definition = VariableSourceUtil.GetVariableDefinition(obj);
            var actualScope = obj.ScopeVariables;

            return CalculateOutgoingErrorHandlerScope(CalculateOutgoingScope(obj, actualScope, definition), definition);
        }

        /// <summary>
        /// The steps must run in this order. Clearing comes first because scopes are appended with
        /// AddRange. Flows must be indexed before the DFS reads them, and the DFS links must exist
        /// before the forward walk uses them.
        /// </summary>
        public void CalculateScopeVariables()
        {
            microflow.ForeachObjectDo(null, obj => obj.ScopeVariables.Clear());
            CollectSequenceFlows();
            var infos = CollectObjectScopeInformation();

            // The root scope is the predefined variables followed by the input variables. It goes
            // to every top-level object that has no incoming flow.
            var rootScope = microflow.PredefinedVariables.Concat(microflow.GetInputVariables()).ToList();
            CalculateScopeVariables(microflow.ObjectCollection, infos, rootScope);

            // Conflicts are applied only after the whole walk. A flow's flags can be set later
            // from either direction, by forward propagation or by back propagation.
            foreach (var pair in flowInfos)
            {
                pair.Key.SetConflict(pair.Value.FlowConflict);
            }
        }

        private void CollectSequenceFlows()
        {
            foreach (var flow in microflow.Flows.OfType<SequenceFlow>())
            {
                // Resets any conflict left from an earlier run and starts the flow with all flags
                // false.
                flow.SetConflict(FlowConflict.None);
                flowInfos[flow] = new SequenceFlowInfo();

                // Only sequence flows are indexed. Other flow kinds have no effect on scope or
                // conflicts.
                GetSequenceFlows(incomingFlows, flow.Destination).Add(flow);
                GetSequenceFlows(outgoingFlows, flow.Origin).Add(flow);
            }
        }

        /// <summary>
        /// Returns the list for obj, first adding an empty one if none exists. This means unknown
        /// objects never cause a missing-key exception here.
        /// </summary>
        private List<SequenceFlow> GetSequenceFlows(Dictionary<IMicroflowObject, List<SequenceFlow>> dict, IMicroflowObject obj)
        {
            if (!dict.ContainsKey(obj))
            {
                dict.Add(obj, new List<SequenceFlow>());
            }

            return dict[obj];
        }

        private Dictionary<IMicroflowObject, ObjectScopeInfo> CollectObjectScopeInformation()
        {
            Dictionary<IMicroflowObject, ObjectScopeInfo> infos = new Dictionary<IMicroflowObject, ObjectScopeInfo>();
            // Every object gets a White info entry before the search, including objects inside
            // loops. The later infos[...] indexer lookups throw for any object without one.
            foreach (var obj in microflow.GetAllMicroflowObjects(true))
            {
                infos.Add(obj, new ObjectScopeInfo(microflow));
            }

            CollectObjectScopeInformation(microflow.ObjectCollection, infos);

            return infos;
        }

        /// <summary>
        /// Starts the DFS at each object with no incoming sequence flow. The GetSequenceFlows call
        /// also stores an empty incoming list for those objects, which later incomingFlows[obj]
        /// lookups need.
        /// </summary>
        private void CollectObjectScopeInformation(IMicroflowObjectCollection collection, Dictionary<IMicroflowObject, ObjectScopeInfo> infos)
        {
            foreach (var obj in collection.Objects)
            {
                if (GetSequenceFlows(incomingFlows, obj).Count == 0)
                {
                    CollectObjectScopeInformation(obj, infos);
                }
            }
        }

        /// <summary>
        /// Depth-first search over sequence flows. Gray marks an object on the current path and
        /// Black marks a finished one. An edge to a Gray object closes a cycle and is not recorded,
        /// so it never counts as a predecessor; otherwise the forward walk would wait forever for a
        /// scope that can't arrive first. Edges to Black objects are still recorded.
        /// </summary>
        private void CollectObjectScopeInformation(IMicroflowObject obj, Dictionary<IMicroflowObject, ObjectScopeInfo> infos)
        {
            var objectInfo = infos[obj];

            // DFS coloring
            objectInfo.Color = DfsColor.Gray;

            foreach (var flow in GetSequenceFlows(outgoingFlows, obj))
            {
                var nextInfo = infos[flow.Destination];
                if (nextInfo.Color != DfsColor.Gray)
                {
                    infos[obj].NextObjects.Add(new NextObject(flow.Destination, flow.IsErrorHandler()));
                    infos[flow.Destination].PreviousObjects.Add(obj);

                    if (nextInfo.Color == DfsColor.White)
                    {
                        CollectObjectScopeInformation(flow.Destination, infos);
                    }
                }
            }

            // A loop's body is a separate collection. Its own start objects, those with no
            // incoming flow, are searched after the loop's successors.
            if (obj is LoopedActivity loopedActivity)
            {
                CollectObjectScopeInformation(loopedActivity.ObjectCollection, infos);
            }

            objectInfo.Color = DfsColor.Black;
        }

        /// <summary>
        /// Walks from each object in the collection that has no incoming flow, giving each one the
        /// same current scope.
        /// </summary>
        private void CalculateScopeVariables(IMicroflowObjectCollection collection, Dictionary<IMicroflowObject, ObjectScopeInfo> infos, List<Variable> currentScope)
        {
            foreach (var obj in collection.Objects)
            {
                if (GetSequenceFlows(incomingFlows, obj).Count == 0)
                {
                    CalculateScopeVariables(obj, infos, currentScope);
                }
            }
        }

        /// <summary>
        /// Forward walk. Each arrival adds a copy of the incoming scope. If fewer scopes have
        /// arrived than there are recorded predecessors, the object waits. For example, a merge
        /// with two predecessors stores the first scope and returns, then continues when the second
        /// one arrives. Objects with no predecessors continue on their first arrival.
        /// </summary>
        private void CalculateScopeVariables(IMicroflowObject obj, Dictionary<IMicroflowObject, ObjectScopeInfo> infos, IEnumerable<Variable> incomingScope)
        {
            var objectInfo = infos[obj];

            // The copy keeps later changes by the caller from touching the stored scope.
            objectInfo.Scopes.Add(new List<Variable>(incomingScope));
            // determine for all incoming flows the scope
            if (objectInfo.PreviousObjects.Count > objectInfo.Scopes.Count)
            {
                return;
            }

            var scope = objectInfo.DetermineScope();
            obj.ScopeVariables.AddRange(scope);

            // For while loops, currentIndex is added only to the loop object's own ScopeVariables,
            // not to scope, so it doesn't pass to the loop's successors.
            if (obj is LoopedActivity && ((LoopedActivity) obj).LoopSource is WhileLoopCondition)
            {
                obj.ScopeVariables.Add(new Variable("currentIndex", DataType.Integer, false));
            }

            // The loop body sees the loop's scope plus the list loop variable, if there is one,
            // plus currentIndex. Loop sources that are not iterable lists add no loop variable,
            // because of the null-conditional and AddIfNotNull.
            if (obj is LoopedActivity activity)
            {
                var loopScope = new List<Variable>(scope);
                var loopVariable = (activity.LoopSource as IterableList)?.CreateLoopVariable();
                loopScope.AddIfNotNull(loopVariable);

                var currentIndex = new Variable("currentIndex", DataType.Integer, false);
                loopScope.Add(currentIndex);

                CalculateScopeVariables(activity.ObjectCollection, infos, loopScope);
            }

            // Disabled objects define no variable, so their outgoing scope only passes through
            // what came in.
            var variableDefinition = obj.IsDisabled() ? null : VariableSourceUtil.GetVariableDefinition(obj);

            var outgoingScope = CalculateOutgoingScope(obj, scope, variableDefinition);
            var outgoingErrorHandlerScope = CalculateOutgoingErrorHandlerScope(outgoingScope, variableDefinition);

            // These run before recursing so that each successor's ForwardPropagateErrorSources
            // finds the ErrorSource flags already set on its incoming flows.
            DetermineErrorDestinations(obj);
            DetermineErrorSources(obj);
            ForwardPropagateErrorSources(obj);

            foreach (var next in objectInfo.NextObjects)
            {
                // Successors reached through an error-handler flow get the scope without the
                // object's own variable.
                CalculateScopeVariables(next.Object, infos, next.IsCustomErrorHandler ? outgoingErrorHandlerScope : outgoingScope);
            }

            // Runs after recursion, when successors have already marked their flows as error
            // destinations. This lets the flag travel back toward the origin.
            BackPropagateErrorDestinations(obj);
            MarkConflictFlows(obj);
        }

        private static List<Variable> CalculateOutgoingErrorHandlerScope(List<Variable> outgoingScope, VariableDefinition definition)
        {
            var errorHandlerScope = new List<Variable>(outgoingScope);
            if (definition != null)
            {
                errorHandlerScope.RemoveAll(scopeVariable => scopeVariable.Name == definition.Name);
            }

            return errorHandlerScope;
        }

        /// <summary>
        /// A looped activity passes its scope on unchanged, since its loop variables exist only in
        /// the body. For other objects only one branch applies, in this order: remove a single
        /// variable by name (an empty name removes nothing), remove a set of variables matched by
        /// Equals, or add the defined variable. Disabled action activities skip both removal
        /// branches.
        /// </summary>
        private static List<Variable> CalculateOutgoingScope(IMicroflowObject obj, List<Variable> actualScope, VariableDefinition definition)
        {
            List<Variable> outgoingScope = new List<Variable>(actualScope);

            if (!(obj is LoopedActivity))
            {
                var actionActivity = obj as ActionActivity;
                if (actionActivity?.Action is IRemovesFromScope remover && !actionActivity.Disabled)
                {
                    if (remover.VariableName != "")
                    {
                        outgoingScope.RemoveAll(variable => variable.Name == remover.VariableName);
                    }
                }
                else if (actionActivity?.Action is IRemovesVariablesFromScope scopeVariablesRemover && !actionActivity.Disabled)
                {
                    scopeVariablesRemover.Variables.ForEach(scopeVariable => outgoingScope.RemoveAll(variable => variable.Equals(scopeVariable)));
                }
                else if (definition != null)
                {
                    outgoingScope.Add(new Variable(definition.Name, definition.DataType, true));
                }
            }

            return outgoingScope;
        }

        //
        // Not handled cases:
        // - Sequence flows inside a loop that depend on a status variable defined outside of the loop
        //

        private void DetermineErrorDestinations(IMicroflowObject obj)
        {
            // Every flow that enters an ErrorEvent is marked as an error destination.
            if (obj is ErrorEvent)
            {
                foreach (var flow in incomingFlows[obj])
                {
                    flowInfos[flow].ErrorDestination = true;
                }
            }
        }

        private void DetermineErrorSources(IMicroflowObject obj)
        {
            // Only error-handler flows leaving an object that throws a custom error become error
            // sources. They count as rolled back unless handling is CustomWithoutRollBack.
            if (obj is ICanThrowError throwError && throwError.ThrowsCustomError)
            {
                foreach (var flow in outgoingFlows[obj].Where(f => f.IsErrorHandler()))
                {
                    flowInfos[flow].ErrorSource = true;
                    flowInfos[flow].DidRollback = throwError.ErrorHandlingType != ErrorHandlingType.CustomWithoutRollBack;
                }
            }
        }

        /// <summary>
        /// If any incoming flow is an error source, every outgoing flow becomes one too. Rollback
        /// is ORed with the first such incoming flow only. For example, an incoming source flow
        /// with rollback makes all outgoing flows rolled back.
        /// </summary>
        private void ForwardPropagateErrorSources(IMicroflowObject obj)
        {
            var errorSourceFlow = incomingFlows[obj].FirstOrDefault(f => flowInfos[f].ErrorSource);

            if (errorSourceFlow != null)
            {
                foreach (var flow in outgoingFlows[obj])
                {
                    flowInfos[flow].ErrorSource = true;
                    flowInfos[flow].DidRollback = flowInfos[flow].DidRollback || flowInfos[errorSourceFlow].DidRollback;
                }
            }
        }

        /// <summary>
        /// When a normal outgoing flow leads to an error destination, the incoming flows become
        /// destinations too, and the same check runs at each of their origins. Already-marked flows
        /// are skipped, which also ends the recursion around cycles.
        /// </summary>
        private void BackPropagateErrorDestinations(IMicroflowObject obj)
        {
            if (outgoingFlows[obj].Any(f => !f.IsErrorHandler() && flowInfos[f].ErrorDestination))
            {
                foreach (var flow in incomingFlows[obj].Where(f => !flowInfos[f].ErrorDestination))
                {
                    flowInfos[flow].ErrorDestination = true;
                    BackPropagateErrorDestinations(flow.Origin);
                }
            }
        }

        private void MarkConflictFlows(IMicroflowObject obj)
        {
            // Flows are marked only where they enter an ErrorEvent or an ExclusiveMerge.
            // FlowConflict reports conflicts only on marked flows.
            if (obj is ErrorEvent || obj is ExclusiveMerge)
            {
                foreach (var flow in incomingFlows[obj])
                {
                    flowInfos[flow].Mark = true;
                }
            }
        }

        /// <summary>
        /// Per-object state for the DFS and the forward walk. The context is used only to resolve
        /// entity identifiers when widening object types.
        /// </summary>
        private class ObjectScopeInfo
        {
            private readonly IHasContext context;
            private DfsColor color;

            private readonly List<IMicroflowObject> previousObjects;
            private readonly List<NextObject> nextObjects;
            private readonly List<List<Variable>> scopes;

            public ObjectScopeInfo(IHasContext context)
            {
                this.context = context;
                color = DfsColor.White;

                previousObjects = new List<IMicroflowObject>();
                nextObjects = new List<NextObject>();
                scopes = new List<List<Variable>>();
            }

            public DfsColor Color
            {
                get => color;
                set => color = value;
            }

            public List<IMicroflowObject> PreviousObjects => previousObjects;
            public List<NextObject> NextObjects => nextObjects;

            public List<List<Variable>> Scopes => scopes;

            /// <summary>
            /// Intersects the arrived scopes by name, starting from the first scope. Object types
            /// that differ are widened to their common generalization, or dropped if there is none.
            /// Non-object types keep the first scope's type. For example, {A: Customer, B} and {A:
            /// Employee} with generalization Person give {A: Person}. At least one scope exists,
            /// since one is added before every call.
            /// </summary>
            public List<Variable> DetermineScope()
            {
                if (scopes.Count == 1)
                {
                    return scopes[0];
                }

                var commonScope = new List<Variable>();

                foreach (var var in scopes[0])
                {
                    var commonVar = new Variable(var.Name, var.DataType, true);
                    for (int i = 1; i < scopes.Count; ++i)
                    {
                        var otherVar = scopes[i].Find(v => v.Name == var.Name);
                        if (otherVar == null)
                        {
                            commonVar = null;
                            break;
                        }

                        if (commonVar.DataType.IsObject)
                        {
                            if (!commonVar.DataType.Equals(otherVar.DataType))
                            {
                                var generalization = Entity.CommonGeneralization(commonVar.DataType.EntityId.Resolve(context), otherVar.DataType.EntityId.Resolve(context));

                                if (generalization != null)
                                {
                                    commonVar.DataType = DataType.Object(generalization);
                                }
                                else
                                {
                                    commonVar = null;
                                    break;
                                }
                            }
                        }
                    }

                    if (commonVar != null)
                    {
                        commonScope.Add(commonVar);
                    }
                }

                return commonScope;
            }
        }

        /// <summary>
        /// A recorded successor and whether the edge to it is an error-handler flow. This decides
        /// which of the two outgoing scopes the successor receives.
        /// </summary>
        private class NextObject
        {
            private readonly IMicroflowObject obj;
            private readonly bool isCustomErrorHandler;

            public NextObject(IMicroflowObject obj, bool isCustomErrorHandler)
            {
                this.obj = obj;
                this.isCustomErrorHandler = isCustomErrorHandler;
            }

            public IMicroflowObject Object => obj;

            public bool IsCustomErrorHandler => isCustomErrorHandler;
        }

        private class SequenceFlowInfo
        {
            public bool ErrorDestination { get; set; }
            public bool ErrorSource { get; set; }
            public bool DidRollback { get; set; }
            public bool Mark { get; set; }

            /// <summary>
            /// The two cases can't both hold, because one needs ErrorSource false and the other
            /// needs it true. A marked flow that leads only to an error event, or a rolled-back
            /// error flow that reaches normal flow, gets a conflict.
            /// </summary>
            public FlowConflict FlowConflict
            {
                get
                {
                    FlowConflict conflict = FlowConflict.None;

                    if (!ErrorSource && ErrorDestination && Mark)
                    {
                        conflict = FlowConflict.NormalFlowToErrorFlow;
                    }

                    if (ErrorSource && DidRollback && !ErrorDestination && Mark)
                    {
                        conflict = FlowConflict.ErrorFlowToNormalFlow;
                    }

                    return conflict;
                }
            }
        }

        /// <summary>
        /// White means not yet visited. Gray means on the current DFS path. Black means finished.
        /// </summary>
        private enum DfsColor
        {
            White,
            Gray,
            Black
        }
    }
}
