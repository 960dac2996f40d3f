// The page editor's view of one field of a report date range selector, written from its callers (the selector's view and its from/to views).
using System;
using System.Drawing;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.FormEditorControls;
using Zenranix.Modeler.FormEditorControls.Captions;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.ConditionSettings;
using Zenranix.Modeler.WebUI.Forms.Elements;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.Reporting.Parameter
{
    /// <summary>
    /// A field of the selector (year, month, ...): its caption in the selector's label column and
    /// a drop-down with a sample of its values.
    /// </summary>
    internal class ReportDateRangeFieldView : MoveableView<ReportDateRangeField>, IViewWithCaption
    {
        public ReportDateRangeFieldView(ReportDateRangeSelectorView container, ReportDateRangeField element) : base(container, element)
        {
        }

        private new ReportDateRangeSelectorView ContainerView => (ReportDateRangeSelectorView)base.ContainerView;

        public override void Paint(Graphics graphics)
        {
            DrawField(graphics, ContainerView.MaxLabelWidth, ContainerView.InputFieldHeight, Element.Type.ToString(), Rectangle, true);
        }

        public override IMoveableView GetCopy() => new ReportDateRangeFieldView(ContainerView, Replicator.MakeCopy(Element, null, typeof(ReportDateRangeSelector)));

        public IEditableCaption Caption => new FieldCaption(this, ContainerView);

        /// <summary>
        /// Draws the input part of a field right of a label column of labelWidth: a drop-down
        /// (the fields) or a text box (the from and to dates) showing text.
        /// </summary>
        public static void DrawField(Graphics graphics, int labelWidth, int fieldHeight, string text, Rectangle rectangle, bool dropDown)
        {
            var input = new Rectangle(rectangle.Left + labelWidth, rectangle.Top, Math.Max(0, rectangle.Width - labelWidth), fieldHeight);
            if (dropDown)
            {
                FormsDraw.DrawDropDown(graphics, input, text, Brushes.Blue, EditableEnum.Always);
                return;
            }
            graphics.FillRectangle(Brushes.White, input);
            graphics.DrawRectangle(Pens.Gray, input);
            graphics.DrawString(text, Theming.StyleSheet.normalFont, Brushes.Blue, input, BasicReports.BasicReportView.TextFormat);
        }

        /// <summary>
        /// The caption of a field or of the from/to dates: shown in the selector's label column,
        /// read and written through Caption.
        /// </summary>
        public abstract class AbsCaption<TView> : EditableCaption<TView> where TView : IView
        {
            protected readonly ReportDateRangeSelectorView selector;

            protected AbsCaption(TView elementView, ReportDateRangeSelectorView selector) : base(elementView)
            {
                this.selector = selector;
            }

            protected abstract Pointer<string> Caption { get; }

            public override string CaptionText => Caption.Get();

            public override string EditableCaptionText
            {
                get { return Caption.Get(); }
                set { Caption.Set(value); }
            }

            public override Rectangle CaptionRectangle => new Rectangle(View.Rectangle.Left, View.Rectangle.Top, selector.MaxLabelWidth, selector.InputFieldHeight);
        }

        private class FieldCaption : AbsCaption<ReportDateRangeFieldView>
        {
            public FieldCaption(ReportDateRangeFieldView view, ReportDateRangeSelectorView selector) : base(view, selector)
            {
            }

            protected override Pointer<string> Caption => PointerUtil.New(() => View.Element.Caption, v => View.Element.Caption = v);
        }
    }
}
