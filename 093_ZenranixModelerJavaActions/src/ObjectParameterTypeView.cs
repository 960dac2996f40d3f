/*
 * Edits a single object parameter type, where the entity type is itself the parameter's type.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.JavaActions
{
	internal sealed class ObjectParameterTypeView : ObjectOrListParameterTypeView<EntityType>
	{
		public ObjectParameterTypeView(BasicParameterType parameterType, Pointer<EntityType> entityTypePointer)
			: base(parameterType, entityTypePointer)
		{
			if (parameterType.Container.Type == parameterType)
			{
				EntityType = Type;
			}
		}

		public override bool OnOKPressed()
		{
			// The edited entity type replaces the parameter's type object.
			ParameterType.Type = EntityType;
			return true;
		}
	}
}
