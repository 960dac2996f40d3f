/*
 * Lays form elements out side by side: each column becomes a vertical StackLayout inside one
 * horizontal StackLayout. On every update, each column looks for an equivalent column in the
 * previous TableSpec and reuses its cached layout, or appends a new one. The column's width,
 * margins, controls and tab index are then applied. Layouts no longer claimed by any column are
 * removed at the end, and disposal releases every column layout before the table's own. The
 * table's resizability, dynamic width and vertical stretching are each true when any column has
 * them.
 */
using System.Collections.Generic;
using System.Linq;
using Eto.Forms;
using Eto.Drawing;
using Zenranix.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.UIFramework
{
    public class TableSpec : FluentFormElement<TableSpec>
    {
        private readonly List<ColumnSpec> columns;

        public TableSpec(int minimumHeight)
        {
            columns = new List<ColumnSpec>();
            MinimumHeight = minimumHeight;
        }

        private int MinimumHeight { get; }

        public ColumnSpec AddColumn(ColumnWidth width)
        {
            Validate.ArgumentNotNull(width, "width");
            // The index is the count before adding, so columns number 0, 1, 2 in insertion order,
            // the positions IsEquivalentTo compares.
            var column = new ColumnSpec(columns.Count, width);
            columns.Add(column);
            return column;
        }

        /// <summary>
        /// A column of the given fixed width; with autoWidth false the column takes the remaining space instead.
        /// </summary>
        public ColumnSpec AddColumn(int width = 0, bool autoWidth = true)
        {
            // Example: AddColumn(100) gives an absolute width of 100, while AddColumn(autoWidth:
            // false) ignores the width and expands.
            return AddColumn(autoWidth ? ColumnWidth.Absolute(width) : ColumnWidth.AutoExpand);
        }

        /// <summary>
        /// A column as wide as the labels' margin, so what it holds lines up with the labels of the controls beside it.
        /// </summary>
        public ColumnSpec AddColumnMarginColumn()
        {
            return AddColumn(ColumnWidth.ControlMargin);
        }

        public void AddSpacing()
        {
            // A spacing column also takes an index, so it shifts the indices of later columns and
            // thereby which old columns they match.
            columns.Add(new ColumnSpec(columns.Count, ColumnWidth.Spacing));
        }

        internal override bool HasDynamicWidth => columns.Any(c => c.HasDynamicWidth);

        internal override bool IsResizable => columns.Any(c => c.IsResizable);

        internal override bool StretchVertically => columns.Any(c => c.StretchVertically);

        public override IEnumerable<IGroup> Groups => columns;

        internal override bool IsEquivalentTo(FormElement that)
        {
            // Any table matches any other table; reuse is then decided column by column in
            // UpdateControl.
            return that is TableSpec;
        }

        internal override Control CreateControl(IUIFrameworkControlInner propertiesControl)
        {
            return new StackLayout
            {
                Orientation = Orientation.Horizontal,
                ID = "TableSpec StackLayout"
            };
        }

        internal override void UpdateControl(IUIFrameworkControlInner propertiesControl, Control control, FormElement oldElement)
        {
            StackLayout tableStackLayout = (StackLayout)control;
            // Paired with ResumeLayout at the end, so the row is laid out once after all columns
            // change.
            tableStackLayout.SuspendLayout();

            TableSpec oldTable = (TableSpec)oldElement;
            HashSet<Control> usedColumnStackLayouts = new HashSet<Control>();
            foreach (ColumnSpec columnSpec in columns)
            {
                // Indices are unique within a table, so at most one old column can match; oldTable
                // is null on a first build, leaving nothing to reuse.
                ColumnSpec oldColumnSpec = oldTable?.columns.SingleOrDefault(e => e.IsEquivalentTo(columnSpec));
                StackLayout columnStackLayout = GetOrCreateColumnControl(oldColumnSpec, tableStackLayout, columnSpec);
                columnStackLayout.SuspendLayout();

                // The size is set on a reused layout too, so it follows the column's current width.
                columnStackLayout.Size = new Size(columnSpec.GetWidth(propertiesControl), -1);
                // Margins are trimmed before FillControls places the elements into the layout.
                columnSpec.FixElementMargins();
                columnSpec.FillControls(propertiesControl, oldColumnSpec, columnStackLayout);
                columnStackLayout.TabIndex = columnSpec.TabIndex;
                // Cached so the next update can find this layout through an equivalent column.
                columnSpec.CachedControl = columnStackLayout;

                columnStackLayout.ResumeLayout();
                // Reused and new layouts alike are recorded, so the cleanup below keeps them.
                usedColumnStackLayouts.Add(columnStackLayout);
            }

            // Drops the layouts of old columns with no equivalent now, for example the third
            // layout when a table shrinks from three columns to two.
            ContainerControlUtil.RemoveUnusedControls(tableStackLayout, usedColumnStackLayouts);
            tableStackLayout.ResumeLayout();
        }

        private StackLayout GetOrCreateColumnControl(ColumnSpec oldColumnSpec, StackLayout tableStackLayout, ColumnSpec columnSpec)
        {
            StackLayout columnStackLayout = oldColumnSpec?.CachedControl;

            if (columnStackLayout == null)
            {
                columnStackLayout = new StackLayout
                {
                    HorizontalContentAlignment = HorizontalAlignment.Stretch,
                    ID = "ColumnSpec StackLayout"
                };

                // Expand is only set on creation, but a reused layout always comes from a column
                // with the same AutoExpand, so the setting stays right.
                StackLayoutItem layoutItem = new StackLayoutItem
                {
                    Control = columnStackLayout,
                    Expand = columnSpec.AutoExpand
                };
                // Uses the table-wide flag, so when any column stretches vertically, every newly
                // created column layout does too.
                if (StretchVertically)
                {
                    layoutItem.VerticalAlignment = VerticalAlignment.Stretch;
                }
                tableStackLayout.Items.Add(layoutItem);
            }
            return columnStackLayout;
        }

        internal override void DisposeControl(Control control)
        {
            StackLayout tableStackLayout = (StackLayout)control;
            // Copies the children into a list first, so disposing them does not walk the live
            // collection.
            ControlUtil.DisposeControls(tableStackLayout.Controls.ToList());
            base.DisposeControl(tableStackLayout);
        }
    }
}
