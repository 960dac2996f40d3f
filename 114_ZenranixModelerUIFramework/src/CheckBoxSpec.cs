/*
 * Bool check box spec: a null Checked state is stored as false, and equality holds only against
 * another CheckBoxSpec.
 */
using Eto.Forms;
using Zenranix.Modeler.Internationalization;

namespace Zenranix.Modeler.UIFramework;

internal class CheckBoxSpec : CheckBoxSpec<bool>
{
    public CheckBoxSpec(LocalizableString name) : base(name) { }

    protected override void SetCheckBoxValue(CheckBox checkBox)
    {
        SetValue(checkBox.Checked.GetValueOrDefault());
    }

    protected override bool InnerEquals(PropertySpec<bool> other)
    {
        return other is CheckBoxSpec;
    }
}
