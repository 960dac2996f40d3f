/*
 * Edits the element entity type of a list parameter type through the shared entity pointer.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.JavaActions
{
	internal class ListParameterTypeView : ObjectOrListParameterTypeView<ListType>
	{
		public ListParameterTypeView(BasicParameterType parameterType, Pointer<EntityType> entityTypePointer)
			: base(parameterType, entityTypePointer)
		{
			// Preloads the pointer only for the parameter's current type.
			if (parameterType.Container.Type == parameterType)
			{
				EntityType = Type.Parameter;
			}
		}

		public override bool OnOKPressed()
		{
			Type.Parameter = EntityType;
			return true;
		}
	}
}
