/*
 * Base type view for object and list parameters. It edits an entity type through a pointer shared
 * with the definition, so subclasses read and write the same value.
 */
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.UIFramework;

namespace Zenranix.Modeler.JavaActions
{
	internal abstract class ObjectOrListParameterTypeView<T> : BasicParameterTypeView<T> where T : MxType
	{
		private readonly Pointer<EntityType> entityTypePointer;

		protected EntityType EntityType
		{
			get
			{
				return entityTypePointer.Get();
			}
			set
			{
				entityTypePointer.Set(value);
			}
		}

		protected ObjectOrListParameterTypeView(BasicParameterType parameterType, Pointer<EntityType> entityTypePointer)
			: base(parameterType)
		{
			this.entityTypePointer = entityTypePointer;
		}

		public override void CollectControls(IGroup form, IJavaAction javaAction)
		{
			form.AddSelector("Entity", entityType => SelectorUtil.SelectEntityType(javaAction, entityType)).Get(delegate
			{
				// A concrete entity left at the default id shows as no selection.
				if (!MxTypeUtil.IsDefault(EntityType as ConcreteEntityType))
				{
					return EntityType;
				}
				return null;
			}).Set(delegate(EntityType v)
			{
				// Clearing the selector (null) keeps the previous entity type.
				if (v != null)
				{
					EntityType = v;
				}
			}).Validate(GetValidation);
		}

		private Validation GetValidation()
		{
			// Uses the same default test as the getter, so an unselected concrete entity blocks
			// OK.
			if (MxTypeUtil.IsDefault(EntityType as ConcreteEntityType))
			{
				return Validation.BlockingError("Please select a concrete entity or a type parameter.");
			}
			return null;
		}
	}
}
