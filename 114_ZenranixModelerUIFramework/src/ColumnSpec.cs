/*
 * Describes one column of a table as a group of form elements, pairing a position index with a
 * ColumnWidth that decides both its pixel width and whether it expands. The table asks it for its
 * width and uses IsEquivalentTo to find the column from the previous build whose cached layout can
 * be reused. It also calls FixElementMargins before the column fills its controls, so the stacked
 * elements sit flush with the column's edges. Labels in a first column of control-margin width get
 * extra right padding and are centred vertically.
 */
using System;
using System.Linq;
using Eto.Forms;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.UIFramework.Properties;

namespace Zenranix.Modeler.UIFramework
{
    public class ColumnSpec: GroupBase
    {
        private readonly ColumnWidth columnWidth;

        public ColumnSpec(int index, ColumnWidth columnWidth)
        {
            Index = index;
            this.columnWidth = columnWidth;
        }

        internal int Index { get; }

        /// <summary>
        /// Not used inside this class; the table copies it onto the column's layout on every
        /// update.
        /// </summary>
        internal int TabIndex { get; set; }

        internal bool AutoExpand => columnWidth.ColumnWidthKind == ColumnWidthKind.AutoExpand;

        internal bool HasControlMarginWidth => columnWidth.ColumnWidthKind == ColumnWidthKind.ControlMargin;

        /// <summary>
        /// Set by the table after each update, so the next rebuild can pick the same layout back up
        /// through an equivalent column.
        /// </summary>
        internal StackLayout CachedControl { get; set; }

        internal int GetWidth(IUIFrameworkControlInner propertiesControl)
        {
            return columnWidth.GetWidth(propertiesControl);
        }

        /// <summary>
        /// Two columns match when they sit at the same index and share the auto-expand setting; the
        /// width kind is otherwise ignored, and a reused control takes the new column's width.
        /// </summary>
        internal bool IsEquivalentTo(ColumnSpec that)
        {
            return Index == that.Index && AutoExpand == that.AutoExpand;
        }

        /// <summary>
        /// Each step keeps the margins the earlier one left. With a single element, both its top
        /// and bottom margins end up zero, and with no elements nothing changes.
        /// </summary>
        internal void FixElementMargins()
        {
            StripHorizontalMargins();
            StripTopMarginOfFirstElement();
            StripBottomMarginOfLastElement();
        }

        private void StripHorizontalMargins()
        {
            foreach (var element in GetElements(Target.Form))
            {
                element.Margin = new Eto.Drawing.Padding(0, element.Margin.Top, 0, element.Margin.Bottom);
            }
        }

        private void StripTopMarginOfFirstElement()
        {
            var firstElement = GetElements(Target.Form).FirstOrDefault();
            if (firstElement != null)
            {
                firstElement.Margin = new Eto.Drawing.Padding(0, 0, 0, firstElement.Margin.Bottom);
            }
        }

        private void StripBottomMarginOfLastElement()
        {
            var lastElement = GetElements(Target.Form).LastOrDefault();
            if (lastElement != null)
            {
                lastElement.Margin = new Eto.Drawing.Padding(0, lastElement.Margin.Top, 0, 0);
            }
        }

        protected override void UpdateControlAlignment(FormElement controlSpec, Panel controlPaddingPanel)
        {
            base.UpdateControlAlignment(controlSpec, controlPaddingPanel);

            LabelSpec labelSpec = controlSpec as LabelSpec;
            // Only a label in column 0 of a ControlMargin width qualifies; labels anywhere else
            // keep the base alignment.
            if (labelSpec != null && Index == 0 && columnWidth.ColumnWidthKind == ColumnWidthKind.ControlMargin)
            {
                Eto.Drawing.Padding outerPadding = controlPaddingPanel.Padding;
                // The right padding of 8 equals the 8 pixels ColumnWidth adds on top of the
                // control margin for this width kind.
                controlPaddingPanel.Padding = new Eto.Drawing.Padding(outerPadding.Left, outerPadding.Top, 8, outerPadding.Bottom);
                Label label = (Label)labelSpec.GetInnerControl();
                // A fixed height of 24 with vertical centring keeps the label's text in the middle
                // of that band rather than at its top.
                label.Height = 24;
                label.VerticalAlignment = VerticalAlignment.Center;
            }
        }
    }
}
