/*
 * Draws the title widget in the page editor, showing the enclosing page's title rather than a
 * value on the widget. CalculateContentSize measures the caption and records the available width.
 * Each access to Caption builds a new TitleCaption with that width, so the caption area spans the
 * full width even when the measured text is narrower.
 */
namespace Zenranix.Modeler.WebUI.Forms.Widgets.Titles
{
    using System.Drawing;
    using Zenranix.Modeler.Common;
    using Zenranix.Modeler.FormEditorControls;
    using Zenranix.Modeler.FormEditorControls.Captions;
    using Zenranix.Modeler.UIFramework;
    using Zenranix.Modeler.Utility;
    using Zenranix.Modeler.WebUI.Forms.Documents.Pages;
    using Zenranix.Modeler.WebUI.Forms.Elements;
    using Zenranix.Modeler.WebUI.Forms.Common;
    using StyleSheet = Zenranix.Modeler.Theming.StyleSheet;

    internal class TitleView : ConditionallyVisibleWidgetView<Title>, IViewWithCaption
    {
        private const int PADDING = 2;

        private class TitleCaption : EditableCaption<TitleView>
        {
            private readonly TitleView titleView;
            private readonly int fullWidth;

            public TitleCaption(TitleView titleView, int fullWidth)
                : base(titleView)
            {
                this.titleView = titleView;
                this.fullWidth = fullWidth;
            }

            public override Rectangle CaptionRectangle
            {
                get
                {
                    // With an inner rectangle at (10,20) of height 30 and a full width of 200,
                    // Inflate(-2,-2) gives (12,22,196,26).
                    var result = new Rectangle(this.View.InnerRectangle.X, this.View.InnerRectangle.Y, this.fullWidth, this.View.InnerRectangle.Height);
                    result.Inflate(-PADDING, -PADDING);
                    return result;
                }
            }

            public override string CaptionText
            {
                // An empty title shows a placeholder, while EditableCaptionText keeps the raw
                // title.
                get { return this.titleView.Title == "" ? "(Empty caption)" : this.titleView.Title; }
            }

            public override bool IsCaptionEditable
            {
                // In-place editing is switched off even though EditableCaptionText has a setter.
                get { return false; }
            }

            public override string EditableCaptionText
            {
                get { return this.titleView.Title; }
                set { this.titleView.Title = value; }
            }

            public override Font CaptionFont
            {
                get { return StyleSheet.titleFont; }
            }
        }

        private int fullWidth;

        public TitleView(IFormsContainerView container, Title widget)
            : base(container, widget)
        {
        }

        private string Title
        {
            get
            {
                PageView formView = this.GetPageView();
                // With no enclosing page the getter shows "[Page title]" and the setter does
                // nothing.
                return (formView == null) ? "[Page title]" : formView.Form.Title;
            }
            set
            {
                PageView formView = this.GetPageView();
                if (formView != null)
                {
                    // The new text goes into the current language of the page's TitleText.
                    formView.Form.TitleText.CurrentText = value;
                }
            }
        }

        protected override IDocumentObjectForm GetPropertiesFormObject()
        {
            return new TitleForm(this);
        }

        protected override Size CalculateContentSize(Graphics graphics, int maxWidth)
        {
            this.fullWidth = maxWidth;

            var size = graphics.MeasureString(this.Caption.CaptionText, this.Caption.CaptionFont).Ceiling();
            // The padding is added on both sides and the width is capped. Text measuring 50x15
            // with maxWidth 40 gives (40,19).
            return new Size(System.Math.Min(maxWidth, size.Width + PADDING * 2), size.Height + PADDING * 2);
        }

        public IEditableCaption Caption
        {
            // fullWidth stays zero until CalculateContentSize has run.
            get { return new TitleCaption(this, this.fullWidth); }
        }
    }
}
