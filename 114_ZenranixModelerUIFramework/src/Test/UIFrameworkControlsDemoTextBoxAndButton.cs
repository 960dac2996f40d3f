/*
 * Shows the composite textbox-with-button control in four forms: editable, read-only, with a
 * tooltip, and with a button enabled only when text is present. It then places the control in a
 * two-column layout beside plain text boxes and a button to compare alignment. Button callbacks
 * either show the current text through the IDialogs info dialog or write a new value into a
 * backing property, which the bound text box reads back.
 */
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.UIFramework.Test
{
    public class UIFrameworkControlsDemoTextBoxAndButton : IComponentTest
    {
        private readonly IDialogs dialogs;
        /// <summary>
        /// All three start null; the Show callbacks turn null or empty text into "(No value)".
        /// </summary>
        private string TextBoxAndButtonText { get; set; }
        private string ReadonlyTextBoxAndButtonText { get; set; }
        private string ReadonlyButtonTextBoxAndButtonText { get; set; }
        /// <summary>
        /// Post-incremented in the Select callback, so the first selection reads (1), the next (2),
        /// and so on.
        /// </summary>
        private int textBoxAndButtonTextShowCount = 1;

        public UIFrameworkControlsDemoTextBoxAndButton(IDialogs dialogs)
        {
            this.dialogs = dialogs;
        }
        public void CollectControls(IGroup grp)
        {
            grp.AddLabel("This is a composite control that combines a textbox with a button:");
            grp.AddTextBoxAndButton("Enter a value", "Show…", () => dialogs.Info(string.IsNullOrEmpty(TextBoxAndButtonText) ? "(No value)" : TextBoxAndButtonText))
                .Get(() => TextBoxAndButtonText).Set(v => TextBoxAndButtonText = v);
            grp.AddLabel("It is often used in read-only mode to select or edit something:");
            // Has no setter, so the text changes only through the button.
            grp.AddTextBoxAndButton("Select a value", "Select…", () => ReadonlyTextBoxAndButtonText = $"A value is selected ({textBoxAndButtonTextShowCount++})").Get(() => ReadonlyTextBoxAndButtonText);
            grp.AddLabel("A tooltip can also be shown on the textbox:");
            // Bound to the same property as the first control, so the two boxes mirror each other.
            grp.AddTextBoxAndButton("With tooltip", "Show…", () => dialogs.Info(string.IsNullOrEmpty(TextBoxAndButtonText) ? "(No value)":TextBoxAndButtonText))
                .Get(()=>TextBoxAndButtonText).Set(v=>TextBoxAndButtonText=v).ToolTip("This is where you enter a value.");
            grp.AddLabel("The button can also be disabled (enter a text to enable it):");
            // The enabled flag is computed at collection time: with an empty box the button is
            // off, and typed text turns it on once the controls are collected again.
            grp.AddTextBoxAndButton("Disabled button", "Show…", ()=>dialogs.Info(string.IsNullOrEmpty(ReadonlyButtonTextBoxAndButtonText)?"(No value)":ReadonlyButtonTextBoxAndButtonText), !string.IsNullOrEmpty(ReadonlyButtonTextBoxAndButtonText)).Get(()=>ReadonlyButtonTextBoxAndButtonText).Set(v=>ReadonlyButtonTextBoxAndButtonText=v);

            var layoutCheckGroup = grp.AddGroupBox("Layout check");
            layoutCheckGroup.AddLabel("Here's the textbox and button with some other controls to check alignment and margins:");
            var twoColumnTable = layoutCheckGroup.AddTable();
            var leftSide = twoColumnTable.AddColumn(ColumnWidth.AutoExpand);
            twoColumnTable.AddSpacing();
            var rightSide = twoColumnTable.AddColumn(ColumnWidth.AutoExpand);
            // Getter-only bindings to TextBoxAndButtonText, so both boxes show what was typed in
            // the first control.
            leftSide.AddTextBoxAndButton("Text", "button", ()=>{}, true, false).Get(()=>TextBoxAndButtonText);
            leftSide.AddTextBoxAndButton("(NoLabel)", "button",  ()=>{}, true, false).Get(()=>TextBoxAndButtonText).ShowLabel(false).IndentControlMargin();
            leftSide.AddTextBox("Normal text field").Get(()=>"Just some text");
            rightSide.AddTextBox(" ").Get(()=>"Another text field").ShowLabel(false);
            rightSide.AddButton("Don't Click This Button", ()=>{});
        }
    }
}
