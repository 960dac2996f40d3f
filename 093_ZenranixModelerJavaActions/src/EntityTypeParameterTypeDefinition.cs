/*
 * Builds entity parameter types with no type parameter and supplies their type and value editors.
 */
using Zenranix.Modeler.JavaActions.CallActions;

namespace Zenranix.Modeler.JavaActions
{
	internal class EntityTypeParameterTypeDefinition : DefaultParameterTypeDefinition<EntityTypeParameterType, EntityTypeJavaActionParameterValue>
	{
		protected override EntityTypeParameterType CreateParameterTypeInternal(JavaActionParameter container)
		{
			// New entity parameters start unbound. The user links a type parameter later in the
			// type view.
			return new EntityTypeParameterType(container, null);
		}

		protected override IParameterTypeView CreateTypeViewInternal(EntityTypeParameterType parameterType)
		{
			return new EntityTypeParameterTypeView(parameterType);
		}

		protected override IParameterValueView CreateValueViewInternal(EntityTypeParameterType parameterType, EntityTypeJavaActionParameterValue parameterValue)
		{
			return new EntityTypeParameterValueView(parameterType, parameterValue);
		}
	}
}
