/*
 * Adds a check box, and a link when both link text and URL are given, under the base dialog's
 * message. The box starts from the pointer's value, read once at construction. While the dialog is
 * open, edits go only to the local checkboxValue through the getter and setter bound in
 * CollectMessageControls. The result is written back through the pointer only in OnClosed.
 */
using System;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.UIFramework;

public class CheckboxDialog : DialogFormSpec
{
    private readonly LocalizableString checkboxText;
    private readonly Pointer<bool> checkboxPointer;
    private readonly LocalizableString linkText;
    private readonly Uri linkUrl;

    private bool checkboxValue;

    public CheckboxDialog(DialogType dialogType,
        LocalizableString checkboxText,
        Pointer<bool> checkboxPointer,
        LocalizableString text,
        LocalizableString details,
        LocalizableString linkText,
        bool isDetailsSectionCollapsible = true,
        Uri linkUrl = null)
        : base(dialogType, text, details, isDetailsSectionCollapsible)
    {
        this.checkboxText = checkboxText;
        // A null pointer throws here, since both construction and OnClosed use it.
        this.checkboxPointer = checkboxPointer ?? throw new ArgumentNullException(nameof(checkboxPointer));
        this.linkText = linkText;
        this.linkUrl = linkUrl;
        checkboxValue = checkboxPointer.Get();
    }

    /// <summary>
    /// Below the message: the check box, and the link when there is one.
    /// </summary>
    protected override void CollectMessageControls(IGroup grp)
    {
        base.CollectMessageControls(grp);
        grp.AddCheckBox(checkboxText).Get(GetCheckboxValue).Set(SetCheckboxValue);
        if (!linkText.IsEmpty && linkUrl != null)
        {
            grp.Elements.Add(new LinkLabelSpec(linkText, linkUrl));
        }
    }

    public override void OnClosed()
    {
        // The pointer is updated before the base close handling runs.
        checkboxPointer.Set(checkboxValue);
        base.OnClosed();
    }

    private bool GetCheckboxValue()
    {
        return checkboxValue;
    }

    private void SetCheckboxValue(bool value)
    {
        checkboxValue = value;
    }
}
