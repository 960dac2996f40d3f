// The page editor's view of a report date range selector, written from its callers (the widget type registry, its form, its field and from/to views).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.FormEditorControls;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Elements;
using StyleSheet = Zenranix.Modeler.Theming.StyleSheet;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.Reporting.Parameter
{
    /// <summary>
    /// The selector's fields in rows of FieldsPerRow, and below them the from and to dates when
    /// ShowFromToRange; every field has its caption in a label column as wide as the widest
    /// caption.
    /// </summary>
    [UsedImplicitly]
    internal class ReportDateRangeSelectorView : ReportParameterView<ReportDateRangeSelector>, IFormsContainerView
    {
        /// <summary>
        /// Pixels added after the widest caption and below each row.
        /// </summary>
        private const int PADDING = 4;

        /// <summary>
        /// Built once in the constructor, one view per entry of Element.Fields, in the same order.
        /// </summary>
        private readonly List<ReportDateRangeFieldView> fieldViews;
        private readonly ReportDateRangeFromTo fromView;
        private readonly ReportDateRangeFromTo toView;

        public ReportDateRangeSelectorView(IFormsContainerView container, ReportDateRangeSelector widget) : base(container, widget)
        {
            fieldViews = Element.Fields.Select(field => new ReportDateRangeFieldView(this, field)).ToList();
            // True marks the from view, false the to view.
            fromView = new ReportDateRangeFromTo(this, true);
            toView = new ReportDateRangeFromTo(this, false);
        }

        /// <summary>
        /// Set only by CalculateSizeInner, so it is zero until the first layout pass.
        /// </summary>
        public int MaxLabelWidth { get; private set; }

        public int InputFieldHeight { get; private set; }

        /// <summary>
        /// Clamped to at least 1 because the layout divides by this value; a setting of 0 would
        /// otherwise divide by zero.
        /// </summary>
        private int FieldsPerRow => Math.Max(1, Element.FieldsPerRow);

        /// <summary>
        /// Fields come first, then from and to; this order is used both for painting and as the
        /// child list.
        /// </summary>
        private IEnumerable<IView> Views => fieldViews.Cast<IView>().Concat(Element.ShowFromToRange ? new IView[] { fromView, toView } : new IView[0]);

        protected override IDocumentObjectForm GetPropertiesFormObject()
        {
            return new ReportDateRangeForm(this);
        }

        public override Size CalculateSizeInner(Graphics graphics, int maxWidth)
        {
            // Computed here and reused by SetLocation, so SetLocation must run after this method.
            InputFieldHeight = FormsDraw.ComputeTextBoxHeight(graphics);
            var captions = Element.Fields.Select(field => field.Caption).Concat(new[] { Element.FromCaption, Element.ToCaption });
            // Takes the widest of all captions, including from and to even when they are hidden,
            // rounds it up and adds PADDING; widths 57.2 and 80.4 give 81 + 4 = 85. Null captions
            // measure as empty.
            MaxLabelWidth = (int)Math.Ceiling(captions.Select(caption => graphics.MeasureString(caption ?? "", StyleSheet.normalFont).Width).DefaultIfEmpty(0).Max()) + PADDING;

            var rowHeight = InputFieldHeight + PADDING;
            // Integer division: maxWidth 500 with 3 fields per row gives 166 pixels each, leaving
            // 2 pixels unused.
            var fieldWidth = maxWidth / FieldsPerRow;
            foreach (var fieldView in fieldViews)
            {
                fieldView.Width = fieldWidth;
                fieldView.Height = InputFieldHeight;
            }
            fromView.Width = toView.Width = maxWidth / 2;
            fromView.Height = toView.Height = InputFieldHeight;

            // Rounds the field rows up: 5 fields at 2 per row give (5 + 1) / 2 = 3 rows, plus 1
            // for the from/to row, making 4.
            var rows = (fieldViews.Count + FieldsPerRow - 1) / FieldsPerRow + (Element.ShowFromToRange ? 1 : 0);
            // At least one row, so an empty selector still has height.
            return new Size(maxWidth, Math.Max(1, rows) * rowHeight);
        }

        public override void SetLocation(Graphics graphics, Point location)
        {
            base.SetLocation(graphics, location);
            var rowHeight = InputFieldHeight + PADDING;
            for (var i = 0; i < fieldViews.Count; i++)
            {
                // Column is i % FieldsPerRow and row is i / FieldsPerRow; with 3 per row, field 4
                // goes in column 1 of row 1.
                fieldViews[i].SetLocation(graphics, new Point(location.X + i % FieldsPerRow * fieldViews[i].Width, location.Y + i / FieldsPerRow * rowHeight));
            }
            // The from/to row starts below the last field row; with no fields it sits at the top.
            var fromToTop = location.Y + (fieldViews.Count + FieldsPerRow - 1) / FieldsPerRow * rowHeight;
            fromView.SetLocation(graphics, new Point(location.X, fromToTop));
            // Each of the two views is half the width, and the to view starts where the from view
            // ends.
            toView.SetLocation(graphics, new Point(location.X + fromView.Width, fromToTop));
        }

        public override void Paint(Graphics graphics)
        {
            foreach (var view in Views)
            {
                view.Paint(graphics);
            }
        }

        public IEnumerable<IView> GetChildren(bool onlyVisible) => Views;

        public IView DeleteChild(IMoveableView childView)
        {
            if (childView is ReportDateRangeFieldView fieldView)
            {
                // The removal is one undo step, and this view is returned as the one affected; any
                // other child cannot be deleted here and gives null.
                UndoManager.Do(Element, "delete date range field", () => Element.RemoveChild(fieldView.Element));
                return this;
            }
            return null;
        }
    }
}
