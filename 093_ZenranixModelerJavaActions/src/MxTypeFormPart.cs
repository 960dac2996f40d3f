/*
 * Builds the Type combo box for a Java action type, plus the controls of the chosen kind. At
 * construction one view per kind is created. A view is seeded from the current type when the kinds
 * match, and otherwise from a fresh default. The view matching the current type is preselected.
 * Choosing a kind writes that view's Create result back through the type pointer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.UIFramework;

namespace Zenranix.Modeler.JavaActions
{
	public class MxTypeFormPart
	{
		public MxTypeFormPart(IJavaAction javaAction, Pointer<MxType> typePointer)
		{
			this.javaAction = javaAction;
			this.typePointer = typePointer;

			var currentType = typePointer.Get();
			selectableItems = GetSelectableItems(currentType).ToList();
			// First needs one view to report IsFor the current type; if none does, it throws.
			selectedItem = selectableItems.First(x => x.IsFor(currentType));
		}

		private IEnumerable<IMxTypeView<MxType>> GetSelectableItems(MxType currentType)
		{
			// The object and list views get the same entity-type pointer, so an entity chosen
			// under one kind is kept when switching to the other. An existing list supplies its
			// element; otherwise the default entity is used.
			var entityType = (currentType as EntityType) ?? ((currentType as ListType)?.Parameter) ?? new ConcreteEntityType(null, MxTypeUtil.DefaultEntityId);
			var entityTypePointer = PointerUtil.New<EntityType>(
				() => entityType,
				type => entityType = type
			);

			yield return new ObjectTypeView(entityTypePointer, typePointer);
			yield return new ListTypeView(currentType as ListType, entityTypePointer, typePointer);
			yield return new EnumerationTypeView(currentType as EnumerationType);
			yield return new PrimitiveTypeView<BooleanType>(currentType as BooleanType ?? new BooleanType(null));
			yield return new PrimitiveTypeView<DateTimeType>(currentType as DateTimeType ?? new DateTimeType(null));
			yield return new PrimitiveTypeView<DecimalType>(currentType as DecimalType ?? new DecimalType(null));
			yield return new PrimitiveTypeView<IntegerType>(currentType as IntegerType ?? new IntegerType(null));
			yield return new PrimitiveTypeView<StringType>(currentType as StringType ?? new StringType(null));
			yield return new PrimitiveTypeView<FloatType>(currentType as FloatType ?? new FloatType(null));
		}

		public void CollectControls(IGroup form)
		{
			form.AddComboBox(
					"Type",
					selectableItems,
					t => t.Caption
				)
				.Get(() => selectedItem)
				.Set(v =>
				{
					selectedItem = v;
					typePointer.Set(selectedItem.Create());
				});
			selectedItem.CollectControls(javaAction, form);
		}

		private readonly IJavaAction javaAction;
		private readonly Pointer<MxType> typePointer;
		private readonly List<IMxTypeView<MxType>> selectableItems;
		private IMxTypeView<MxType> selectedItem;
	}
}
