/*
 * Adds validation to the framework control: a ValidationManager checks the whole current form or
 * one edited control, and its results are cleared whenever the base rebuilds the form.
 */
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Common;
using Zenranix.Modeler.Controls;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.UIFramework.Validations;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.UIFramework;

/// <summary>
///     The main widget that wraps the UIFramework components.
/// </summary>
class UIFrameworkControl : UIFrameworkControlBase
{
    private readonly ValidationManager validationManager;

    public UIFrameworkControl(IDialogs dialogs)
    {
        validationManager = new ValidationManager(new ValidationViewProvider(dialogs));
    }

    public override bool ValidateProperties()
    {
        var isValid = validationManager.ValidateForm(currentForm);
        if (!isValid)
        {
            // A failed check rebuilds the form, but RebuildContents returns early while an edit or
            // invoke is in progress or after dispose.
            RebuildContents();
        }

        return isValid;
    }

    public override void ValidateControl(IEditableControl editableControl)
    {
        validationManager.ValidateControl(editableControl);
    }

    protected override void ClearValidationResults() => validationManager.ClearValidationResults();
}
