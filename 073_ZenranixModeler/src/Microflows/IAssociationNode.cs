/*
 * Tree node holding a start entity, an association, and a mutable List of child nodes.
 */
using System.Collections.Generic;
using Zenranix.Modeler.DomainModels;

namespace Zenranix.Modeler.Microflows
{
	public interface IAssociationNode
	{
		IEntity Start { get; }
		IAssociation Association { get; }
		List<IAssociationNode> Children { get; }
	}
}
