
/*
 * Shows text box variants: editable and getter-only bindings, a fixed width, a label taken from
 * the box's own text, and editability switched by a check box. It also shows static, dynamic and
 * multi-line tooltips, and a length limit set by a numeric up-down. Values that shape a control,
 * such as the label, editable flag, tooltip and maximum length, are read from the properties when
 * CollectControls runs. An edit to them therefore shows in the dependent control only after the
 * controls are collected again.
 */
namespace Zenranix.Modeler.UIFramework.Test
{
    public class UIFrameworkControlsDemoTextBox : IComponentTest
    {
        public void CollectControls(IGroup grp)
        {
            grp.AddTextBox("Enabled textbox").Get(() => EnabledTextBoxText).Set(v => EnabledTextBoxText = v);
            // Binds only a getter, and DisabledTextBoxText is get-only, so an edit has nowhere to
            // be stored.
            grp.AddTextBox("Disabled textbox").Get(() => DisabledTextBoxText);
            grp.AddLabel("When a width is specified, the textbox does not stretch horizontally:");
            // Shares EnabledTextBoxText with the first box, so both show the same text.
            grp.AddTextBox("Limited width").Get(() => EnabledTextBoxText).Set(v => EnabledTextBoxText = v).Width(200);
            grp.AddLabel($"This textbox defines its own label (the current label length is {DynamicLabelTextBoxText.Length} characters):");
            // The label is the bound text itself, so typing here renames this box's label.
            grp.AddTextBox(DynamicLabelTextBoxText).Get(() => DynamicLabelTextBoxText).Set(v => DynamicLabelTextBoxText = v);

            var editableGroup = grp.AddGroupBox("Conditional editability");
            editableGroup.AddCheckBox("Enabled").Get(() => IsTextBoxEnabled).Set(v => IsTextBoxEnabled = v).IndentControlMargin();
            editableGroup.AddTextBox("Enabled or disabled").Get(() => IsTextBoxEnabledTextBoxText).Set(v => IsTextBoxEnabledTextBoxText = v).Editable(IsTextBoxEnabled);

            var tooltipGroup = grp.AddGroupBox("Tooltips");
            tooltipGroup.AddLabel("This textbox has a tooltip that contains the text of the textbox:");
            tooltipGroup.AddTextBox("Dynamic tooltip").Get(() => ToolTipTextBoxText).Set(v => ToolTipTextBoxText = v).ToolTip(ToolTipTextBoxText);
            tooltipGroup.AddTextBox("Disabled with tooltip").Get(() => ToolTipTextBoxText).ToolTip("You can't type here.");
            tooltipGroup.AddLabel("This textbox has a tooltip that spans multiple lines:");
            tooltipGroup.AddTextBox("Multi-line tooltip").Get(() => ToolTipTextBoxText).Set(v => ToolTipTextBoxText = v).ToolTip("This is a multiline\ntooltip\nexample.");

            var textboxWithMaxLengthGroup = grp.AddGroupBox("Maximum text length");
            // Accepts 1 up to int.MaxValue; the value becomes the maxLength of the next box.
            textboxWithMaxLengthGroup.AddNumericUpDown("Max text length", 1, int.MaxValue).Get(()=>TextBoxMaxLength).Set(v=>TextBoxMaxLength= v);
            // The limit starts at 9, which equals the length of the initial "Type here" text.
            textboxWithMaxLengthGroup.AddTextBox("With max length", maxLength: TextBoxMaxLength).Get(()=>TextBoxMaxLengthText).Set(v=>TextBoxMaxLengthText= v);
            
        }
        private string EnabledTextBoxText { get; set; } = "Type here";
        private string DisabledTextBoxText { get; } = "Just read this";
        private string DynamicLabelTextBoxText { get; set; } = "Dynamic label";
        private bool IsTextBoxEnabled { get; set; } = true;
        private string IsTextBoxEnabledTextBoxText { get; set; } = "Conditional editability";
        private string ToolTipTextBoxText { get; set; } = "Tooltip example";
        private int TextBoxMaxLength { get; set; } = 9;
        private string TextBoxMaxLengthText { get; set; } = "Type here";
    }
}
