namespace Zenranix.Modeler.Storage.TypeWalks
{
	using System.Collections.Generic;

	/// <summary>
	/// States are updated repeatedly until no node reports a change.
	/// </summary>
	public interface IDataFlowAnalysisDefinition<TNode, TNodeState>
	{
		/// <summary>
		/// Returns all entry points that are the start of the data flow analysis.
		/// </summary>
		/// <returns>The entry points.</returns>
		IEnumerable<TNode> GetEntryPoints();

		/// <summary>
		/// Returns all succeeding nodes of a given node.
		/// </summary>
		/// <param name="node">The node.</param>
		/// <returns>The succeeding nodes.</returns>
		IEnumerable<TNode> GetSuccessors(TNode node);

		/// <summary>
		/// Gets the initial state of a given node.
		/// </summary>
		/// <param name="node">The node.</param>
		/// <returns>The initial state.</returns>
		TNodeState GetInitialState(TNode node);

		/// <summary>
		/// Updates the state of a node given its state and the states of all predecessors.
		/// </summary>
		/// <param name="node">The node.</param>
		/// <param name="nodeState">State of the node.</param>
		/// <param name="predecessorStates">State of the predecessors.</param>
		/// <returns>Whether the state has changed.</returns>
		bool UpdateState( TNode node, TNodeState nodeState, IEnumerable<TNodeState> predecessorStates);
	}
}
