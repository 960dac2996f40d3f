using System.Collections.Generic;
using System.Linq;
using Wintellect.PowerCollections;

namespace Zenranix.Modeler.Utility
{
    /// <summary>
    /// Provides a means to do data-flow analysis on directed graphs that may have cycles.
    /// 
    /// The work set is seeded with the entry points. Each node gets its initial state on first visit and is then
    /// updated with the states of the predecessors seen so far. Whenever the state of a node changes, its successors
    /// are added to the work set. The analysis ends when the work set is empty.
    /// 
    /// The order in which nodes are taken from the work set is not defined, so for some definitions the outcome
    /// may depend on that order. This basic version works fine for small graphs.
    /// </summary>
    /// <seealso cref="IDataFlowAnalysisDefinition{TNode,TNodeState}"/>
    public static class DataFlowAnalysis
    {
        /// <summary>
        /// Runs the definition to a fixed point and returns the final state of every node reached
        /// from the entry points; unreachable nodes have no entry.
        /// </summary>
        public static IDictionary<TNode, TNodeState> Work<TNode, TNodeState>(IDataFlowAnalysisDefinition<TNode, TNodeState> definition)
        {
            var dfa = new InnerDataFlowAnalysis<TNode, TNodeState>(definition);
            dfa.InnerWork();
            return dfa.States;
        }

        private class InnerDataFlowAnalysis<TNode, TNodeState>
        {
            public InnerDataFlowAnalysis(IDataFlowAnalysisDefinition<TNode, TNodeState> definition)
            {
                this.definition = definition;
            }

            public IDictionary<TNode, TNodeState> States => states;

            public void InnerWork()
            {
                // The work set is a HashSet, so a node already waiting is not queued twice and
                // duplicate entry points collapse.
                workQueue.AddRange(definition.GetEntryPoints());

                while (workQueue.Any())
                {
                    // HashSet order is not defined, which is why the visiting order of the
                    // analysis is unspecified.
                    var node = workQueue.First();
                    workQueue.Remove(node);
                    WorkNode(node);
                }
            }

            private void WorkNode(TNode node)
            {
                var changed = false;
                // The first visit always counts as a change, so a newly reached node always passes
                // its state on to its successors at least once.
                if (!states.ContainsKey(node))
                {
                    states[node] = definition.GetInitialState(node);
                    changed = true;
                }

                var nodeState = states[node];
                // Only predecessors that have already propagated to this node are included; they
                // all have states, because a node is recorded as a predecessor only after its own
                // state is set.
                changed |= definition.UpdateState(node, nodeState, predecessors[node].Select(p => states[p]));
                // If UpdateState never settles to false, the loop never ends; the definition must
                // converge.
                if (!changed)
                    return;

                foreach (var successor in definition.GetSuccessors(node))
                {
                    // The multidictionary is built without duplicate values, so a repeated edge
                    // records the predecessor once.
                    predecessors.Add(successor, node);
                    workQueue.Add(successor);
                }
            }

            private readonly IDataFlowAnalysisDefinition<TNode, TNodeState> definition;
            /// <summary>
            /// Predecessors are discovered while the analysis runs rather than supplied up front.
            /// </summary>
            private readonly MultiDictionary<TNode, TNode> predecessors = new MultiDictionary<TNode, TNode>(false);
            private readonly IDictionary<TNode, TNodeState> states = new Dictionary<TNode, TNodeState>();
            private readonly HashSet<TNode> workQueue = new HashSet<TNode>();
        }
    }
}
