/*
 * Ties EntityTypeParameterType to its views. It creates new parameter types for a container, a
 * type view for choosing an optional type parameter, and a value view for choosing an entity. The
 * base class casts the incoming parameter type and value before these methods run.
 */
using Zenranix.Modeler.CodeActions.CallActions;
using Zenranix.Modeler.CodeGeneration;
using Zenranix.Modeler.CodeActions;
using Zenranix.Modeler.Microflows.Actions;

namespace Zenranix.Modeler.CodeActions
{
	/// <summary>
	/// An <see cref="IParameterTypeDefinition"/> for editing and creating <see cref="EntityTypeParameterType"/>s.
	/// </summary>
	public class EntityTypeParameterTypeDefinition : DefaultParameterTypeDefinition<EntityTypeParameterType, EntityTypeCodeActionParameterValue>
	{
		/// <inheritdoc />
		protected override EntityTypeParameterType CreateParameterTypeInternal(ICodeActionParameter container)
		{
			// The new type is created with a null second argument. The type view edits
			// TypeParameter afterwards.
			return new EntityTypeParameterType(container, null);
		}

		/// <inheritdoc />
		protected override IParameterTypeView CreateTypeViewInternal(EntityTypeParameterType parameterType)
		{
			return new EntityTypeParameterTypeView(parameterType);
		}

		/// <inheritdoc />
		protected override IParameterValueView CreateValueViewInternal(
			EntityTypeParameterType parameterType, EntityTypeCodeActionParameterValue parameterValue)
		{
			return new EntityTypeParameterValueView(parameterType, parameterValue);
		}
	}
}
