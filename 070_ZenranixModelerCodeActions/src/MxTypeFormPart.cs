/*
 * Builds the "Type" combo box for a code action's type. One view is built for each kind offered,
 * and the view matching the current type starts as the selection. The object and list views share
 * one entity-type pointer, and the enumeration view has its own id pointer; both pointers close
 * over locals of the iterator. Choosing an entry creates that view's type and, when it is
 * incomplete, runs the view's selection popup. Only a complete result changes the selection and
 * writes the type pointer.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Enumerations;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.CodeActions
{
    /// <summary>
    /// The form part to create/edit MxTypes through code actions. It contains a combo box to select an available type, as well
    /// as a form part for the selected type (if applicable, depending on the type).
    /// </summary>
    public class MxTypeFormPart
    {
        private readonly ICodeAction codeAction;
        private readonly Action<Action> propertySetter;
        private readonly Pointer<MxType> typePointer;
        /// <summary>
        /// The views are materialized once because they hold the only copies of the captured entity
        /// and enumeration state; enumerating GetSelectableItems again would create fresh state.
        /// </summary>
        private readonly List<IMxTypeView<MxType>> selectableItems;

        private IMxTypeView<MxType> selectedItem;

        public MxTypeFormPart(ICodeAction codeAction, Pointer<MxType> typePointer, Action<Action> propertySetter, MxType originalReturnType)
        {
            this.codeAction = codeAction;
            this.typePointer = typePointer;
            this.propertySetter = propertySetter;

            var currentType = typePointer.Get();
            selectableItems = GetSelectableItems(currentType, originalReturnType).ToList();
            // First throws when no view matches the current type. For example, a FloatType current
            // type is matched only when originalReturnType is also a FloatType.
            selectedItem = selectableItems.First(x => x.IsFor(currentType));
        }

        private IEnumerable<IMxTypeView<MxType>> GetSelectableItems(MxType currentType, MxType originalReturnType)
        {
            // The seed is the entity type itself, a list's element type, or otherwise a concrete
            // entity with the default id, which the views treat as "nothing selected yet".
            var entityType = currentType as EntityType ?? (currentType as ListType)?.Parameter ?? new ConcreteEntityType(null, MxTypeUtil.DefaultEntityId);
            // The getter and setter share the captured variable, so an entity chosen under the
            // list option is still there after switching to the object option.
            var entityTypePointer = PointerUtil.New<EntityType>(() => entityType, type => entityType = type);

            var enumId = (currentType as EnumerationType)?.EnumerationId ?? MxTypeUtil.DefaultEnumerationId;
            var enumIdPointer = PointerUtil.New<EnumerationIdentifier>(() => enumId, type => enumId = type);

            yield return new ObjectTypeView(entityTypePointer, typePointer, propertySetter);
            yield return new ListTypeView(currentType as ListType, entityTypePointer, typePointer, propertySetter);
            yield return new EnumerationTypeView(enumIdPointer, typePointer);
            // When the current type is of this kind, its instance is reused; otherwise a new
            // instance is built.
            yield return new PrimitiveTypeView<BooleanType>(currentType as BooleanType ?? new BooleanType(null));
            yield return new PrimitiveTypeView<DateTimeType>(currentType as DateTimeType ?? new DateTimeType(null));
            yield return new PrimitiveTypeView<DecimalType>(currentType as DecimalType ?? new DecimalType(null));
            yield return new PrimitiveTypeView<IntegerType>(currentType as IntegerType ?? new IntegerType(null));
            yield return new PrimitiveTypeView<StringType>(currentType as StringType ?? new StringType(null));

            // FloatType is offered only when the original type was already a float, and then it
            // reuses that instance.
            if (originalReturnType is FloatType)
            {
                yield return new PrimitiveTypeView<FloatType>((FloatType) originalReturnType);
            }

            yield return new PrimitiveTypeView<VoidType>(currentType as VoidType ?? new VoidType(null));
        }

        /// <summary>
        /// Collects the controls for the selected item.
        /// </summary>
        /// <param name="form">The form to add the controls to.</param>
        public void CollectControls(IGroup form)
        {
            form.AddComboBox("Type", selectableItems, t => t.Caption)
                              .Get(() => selectedItem)
                              .Set(newValue => propertySetter.Invoke(() =>
                              {
                                  // A view such as the enumeration view returns an incomplete type
                                  // until something is picked. In that case the popup runs and the
                                  // type is recreated from the updated pointer.
                                  var type = newValue.Create();
                                  if (!newValue.IsComplete(type))
                                  {
                                      newValue.CompleteSelection(codeAction, type);
                                      type = newValue.Create();
                                      if (!newValue.IsComplete(type))
                                      {
                                          // If the popup was cancelled or still left the type
                                          // incomplete, the combo box keeps its previous selection
                                          // and the type pointer is not touched.
                                          return;
                                      }
                                  }
                                  selectedItem = newValue;
                                  typePointer.Set(type);
                              }));

            // Only the selected view's extra controls are collected, for example the entity or
            // enumeration selector.
            selectedItem.CollectControls(codeAction, form);
        }
    }
}
