/*
 * Parameter type definition for single objects: it claims any EntityType, concrete or
 * parameterized, and starts new types on the default entity id.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.JavaActions
{
	internal sealed class ObjectParameterTypeDefinition : ObjectOrListParameterTypeDefinition<EntityType>
	{
		public ObjectParameterTypeDefinition(Pointer<EntityType> entityTypePointer)
			: base(entityTypePointer)
		{
		}

		protected override bool IsForInternal(MxType otherType)
		{
			// Matching the abstract EntityType lets parameterized types use this definition too.
			return otherType is EntityType;
		}

		protected override EntityType CreateType()
		{
			return new ConcreteEntityType(null, MxTypeUtil.DefaultEntityId);
		}

		protected override IParameterTypeView CreateTypeViewInternal(BasicParameterType parameterType)
		{
			return new ObjectParameterTypeView(parameterType, EntityTypePointer);
		}
	}
}
