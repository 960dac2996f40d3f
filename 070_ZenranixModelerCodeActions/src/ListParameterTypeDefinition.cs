using Zenranix.Modeler.CodeActions.CallActions;
using Zenranix.Modeler.CodeGeneration;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.CodeActions;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.CodeActions
{
	/// <summary>
	/// An <see cref="IParameterTypeDefinition"/> for <see cref="ListType"/>s.
	/// </summary>
	public sealed class ListParameterTypeDefinition : ObjectOrListParameterTypeDefinition<ListType>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ListParameterTypeDefinition"/> class with the specified
		/// <see cref="Pointer{T}"/> to the <see cref="EntityType"/>.
		/// </summary>
		/// <param name="entityTypePointer">The <see cref="Pointer{T}"/> for <see cref="EntityType"/>.</param>
		public ListParameterTypeDefinition(Pointer<EntityType> entityTypePointer)
			: base(entityTypePointer)
		{
		}

		/// <summary>
		/// Creates an empty <see cref="ListType"/>.
		/// </summary>
		/// <returns>The <see cref="ListType"/>.</returns>
		protected override ListType CreateType()
		{
			// New list types start with a placeholder entity type using the default entity id,
			// which the view rejects until a real entity is chosen.
			return new ListType(null, new ConcreteEntityType(null, MxTypeUtil.DefaultEntityId));
		}

		protected override IParameterTypeView CreateTypeViewInternal(BasicParameterType parameterType)
		{
			// The pointer is shared so the entity choice survives switching between object and
			// list kinds.
			return new ListParameterTypeView(parameterType, this.EntityTypePointer);
		}
	}
}
