/*
 * Builds a one-level association tree for an object-typed variable, rooted at the variable's
 * entity.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Microflows
{
	[Utility.Service]
	public class VariableAssociationWalker : IVariableAssociationWalker
	{
		public IAssociationNode Walk(IHasContext context, IVariable var)
		{
			// Returns null for an unknown type, a non-object type, or an entity that cannot be
			// resolved.
			if (var.DataType.IsUnknown)
				return null;
			if (var.DataType.Kind != DataTypeKind.Object)
				return null;
			var entity = IdentifierUtil.Resolve<IEntity>(var.DataType.EntityId, context);
			if (entity == null)
				return null;
			// The root has no association and one child per association of the entity; children
			// get no children of their own.
			var root = new AssociationNode(entity, null);
			foreach (var assoc in entity.GetAssociations())
			{
				var node = new AssociationNode(entity, assoc);
				root.Children.Add(node);
			}
			return root;
		}
	}
}
