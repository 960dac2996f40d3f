using System;
using Eto.Forms;

namespace Zenranix.Modeler.UIFramework;

/// <summary>
///     This class is a workaround to notify a wrapper (virtual) control that it should focus to the inner control.
///     For example when you want to create a wrapper with a label and another control you cannot focus the wrapper or label but only the 
///     inner control. This class provides a limited implementation to fix this limitation.
///     Ex: (Icon / Image property control)
/// </summary>
public class FocusControlWrapperStackLayout : StackLayout
{
    private readonly Func<Control, Control> getInnerControl;

    public FocusControlWrapperStackLayout(Func<Control, Control> getInnerControl)
    {
        this.getInnerControl = getInnerControl;
    }

    /// <summary>
    /// Focus is passed on to the control chosen by the delegate. If there is no delegate, or it
    /// returns null, nothing is focused.
    /// </summary>
    public override void Focus()
    {
        var focusControl = getInnerControl?.Invoke(this);
        if (focusControl == null)
        {
            return;
        }

        focusControl.Focus();
    }
}
