/*
 * Shared type view for object and list parameters. An entity selector reads and writes the entity
 * type through a Pointer supplied by the definition. Subclasses copy that entity type into the
 * parameter's type when OK is pressed. A placeholder default concrete entity shows as empty and
 * raises a blocking validation.
 */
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
	/// An abstract view for viewing and editing the <see cref="ParameterType"/> of a <see cref="ListType"/> or a
	/// <see cref="ObjectType"/>.
	/// </summary>
	/// <typeparam name="T">The type of parameter type to edit.</typeparam>
	internal abstract class ObjectOrListParameterTypeView<T> : BasicParameterTypeView<T> where T : MxType
	{
		/// <summary>
		/// Holds the chosen entity type between building the controls and OK. It is the
		/// definition's pointer, so views from the same definition see the same value.
		/// </summary>
		private readonly Pointer<EntityType> entityTypePointer;

		protected EntityType EntityType
		{
			get => entityTypePointer.Get();
			set => entityTypePointer.Set(value);
		}

		protected ObjectOrListParameterTypeView(BasicParameterType parameterType, Pointer<EntityType> entityTypePointer)
			: base(parameterType)
		{
			this.entityTypePointer = entityTypePointer;
		}

		public override void CollectControls(IGroup form, ICodeAction codeAction)
		{
			form.AddSelector<EntityType>(
				"Entity",
				entityType => SelectorUtil.SelectEntityType(codeAction, entityType), null)
				.Get(() => MxTypeUtil.IsDefault(this.EntityType as ConcreteEntityType) ? null : this.EntityType)
				.Set(v =>
				{
					// A null selection is ignored, so clearing the selector keeps the previously
					// chosen entity type.
					if (v != null)
					{
						this.EntityType = v;
					}
				})
				.Validate(GetValidation);
		}

		private Validation GetValidation()
		{
			// Uses the same default check as Get, so validation blocks exactly when the selector
			// shows nothing.
			return MxTypeUtil.IsDefault(this.EntityType as ConcreteEntityType) ? 
				Validation.BlockingError("Please select a concrete entity or a type parameter.") : null;
		}
	}
}
