/*
 * Nullable-bool check box spec: the Eto Checked value, including its null indeterminate state, is
 * stored unchanged, and equality holds only against another OptionalCheckBoxSpec.
 */
using Eto.Forms;
using Zenranix.Modeler.Internationalization;

namespace Zenranix.Modeler.UIFramework;

internal class OptionalCheckBoxSpec : CheckBoxSpec<bool?>
{
    public OptionalCheckBoxSpec(LocalizableString name) : base(name) { }

    protected override void SetCheckBoxValue(CheckBox checkBox)
    {
        SetValue(checkBox.Checked);
    }

    protected override bool InnerEquals(PropertySpec<bool?> other)
    {
        return other is OptionalCheckBoxSpec;
    }
}
