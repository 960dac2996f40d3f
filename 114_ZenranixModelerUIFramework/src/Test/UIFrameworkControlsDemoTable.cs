/*
 * Builds a demo of table layouts: even, fixed, mixed and size-to-content columns, nested tables
 * and group boxes, and columns whose controls are added or removed by buttons. CollectControls
 * lays out every control from the current field values, while button and link callbacks only
 * change those fields, so a change shows once the controls are collected again. The static
 * extension class gives each colored panel the next background in a cycling color scheme, and each
 * colored label takes the text color at that same index. Reset at the start of CollectControls
 * restarts the cycle, so colors land the same way on every collection.
 */
using System;
using Zenranix.Modeler.Theming.Test;

namespace Zenranix.Modeler.UIFramework.Test
{
    public class UIFrameworkControlsDemoTable : IComponentTest
    {
        private readonly IDialogManager dialogManager;

        /// <summary>
        /// Flipped by the link in the size-to-content table and read when the third column's label
        /// text is chosen.
        /// </summary>
        private bool sizeToContentToggle = false;
        /// <summary>
        /// While true, CollectControls adds a middle column holding the Remove button; the Add and
        /// Remove buttons set and clear it.
        /// </summary>
        private bool extraColumn = false;
        /// <summary>
        /// Number of "Remove me" buttons built in Col2. Add raises it by one and each "Remove me"
        /// lowers it by one; at zero or below, the loop builds none.
        /// </summary>
        private int extraControls = 1;

        public UIFrameworkControlsDemoTable(IDialogManager dialogManager)
        {
            this.dialogManager = dialogManager;
        }   

        public void CollectControls(IGroup grp)
        {
            // Restarts the static color cycle so the first colored panel gets background index 0,
            // whatever earlier collections left behind.
            UIFrameworkTablesDemoExtensions.Reset();

            grp.AddLabel("This is a table with 3 evenly spaced columns:");
            var tableEvenlySpaced = grp.AddTable();
            tableEvenlySpaced.AddColumn(ColumnWidth.AutoExpand).AddColoredPanel().AddColoredLabel("This is the first column");
            tableEvenlySpaced.AddColumn(ColumnWidth.AutoExpand).AddColoredPanel().AddColoredLabel("This is the second column");
            tableEvenlySpaced.AddColumn(ColumnWidth.AutoExpand).AddColoredPanel().AddColoredLabel("This is the third column");

            grp.AddLabel("This is a table with 1 fixed and 2 dynamic columns:");
            var tableOneFixed = grp.AddTable();
            tableOneFixed.AddColumn(ColumnWidth.Absolute(175)).AddColoredPanel().AddColoredLabel("This column has width 175");
            tableOneFixed.AddColumn(ColumnWidth.AutoExpand).AddColoredPanel().AddColoredLabel("This is a dynamic column");
            tableOneFixed.AddColumn(ColumnWidth.AutoExpand).AddColoredPanel().AddColoredLabel("This is a dynamic column");


            grp.AddLabel("This is a table with 4 fixed columns:");
            var tableFixed = grp.AddTable();
            tableFixed.AddColumn(ColumnWidth.Absolute(100)).AddColoredPanel().AddColoredLabel("100");
            tableFixed.AddColumn(ColumnWidth.Absolute(70)).AddColoredPanel().AddColoredLabel("70");
            tableFixed.AddColumn(ColumnWidth.Absolute(50)).AddColoredPanel().AddColoredLabel("50");
            tableFixed.AddColumn(ColumnWidth.Absolute(80)).AddColoredPanel().AddColoredLabel("80");

            grp.AddLabel("This is a table with 1 fixed column and a long text:");
            grp.AddTable().AddColumn(ColumnWidth.Absolute(300))
                .AddColoredPanel().AddColoredLabel("Lorem Ipsum is simply dummy text of the printing and typesetting industry.");

            grp.AddLabel("Table columns can also automatically adjust their size to the size of the contained control:");
            var sizeToContentTable = grp.AddTable().AddColumn(ColumnWidth.AutoExpand).AddColoredPanel().AddTable(); /* don't want the margins to influence the 'size to content' */
            sizeToContentTable.AddColumn(ColumnWidth.SizeToContent).AddColoredPanel().AddColoredLabel("Click the button for a surprise");
            var button = sizeToContentTable.AddColumn(ColumnWidth.SizeToContent).AddColoredPanel().AddLink("Change the third column label text", () => sizeToContentToggle = !sizeToContentToggle).Margin(0);
            ColumnSpec column = sizeToContentTable.AddColumn(ColumnWidth.SizeToContent);
            // Chosen when controls are collected, so clicking the link changes this text, and with
            // it the size-to-content column width, only on the next collection.
            string label = sizeToContentToggle ? "This is not not a long label" : "This is a short label";
            column.AddColoredPanel().AddColoredLabel(label);

            grp.AddLabel("Try this to dynamically add and remove a column:");
            var controlOrContentTestTable = grp.AddTable().AddColumn(ColumnWidth.AutoExpand).AddColoredPanel().AddTable();
            controlOrContentTestTable.AddColumn(ColumnWidth.Absolute(200)).AddColoredPanelButton("Add a column", ()=>extraColumn = true);
            controlOrContentTestTable.AddSpacing();
            // The middle column and its spacing exist only while extraColumn is set; the fixed 150
            // column after it is built either way.
            if (extraColumn)
            {
                controlOrContentTestTable.AddColumn(ColumnWidth.AutoExpand).AddColoredPanelButton("Remove a column", ()=>extraColumn = false);
                controlOrContentTestTable.AddSpacing();
            }

            controlOrContentTestTable.AddColumn(ColumnWidth.Absolute(150)).AddColoredPanel().AddColoredLabel("I'm always visible");
            
            var nestedTableGroup = grp.AddTable().AddColumn(ColumnWidth.AutoExpand).AddColoredPanel();
            nestedTableGroup.AddLabel("Nested table");
            var nestedTable = nestedTableGroup.AddTable();
            var nestedLeftColumn  = nestedTable.AddColumn(ColumnWidth.AutoExpand);
            var nestedRightColumn = nestedTable.AddColumn(ColumnWidth.Absolute(350));
            var nestedLeftGroup = nestedLeftColumn.AddGroupBox("Use these buttons to dynamically add and remove controls in a column");
            // If dialogManager is null, the null-conditional call makes this button do nothing.
            nestedLeftGroup.AddButton("Check this functionality in an auto-resizing dialog", () =>
                         this.dialogManager?.ShowEtoDialog(new UIFrameworkTablesDemo()));
            var colsInLeftGroup = nestedLeftGroup.AddTable();
            var nestedAddRemoveColumn = colsInLeftGroup.AddColumn(ColumnWidth.Absolute(150));
            nestedAddRemoveColumn.AddGroupBox("Col 1").AddButton("Add a control", () => extraControls += 1);
            var scalableColumn = colsInLeftGroup.AddColumn(ColumnWidth.AutoExpand);
            var scalableColGroup = scalableColumn.AddGroupBox("Col2");
            // Builds one button per count: with extraControls at 3, Col2 shows three "Remove me"
            // buttons, and clicking any one leaves two after the next collection.
            for (int i = 0; i < extraControls; i++)
            {
                scalableColGroup.AddButton("Remove me", () => extraControls -= 1);
            }

            var groupWithMarginWide = nestedRightColumn.AddGroupBox("The column width can also be equal to the control margin");
            // Check alignment after e.g. changing ControlContainerMargin
            var textBoxWithMargins = groupWithMarginWide.AddTextBox("Textbox label").Get(()=>TableStringProperty1).Set(v=>TableStringProperty1 = v);
            // Check label alignment in table column
            var scrollableGroup = groupWithMarginWide.AddTable();
            var textboxLabelColumn = scrollableGroup.AddColumn(ColumnWidth.ControlMargin);
            var scrollableColumnTable= scrollableGroup.AddColumn(ColumnWidth.AutoExpand);
            textboxLabelColumn.AddLabel("Label in a table column");
            var scrollableColumnTableControl = scrollableColumnTable.AddTextBox("TableTextBox").ShowLabel(false).Get(()=>TableStringProperty2).Set(v=>TableStringProperty2 = v);
            
            // Offers the integers 1 to 3, labelled via ToString and bound to TableNumber.
            var combobox = groupWithMarginWide.AddComboBox("Dropdown label", new[] {1, 2, 3}, x => x.ToString()).Get(()=>TableNumber).Set(v=>TableNumber=v);
        }

        /// <summary>
        /// Backing values for the bound text boxes and combo box; the initializers give the text
        /// shown before any edit.
        /// </summary>
        private string TableStringProperty1 { get; set; } = "Text in text box";
        private string TableStringProperty2 { get; set; } = "This table should align well";
        private int TableNumber { get; set; } = 1;
    }

    /// <summary>
    /// Color helpers shared by every table in the demo through one static index, so panels built
    /// anywhere draw from the same cycle.
    /// </summary>
    static class UIFrameworkTablesDemoExtensions
    {
        public static void Reset()
        {
            colorIndex = -1;
        }
        /// <summary>
        /// -1 means no panel has been colored yet; AddColoredPanel pre-increments before use, so
        /// the first index used is 0.
        /// </summary>
        private static int colorIndex = -1;

        public static PanelSpec AddColoredPanel(this ColumnSpec column)
        {
            // Wraps before the increment. With a scheme Count of 4, index 3 exceeds 2 and resets
            // to -1, so the next panel gets 0; indices stay in 0..Count-1.
            if (colorIndex > TestTableColorScheme.Count - 2)
            {
                colorIndex = -1;
            }

            var background = TestTableColorScheme.Background.ByIndex(++colorIndex);
            // Returns the new panel so label or button calls can chain onto it.
            return column.AddPanel().BackColor(background).BorderWidth(0).Padding(2);
        }

        /// <summary>
        /// Sets margin 0 on both the colored panel and the button inside it.
        /// </summary>
        public static ButtonSpec AddColoredPanelButton(this ColumnSpec column, string name, Action action) => column
            .AddColoredPanel().Margin(0).AddButton(name, action).Margin(0);

        public static PanelSpec AddColoredLabel(this PanelSpec panel, string text)
        {
            var control = panel.AddLabel(text).Margin(0);
            // Reads the current index without advancing it, so the text color pairs with the
            // background of the most recently added colored panel. Called after Reset but before
            // any panel, it passes -1.
            var textColor = TestTableColorScheme.Text.ByIndex(colorIndex);
            control.TextColor(textColor);

            // Returns the panel rather than the label, so further calls chain onto the same panel.
            return panel;
        }
    }
}
