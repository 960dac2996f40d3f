/*
 * Lets the user pick the enumeration for an enumeration type. The selector reads and writes an
 * enumeration-id pointer owned by the form, and each change rebuilds an EnumerationType and stores
 * it through the type pointer. While the id is the default one, the selector shows nothing,
 * validation blocks, and the value counts as incomplete, so the form opens the document popup
 * through CompleteSelectionInternal.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Enumerations;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.CodeActions
{
    internal class EnumerationTypeView : MxTypeView<EnumerationType>
    {
        /// <summary>
        /// The id lives behind a pointer created by the owning form, so a chosen enumeration
        /// outlasts switching the combo box to another type and back.
        /// </summary>
        private readonly Pointer<EnumerationIdentifier> enumIdPointer;
        private readonly Pointer<MxType> typePointer;

        public EnumerationTypeView(Pointer<EnumerationIdentifier> enumIdPointer, Pointer<MxType> typePointer)
        {
            this.enumIdPointer = enumIdPointer;
            this.typePointer = typePointer;
        }

        public override EnumerationType Create()
        {
            var enumId = enumIdPointer.Get();
            // A new EnumerationType is built on each call, so it always reflects the id currently
            // held by the pointer.
            return new EnumerationType(null, enumId);
        }

        public override void CollectControls(ICodeAction codeAction, IGroup grp)
        {
            grp.AddIdentifierSelector<EnumerationIdentifier, IEnumeration>(codeAction, "Enumeration", enumeration => SelectEnumeration(codeAction, enumeration))
               .Get(() =>
               {
                   var id = enumIdPointer.Get();
                   // The default id is mapped to null so the selector shows as empty instead of
                   // showing a placeholder enumeration.
                   return MxTypeUtil.IsDefault(id) ? null : id;
               })
               .Set(newId =>
               {
                   enumIdPointer.Set(newId);
                   // Setting only the id would leave the form's type unchanged; rebuilding here
                   // pushes the new enumeration out to the form at once.
                   typePointer.Set(Create());
               })
               .Validate(GetValidation);
        }

        protected override bool IsCompleteInternal(EnumerationType newValue)
        {
            return !MxTypeUtil.IsDefault(newValue);
        }

        protected override void CompleteSelectionInternal(ICodeAction codeAction, EnumerationType newValue)
        {
            // A null EnumerationId passes null, so the popup opens with nothing preselected; a
            // cancelled popup leaves the id untouched, and the caller then finds the type still
            // incomplete.
            var result = SelectEnumeration(codeAction, newValue.EnumerationId?.Resolve(codeAction));
            if (result.HasValue)
            {
                enumIdPointer.Set(result.Value.Identifier);
            }
        }

        private Validation GetValidation()
        {
            var currentValue = enumIdPointer.Get();
            if (MxTypeUtil.IsDefault(currentValue))
            {
                return Validation.BlockingError("Please select an enumeration.");
            }
            return null;
        }

        private SelectorResult<IEnumeration> SelectEnumeration(IHasContext javaAction, IEnumeration currentEnumeration)
        {
            return CommonSelectors.SelectDocument(javaAction, currentEnumeration, false, null, null);
        }
    }
}
