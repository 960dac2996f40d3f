using Zenranix.Modeler.CodeActions.CallActions;
using Zenranix.Modeler.CodeGeneration;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.CodeActions;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.CodeActions
{
	/// <summary>
	/// An <see cref="IParameterTypeDefinition"/> for <see cref="EntityType"/>s, concrete or not.
	/// </summary>
	public sealed class ObjectParameterTypeDefinition : ObjectOrListParameterTypeDefinition<EntityType>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ObjectParameterTypeDefinition"/> class with the given
		/// <see cref="Pointer{EntityType}"/>.
		/// </summary>
		/// <param name="entityTypePointer">The <see cref="Pointer{EntityType}"/>.</param>
		public ObjectParameterTypeDefinition(Pointer<EntityType> entityTypePointer)
			: base(entityTypePointer)
		{
		}

		/// <inheritdoc/>
		protected override bool IsForInternal(MxType otherType)
		{
			// Accepts concrete and non-concrete entity types alike.
			return otherType is EntityType;
		}

		/// <summary>
		/// Creates an empty <see cref="EntityType"/>.
		/// </summary>
		/// <returns>The <see cref="EntityType"/>.</returns>
		protected override EntityType CreateType()
		{
			// The default entity id marks the type as not yet chosen.
			return new ConcreteEntityType(null, MxTypeUtil.DefaultEntityId);
		}

		protected override IParameterTypeView CreateTypeViewInternal(BasicParameterType parameterType)
		{
			// Shares the pointer with the list definition.
			return new ObjectParameterTypeView(parameterType, this.EntityTypePointer);
		}
	}
}
