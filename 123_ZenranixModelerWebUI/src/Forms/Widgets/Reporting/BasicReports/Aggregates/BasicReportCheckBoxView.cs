/*
 * Draws and toggles one column's check box inside an aggregate row of a basic report. Paint draws
 * a function icon, the aggregate function's name and a checked or unchecked image at the right
 * edge, and the same image bounds serve as the click target. Click flips that column's flag on the
 * container's element through the undo manager.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Widgets.Reporting.BasicReports;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.FormEditorControls;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.Reporting.BasicReports.Aggregates
{
    // the icon images (Theming's Icons), not the namespace Forms.Icons of the page model's icons
    using Icons = Zenranix.Modeler.Theming.Icons;
    internal sealed class BasicReportCheckBoxView : FormsView<BasicReportCheckBoxView>, IClickableRegion
    {
        private readonly int columnIndex;
        private static readonly Image checkedIcon = Icons.CheckBox;
        private static readonly Image uncheckedIcon = Icons.CheckBoxEmpty;

        #region IFormsView implementation
        public BasicReportCheckBoxView(IFormsContainerView container, int columnIndex)
            : base(container)
        {
            this.columnIndex = columnIndex;
        }

        public int ColumnIndex => columnIndex;

        private BasicReportAggregateView ContainerView => (BasicReportAggregateView) base.ContainerView;

        public override String GetCustomDescription(DescriptionType descriptionType)
        {
            return "Aggregate check box";
        }

        protected override Boolean ContentsEquals(BasicReportCheckBoxView other)
        {
            // Equality compares only the column index, so two views for the same column are equal
            // whatever their containers.
            return columnIndex.Equals( other.columnIndex);
        }

        protected override Int32 ContentsHashCode => columnIndex;

        public override void Paint(Graphics graphics)
        {
            IList<Int32> columnWidths = ContainerView.ContainerView.ColumnWidths;
            // Uses the second column width when there is more than one, else the first. For widths
            // [40, 120] the text gets 120, and for [80] it gets 80.
            var textColumnWidth = columnWidths.Count > 1 ? columnWidths[1] : columnWidths[0];

            var text = ContainerView.Element.AggregateFunction.ToString();

            var icon = BasicReportAggregateView.FunctionIcon;
            var lineHeight = ContainerView.ContainerView.LineHeight;
            graphics.DrawImage(icon, Rectangle.Left + BasicReportAggregateView.TEXT_PADDING, Rectangle.Top + lineHeight / 2 - icon.Height / 2);

            // The height of "X" centres the text on the line. With lineHeight 20 and textSize 14,
            // the text starts 3 below the top.
            var textSize = (Int32) graphics.MeasureString("X", StyleSheet.BoundObjectFont).Height;
            var textBounds = new RectangleF(
                x: Rectangle.Left + icon.Width + 2 * BasicReportAggregateView.TEXT_PADDING,
                y: Rectangle.Top + lineHeight / 2 - textSize / 2,
                width: textColumnWidth - 4 * BasicReportAggregateView.TEXT_PADDING - icon.Width - checkedIcon.Width,
                height: lineHeight);

            graphics.DrawString(text, StyleSheet.BoundObjectFont, PageEditorColors.ReferenceTextBrush, textBounds, BasicReportView.TextFormat);

            var imageLocation = GetImageLocation(CheckImage);
            graphics.DrawImage(CheckImage, imageLocation);
        }

        private static Image GetCheckImage(Boolean check)
        {
            return check ? checkedIcon : uncheckedIcon;
        }

        public override IElementType ElementType => new CSharpElementType(typeof(BasicReportCheckBoxView));
        #endregion

        /// <summary>
        /// Reads this column's flag from the element, so columnIndex must lie within
        /// ApplicablePerColumn.
        /// </summary>
        private Image CheckImage => GetCheckImage(ContainerView.Element.ApplicablePerColumn[this.columnIndex]);

        /// <summary>
        /// Right-aligns the image one padding in from the edge and centres it vertically on the
        /// line height.
        /// </summary>
        private Point GetImageLocation(Image checkImage)
        {
            return new Point(
                x: Rectangle.Right - BasicReportAggregateView.TEXT_PADDING - checkImage.Width,
                y: Rectangle.Top + (Int32)(0.5f * ContainerView.ContainerView.LineHeight) - checkImage.Height / 2);
        }

        #region IClickableRegion
        /// <summary>
        /// Built from the same location and image as Paint, so the clickable area matches what is
        /// drawn.
        /// </summary>
        public Rectangle ClickRectangle => new Rectangle(GetImageLocation(CheckImage), CheckImage.Size);

        public void Click(Point location)
        {
            var action = ContainerView.Element;
            // Wrapping the toggle in UndoManager.Do records it under the given label so it can be
            // undone.
            UndoManager.Do(ContainerView, "toggle check box", () =>
            {
                action.ApplicablePerColumn[columnIndex] = !action.ApplicablePerColumn[columnIndex];
            });
        }
        #endregion
    }
}
