/*
 * Shared base for object and list parameter type definitions: it stores the entity type pointer
 * handed to their type views and uses one value view class for both.
 */
using Zenranix.Modeler.JavaActions.CallActions;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.JavaActions
{
	internal abstract class ObjectOrListParameterTypeDefinition<T> : BasicParameterTypeDefinition<T> where T : MxType
	{
		protected Pointer<EntityType> EntityTypePointer { get; }

		protected ObjectOrListParameterTypeDefinition(Pointer<EntityType> entityTypePointer)
		{
			EntityTypePointer = entityTypePointer;
		}

		protected override IParameterValueView CreateValueViewInternal(BasicParameterType parameterType, BasicJavaActionParameterValue parameterValue)
		{
			return new ObjectOrListParameterValueView(parameterType, parameterValue);
		}
	}
}
