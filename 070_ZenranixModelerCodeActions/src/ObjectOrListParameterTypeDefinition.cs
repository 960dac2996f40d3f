using Zenranix.Modeler.CodeActions.CallActions;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.CodeActions;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.CodeActions
{
	/// <summary>
	/// An abstract <see cref="IParameterTypeDefinition"/> for <see cref="ObjectType"/>s and <see cref="ListType"/>s.
	/// </summary>
	/// <typeparam name="T">The type of <see cref="MxType"/> to edit.</typeparam>
	public abstract class ObjectOrListParameterTypeDefinition<T> : BasicParameterTypeDefinition<T> where T : MxType
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ObjectOrListParameterTypeDefinition{T}"/> class.
		/// </summary>
		/// <param name="entityTypePointer">The <see cref="Pointer{T}"/> for <see cref="EntityType"/>.</param>
		protected ObjectOrListParameterTypeDefinition(Pointer<EntityType> entityTypePointer)
		{
			// Shared by the object and list definitions, so one entity selection carries over when
			// the parameter kind changes.
			this.EntityTypePointer = entityTypePointer;
		}

		protected Pointer<EntityType> EntityTypePointer { get; }

		protected override IParameterValueView CreateValueViewInternal(BasicParameterType parameterType, BasicCodeActionParameterValue parameterValue)
		{
			// Objects and lists use the same value view; variable matching there tells them apart
			// by the parameter type.
			return new ObjectOrListParameterValueView(parameterType, parameterValue);
		}
	}
}
