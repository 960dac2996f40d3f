/*
 * Adds validation to the base control through a ValidationManager whose view provider is built
 * from the supplied dialogs. It validates the whole current form on request and rebuilds the
 * contents when that fails. It validates single controls on demand and clears results from inside
 * each base rebuild.
 */
using Eto.Forms;
using Zenranix.Modeler.UIFramework.Validations;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.UIFramework
{
    internal class UIFrameworkEtoControl : UIFrameworkEtoControlBase
    {        
        private readonly ValidationManager validationManager;

        public UIFrameworkEtoControl(IDialogs dialogs) {
            validationManager = new ValidationManager(new ValidationViewProvider(dialogs));
        }

        public override bool ValidateProperties() {
            var isValid = validationManager.ValidateForm(currentForm);
            if (!isValid) RebuildContents();
            return isValid;
        }

        public override void ValidateControl(IEditableControl editableControl) {
            validationManager.ValidateControl(editableControl);
        }

        protected override void ClearValidationResults() {
            validationManager.ClearValidationResults();
        }
    }
}
