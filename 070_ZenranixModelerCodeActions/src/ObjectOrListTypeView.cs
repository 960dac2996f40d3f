/*
 * Holds what the object and list options share: an "Entity" selector and validation bound to the
 * shared entity-type pointer, plus SelectEntityType, which delegates to SelectorUtil. Each
 * accepted selection writes the pointer and then stores the derived class's Create result through
 * the type pointer, inside the property setter.
 */
using System;
using Zenranix.Common;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.CodeActions
{
    internal abstract class ObjectOrListTypeView<T> : MxTypeView<T> where T : MxType
    {
        private readonly Pointer<EntityType> entityTypePointer;
        private readonly Pointer<MxType> typePointer;
        /// <summary>
        /// Unlike the two pointers, the property setter is not null-checked; it is invoked on each
        /// selector change.
        /// </summary>
        private readonly Action<Action> propertySetter;

        protected ObjectOrListTypeView(
            [NotNull] Pointer<EntityType> entityTypePointer,
            [NotNull] Pointer<MxType> typePointer,
            Action<Action> propertySetter)
        {
            this.entityTypePointer = entityTypePointer ?? throw new ArgumentNullException(nameof(entityTypePointer));
            this.typePointer = typePointer ?? throw new ArgumentNullException(nameof(typePointer));
            this.propertySetter = propertySetter;
        }

        public override void CollectControls(ICodeAction codeAction, IGroup grp)
        {
            grp.AddSelector<EntityType>("Entity", entityType => SelectEntityType(codeAction, entityType), null)
               .Get(() =>
               {
                   var value = entityTypePointer.Get();
                   // A concrete entity with the default id is shown as empty. A parameterized type
                   // makes the cast yield a different value and is shown as it is.
                   return MxTypeUtil.IsDefault(value as ConcreteEntityType) ? null : value;
               })
               .Set(v => propertySetter.Invoke(() =>
               {
                   // A null selection is ignored, so the entity and the form's type keep their
                   // previous values.
                   if (v != null)
                   {
                       entityTypePointer.Set(v);
                       typePointer.Set(Create());
                   }
               }))
               .Validate(GetValidation);
        }

        protected SelectorResult<EntityType> SelectEntityType(ICodeAction codeAction, EntityType entityType)
        {
            return SelectorUtil.SelectEntityType(codeAction, entityType);
        }

        private Validation GetValidation()
        {
            // The error appears while the shared entity is a concrete entity with the default id.
            // This is the same state the derived views report as incomplete.
            if (MxTypeUtil.IsDefault(entityTypePointer.Get() as ConcreteEntityType))
            {
                return Validation.BlockingError("Please select a concrete entity or a type parameter.");
            }
            return null;
        }
    }
}
