using Zenranix.Modeler.CodeActions.CallActions;
using Zenranix.Modeler.CodeGeneration;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.CodeActions;

namespace Zenranix.Modeler.CodeActions
{
	/// <summary>
	/// A view for viewing and editing the <see cref="ParameterType"/> of a <see cref="ListType"/>.
	/// </summary>
	internal class ListParameterTypeView : ObjectOrListParameterTypeView<ListType>
	{
		public ListParameterTypeView(BasicParameterType parameterType, Pointer<EntityType> entityTypePointer)
			: base(parameterType, entityTypePointer)
		{
			// Only when this type is already the container's type is its element entity copied in;
			// otherwise the shared pointer keeps its earlier value.
			if (ReferenceEquals(parameterType.Container.Type, parameterType))
			{
				this.EntityType = this.Type.Parameter;
			}
		}

		/// <summary>
		/// Sets the <see cref="ListType.Parameter"/> to <see cref="ObjectOrListParameterTypeView{T}.EntityType"/>.
		/// </summary>
		/// <returns>true.</returns>
		public override bool OnOKPressed()
		{
			// The chosen entity is written into the list only on OK; cancelling leaves the list
			// type untouched.
			this.Type.Parameter = this.EntityType;
			return true;
		}
	}
}
