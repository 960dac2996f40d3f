/*
 * Property controls for a table row: one Appearance group whose read-only text shows the row's
 * visibility condition, or empty text when none is set, next to a button that opens the condition
 * editor.
 */
using Zenranix.Modeler.DocumentTemplates.Documents.ConditionalFormatting;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.DocumentTemplates.Documents.Widgets.Tables
{
    internal class TableRowGridSpec : DefaultGridSpec
    {
        private readonly MxTableRow tableRow;

        public TableRowGridSpec(MxTableRow tableRow)
        {
            this.tableRow = tableRow;
        }

        public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
        {
            var appearance = grp.AddGroupBox("Appearance");
            appearance.AddTextBoxAndButtonSelector("Condition for Visible", LaunchConditionForm).Get(() => tableRow.ConditionalFormattingAttribute?.ToString() ?? "");
        }

        private void LaunchConditionForm()
        {
            using (var form = new ConditionalFormattingForm(tableRow))
            {
                // The whole dialog runs inside one undo step, so everything it changes on the row
                // is undone together.
                UndoManager.Do(tableRow, "change condition for visible", () => form.ShowDialog());
            }
        }
    }
}
