/*
 * Supplies the graph and state rules for DataFlowAnalysis.Work; UpdateState must change the given
 * state in place and report whether it changed.
 */
using System.Collections.Generic;

namespace Zenranix.Modeler.Utility
{
    public interface IDataFlowAnalysisDefinition<TNode, TNodeState>
    {
        IEnumerable<TNode> GetEntryPoints();

        IEnumerable<TNode> GetSuccessors(TNode node);

        TNodeState GetInitialState(TNode node);

        bool UpdateState(TNode node, TNodeState nodeState, IEnumerable<TNodeState> predecessorStates);
    }
}
