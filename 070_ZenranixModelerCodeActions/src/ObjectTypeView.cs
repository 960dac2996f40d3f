/*
 * Supplies the single-object option. Its type is simply the entity type held in the pointer it
 * shares with the list option.
 */
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.CodeActions
{
    internal class ObjectTypeView : ObjectOrListTypeView<EntityType>
    {
        /// <summary>
        /// The base class keeps its copy of the pointer private, so this class stores the same
        /// pointer again.
        /// </summary>
        private readonly Pointer<EntityType> entityTypePointer;

        public ObjectTypeView([NotNull] Pointer<EntityType> entityTypePointer, Pointer<MxType> typePointer, System.Action<System.Action> propertySetter) : base(entityTypePointer, typePointer, propertySetter)
        {
            this.entityTypePointer = entityTypePointer;
        }

        public override EntityType Create()
        {
            // Because the pointer is shared, switching from list to object yields the entity that
            // was chosen as the list's element.
            return entityTypePointer.Get();
        }

        protected override bool IsCompleteInternal(EntityType newValue)
        {
            var concrete = newValue as ConcreteEntityType;
            // Any non-concrete entity type is complete; a concrete one is complete only when its
            // id is not the default.
            return !(newValue is ConcreteEntityType) || !MxTypeUtil.IsDefault(concrete);
        }

        protected override void CompleteSelectionInternal(ICodeAction codeAction, EntityType newValue)
        {
            var entityTypeResult = SelectEntityType(codeAction, newValue);

            if (entityTypeResult.HasValue)
            {
                entityTypePointer.Set(entityTypeResult.Value);
            }
        }
    }
}
