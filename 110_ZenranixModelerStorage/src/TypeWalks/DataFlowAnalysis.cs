/*
 * Runs a worklist fixed-point analysis over a graph described by a definition. Entry points seed
 * the queue. Each node's state is created once and then updated from the states of its recorded
 * predecessors. Successors are queued only when a node's state changed. Returns the state computed
 * for every visited node.
 */
using System.Collections.Generic;
using Wintellect.PowerCollections;
using System.Linq;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Storage.TypeWalks
{
    public static class DataFlowAnalysis {
        public static IDictionary<TNode, TNodeState> Work<TNode, TNodeState>(IDataFlowAnalysisDefinition<TNode, TNodeState> definition) {
            var innerDataFlowAnalysis = new InnerDataFlowAnalysis<TNode, TNodeState>(definition);
            innerDataFlowAnalysis.InnerWork();
            return innerDataFlowAnalysis.States;
        }

        class InnerDataFlowAnalysis<TNode, TNodeState> {
            readonly IDataFlowAnalysisDefinition<TNode, TNodeState> definition;
            readonly MultiDictionary<TNode, TNode> predecessors = new MultiDictionary<TNode, TNode>(false);
            readonly IDictionary<TNode, TNodeState> states = new Dictionary<TNode, TNodeState>();
            /// <summary>
            /// A set, so a node already waiting is not queued twice; the order in which nodes are
            /// taken from it is not fixed.
            /// </summary>
            readonly HashSet<TNode> workQueue = new HashSet<TNode>();

            public InnerDataFlowAnalysis(IDataFlowAnalysisDefinition<TNode, TNodeState> definition) {
                this.definition = definition;
            }

            public IDictionary<TNode, TNodeState> States {
                get { return states; }
            }

            public void InnerWork() {
                workQueue.AddRange(definition.GetEntryPoints());
                while (workQueue.Any()) {
                    TNode node = workQueue.First();
                    workQueue.Remove(node);
                    WorkNode(node);
                }
            }

            void WorkNode(TNode node) {
                bool stateDirty = false;
                if (!states.ContainsKey(node)) {
                    states[node] = definition.GetInitialState(node);
                    stateDirty = true;
                }
                TNodeState state = states[node];
                // A newly created state counts as changed even if UpdateState reports no change.
                // Every recorded predecessor already has a state, because links are added only
                // after WorkNode stored one.
                stateDirty |= definition.UpdateState(node, state, predecessors[node].Select(p => states[p]));

                if (!stateDirty) {
                    return;
                }

                foreach (TNode successor in definition.GetSuccessors(node)) {
                    // Links are added only when a node's state changed, so a node sees just the
                    // predecessors that have propagated to it.
                    predecessors.Add(successor, node);
                    workQueue.Add(successor);
                }
            }
        }
    }
}
