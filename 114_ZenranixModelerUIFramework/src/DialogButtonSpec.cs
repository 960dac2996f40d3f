/*
 * Button spec for dialogs that focuses the built control when it is marked Focused and does not
 * already have focus.
 */
using System;
using Eto.Forms;
using Zenranix.Modeler.Internationalization;

namespace Zenranix.Modeler.UIFramework;

public class DialogButtonSpec : ButtonSpec
{
    /// <summary>
    /// The base takes isDismissingDialog before enabled, so these two are passed in swapped order
    /// relative to this signature.
    /// </summary>
    public DialogButtonSpec(LocalizableString name, Action onClick, bool isDefault, bool isFocused, bool isCancel, bool enabled = true, bool isDismissingDialog = true)
        : base(name, onClick, isDefault, isFocused, isCancel, isDismissingDialog, enabled)
    {
    }

    internal override Control CreateControl(IUIFrameworkControlInner propertiesControl)
    {
        var result = base.CreateControl(propertiesControl);
        if (Focused && !result.HasFocus)
        {
            result.Focus();
        }

        return result;
    }
}
