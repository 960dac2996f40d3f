/*
 * Draws a label's caption on the page canvas and lets it be edited in place. The nested
 * LabelCaption supplies the text, font and rectangle. CalculateContentSize measures that text
 * within the width offered, and Paint draws it inside the inner rectangle shrunk by the padding.
 */
namespace Zenranix.Modeler.WebUI.Forms.Widgets.Labels
{
    using System.Drawing;
    using Zenranix.Modeler.Common;
    using Zenranix.Modeler.FormEditorControls;
    using Zenranix.Modeler.FormEditorControls.Captions;
    using Zenranix.Modeler.Utility;
    using Zenranix.Modeler.WebUI.Forms.Elements;

    /// <summary>
    /// View of a label: its caption, edited in place, in the width the text needs.
    /// </summary>
    internal class LabelView : ConditionallyVisibleWidgetView<Label>, IViewWithCaption
    {
        /// <summary>
        /// Pixels kept free on each side: added twice to the measured size and taken off the inner
        /// rectangle, so the drawn text fits the measured box.
        /// </summary>
        private const int PADDING = 2;

        private class LabelCaption : EditableCaption<LabelView>
        {
            public LabelCaption(LabelView labelView)
                : base(labelView)
            {
            }

            public override Rectangle CaptionRectangle
            {
                get
                {
                    var result = View.InnerRectangle;
                    // Negative inflation shrinks each side, so a 100×30 inner rectangle becomes
                    // 96×26.
                    result.Inflate(-PADDING, -PADDING);
                    return result;
                }
            }

            public override string CaptionText
            {
                // An empty caption shows a placeholder so the widget stays visible in the editor.
                get { return View.Element.Caption == "" ? "(Empty caption)" : View.Element.Caption; }
            }

            public override bool IsCaptionEditable
            {
                get { return true; }
            }

            /// <summary>
            /// Gives the raw caption, not the placeholder, so editing an empty label starts from
            /// empty text and never stores "(Empty caption)".
            /// </summary>
            public override string EditableCaptionText
            {
                get { return View.Element.Caption; }
                set { View.Element.Caption = value; }
            }

            public override Font CaptionFont
            {
                get { return SystemFonts.DefaultFont; }
            }
        }

        public LabelView(IFormsContainerView container, Label widget)
            : base(container, widget)
        {
        }

        public override bool IsBlockLevelElement
        {
            // Labels flow inline beside the widgets next to them.
            get { return false; }
        }

        protected override IDocumentObjectForm GetPropertiesFormObject()
        {
            return new LabelForm(this);
        }

        protected override Size CalculateContentSize(Graphics graphics, int maxWidth)
        {
            // Measuring with maxWidth lets long text wrap, so it grows in height; only the width
            // is capped below, e.g. 50.3 rounds to 51 and pads to 55, but is capped at 40 when
            // maxWidth is 40.
            var size = graphics.MeasureString(Caption.CaptionText, Caption.CaptionFont, maxWidth).Ceiling();
            return new Size(System.Math.Min(maxWidth, size.Width + PADDING * 2), size.Height + PADDING * 2);
        }

        public override void Paint(Graphics graphics)
        {
            base.Paint(graphics);
            graphics.DrawString(Caption.CaptionText, Caption.CaptionFont, Brushes.Black, Caption.CaptionRectangle);
        }

        public IEditableCaption Caption
        {
            // Each call builds a fresh LabelCaption holding only this view, so it always reads the
            // label's current caption.
            get { return new LabelCaption(this); }
        }
    }
}
