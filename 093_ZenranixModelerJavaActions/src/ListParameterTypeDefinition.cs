/*
 * Parameter type definition for lists of objects, creating list types and their type views.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.JavaActions
{
	internal sealed class ListParameterTypeDefinition : ObjectOrListParameterTypeDefinition<ListType>
	{
		public ListParameterTypeDefinition(Pointer<EntityType> entityTypePointer)
			: base(entityTypePointer)
		{
		}

		protected override ListType CreateType()
		{
			// A new list starts on a concrete entity with the default entity id, which the view
			// treats as not yet selected.
			return new ListType(null, new ConcreteEntityType(null, MxTypeUtil.DefaultEntityId));
		}

		protected override IParameterTypeView CreateTypeViewInternal(BasicParameterType parameterType)
		{
			return new ListParameterTypeView(parameterType, EntityTypePointer);
		}
	}
}
