/*
 * Type view for object parameters. On OK, the entity type chosen in the shared selector replaces
 * the parameter's whole type.
 */
using Zenranix.Modeler.CodeActions.CallActions;
using Zenranix.Modeler.CodeGeneration;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.CodeActions
{
	internal sealed class ObjectParameterTypeView : ObjectOrListParameterTypeView<EntityType>
	{
		public ObjectParameterTypeView(BasicParameterType parameterType, Pointer<EntityType> entityTypePointer)
			: base(parameterType, entityTypePointer)
		{
			// The pointer is seeded only when this parameter type is the one its container
			// currently holds. Otherwise the pointer keeps its value.
			if (ReferenceEquals(parameterType.Container.Type, parameterType))
			{
				this.EntityType = this.Type;
			}
		}

		public override bool OnOKPressed()
		{
			this.ParameterType.Type = this.EntityType;
			return true;
		}
	}
}
