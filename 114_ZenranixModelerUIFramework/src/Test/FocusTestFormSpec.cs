/*
 * Builds a test form that exercises focus handling while controls appear, disappear and swap
 * places. CollectControls reads the instance fields to decide which controls exist and in what
 * order, and binds edits back to those same fields. GetButtons reads the text field too, so typing
 * 'Button' adds a button once the buttons are gathered again. The editable switch is static, so it
 * carries over to later instances of the form.
 */
using Zenranix.Modeler.Utility;
using System.Collections.Generic;

namespace Zenranix.Modeler.UIFramework.Test
{
    public class FocusTestFormSpec : DefaultFormSpec
    {
        public override string Title => "Focus Test";
        public override string HelpPageName => "dialogs";
        /// <summary>
        /// These two switches decide which controls CollectControls adds and where it places them.
        /// </summary>
        bool showOptionalControls = true;
        bool flipControls;
        string textWithInitialValue = "Initial text here";
        string text;
        string optionalText;
        string tableColumn2Text;
        string groupBoxTableColumnText;
        /// <summary>
        /// Static, unlike the other fields, so a later instance starts with the last chosen
        /// setting.
        /// </summary>
        static bool textBoxEditable = true;

        public override IEnumerable<ButtonSpec> GetButtons(IUIFrameworkForm form)
        {
            // An exact, case-sensitive match. A null text, before anything is typed, never
            // matches.
            if (text == "Button")
            {
                yield return new ActionButton("New Button", () => Dialogs.Info("New Button is clicked!"));
            }
            // Passes the form's own rebuild method, so new field values such as the 'Button' text
            // can be applied to the form.
            yield return new ActionButton("Refresh", form.RebuildContents);
            yield return new ActionButton("Default", () => Dialogs.Info("The default button should be focused when the dialog is opened.Also, it will not close the dialog, and should be left - aligned on macOS, whereas the ‘Close’ button should be right - aligned."), isDefault: true);
            yield return new OkButton("OK", true);
            yield return new CloseButton();
        }

        public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
        {
            grp.AddLabel("This is a regular label.");
            // This is the only control marked Focused. Editable takes the static flag's value at
            // the time the form is built.
            grp.AddTextBox("Focused TextBox with initial value", 256)
                .Get(() => textWithInitialValue)
                .Set(v => textWithInitialValue = v)
                .Focused()
                .Editable(textBoxEditable);
            grp.AddCheckBox("Editable?")
                .Get(() => textBoxEditable)
                .Set(editable => textBoxEditable = editable);
            // Changes the bound field directly, not through the text box; each click appends one
            // period.
            grp.AddButton("Change text programmatically", () => textWithInitialValue += ".");
            grp.AddRadioButtonsBool("Show optional controls", "Yes", "No", false)
                .Get(() => showOptionalControls)
                .Set(v => showOptionalControls = v)
                .Editable();
            grp.AddRadioButtonsBool("Flip controls", "Yes", "No", false)
                .Get(() => flipControls)
                .Set(b => flipControls = b)
                .Editable();
            if (showOptionalControls)
            {
                var optionalGroup = grp.AddGroupBox("Optional controls");
                optionalGroup.AddLabel("Optional Label");
                optionalGroup.AddTextBox("Optional TextBox")
                    .Get(() => optionalText)
                    .Set(v => optionalText = v);

                var optionalTable = optionalGroup.AddTable();
                var column1 = optionalTable.AddColumn(ColumnWidth.AutoExpand);
                var column2 = optionalTable.AddColumn(ColumnWidth.AutoExpand);
                // When flipControls is false, the text box goes in column 2 and the button in
                // column 1; when it is true, they swap.
                var groupBoxTableColumn = flipControls ? column1 : column2;
                groupBoxTableColumn.AddTextBox("TextBox in a GroupBox in a Table")
                                   .Get(() => groupBoxTableColumnText)
                                   .Set(v => groupBoxTableColumnText = v);

                var groupBoxTableColumn2 = flipControls ? column2 : column1;
                groupBoxTableColumn2.AddButton("Button in a GroupBox in a Table", () => Dialogs.Info("Button in a GroupBox in a Table Clicked!"));
            }
            // Both branches add the same three controls. Flipping moves the second label from last
            // to first, so the text box changes position while keeping its bound field.
            if (!flipControls)
            {
                grp.AddLabel("Large conditional label").FontSize(FontSize.Heading);
                grp.AddTextBox("Enter 'Button' to add a new button", 256)
                    .Get(() => text)
                    .Set(v => text = v);
                grp.AddLabel("Second conditional label");
            }
            else
            {
                grp.AddLabel("Second conditional label");
                grp.AddLabel("Large conditional label").FontSize(FontSize.Heading);
                grp.AddTextBox("Enter 'Button' to add a new button", 256)
                    .Get(() => text)
                    .Set(v => text = v);
            }

            // This table is always added after the conditional parts, so its place in the layout
            // shifts as the optional controls come and go.
            var table = grp.AddTable();
            table.AddColumn(ColumnWidth.AutoExpand)
                .AddLabel("Table Column1");
            table.AddColumn(ColumnWidth.AutoExpand)
                .AddTextBox("Table Column2")
                .Get(() => tableColumn2Text)
                .Set(v => tableColumn2Text = v);

            grp.AddButton("This is a button", () => Dialogs.Info("Button pressed"));
        }
    }
}
