/*
 * Supplies the list option of the type combo box. The element entity comes from the entity pointer
 * that is shared with the object option, and the base class adds the entity selector and
 * validation.
 */
using System;
using Zenranix.Common;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.CodeActions
{
    internal class ListTypeView : ObjectOrListTypeView<ListType>
    {
        /// <summary>
        /// Holds the list type being edited, or null when the form's current type was not a list.
        /// </summary>
        private readonly ListType listType;
        private readonly Pointer<EntityType> entityTypePointer;

        public ListTypeView(ListType listType, [NotNull] Pointer<EntityType> entityTypePointer, Pointer<MxType> typePointer, Action<Action> propertySetter) : base(entityTypePointer, typePointer, propertySetter)
        {
            this.listType = listType;
            this.entityTypePointer = entityTypePointer;
        }

        public override ListType Create()
        {
            if (listType != null)
            {
                // The existing ListType is changed in place and returned, so every call yields the
                // same instance carrying the latest entity.
                listType.Parameter = entityTypePointer.Get();

                return listType;
            }

            return new ListType(null, entityTypePointer.Get());
        }

        protected override bool IsCompleteInternal(ListType newValue)
        {
            var concreteParam = newValue.Parameter as ConcreteEntityType;
            // A parameterized entity or a null parameter counts as complete. Only a concrete
            // entity whose id is the default one is incomplete.
            return concreteParam == null || !MxTypeUtil.IsDefault(concreteParam);
        }

        protected override void CompleteSelectionInternal(ICodeAction codeAction, ListType newValue)
        {
            var entityTypeResult = SelectEntityType(codeAction, newValue.Parameter);

            if (entityTypeResult.HasValue)
            {
                entityTypePointer.Set(entityTypeResult.Value);
            }
        }
    }
}
