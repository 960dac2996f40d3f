/*
 * Walks from a variable in a context to a tree of association nodes.
 */
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Projects;

namespace Zenranix.Modeler.Microflows
{
	public interface IVariableAssociationWalker
	{
		IAssociationNode Walk(IHasContext context, IVariable var);
	}
}
