/*
 * Base view for widgets that carry a label, splitting the inner rectangle into a caption area and
 * a control area. The label sits above the control, or to its left when any containing data view
 * renders horizontally. CalculateContentSize sizes the caption first and then asks the subclass's
 * CalculateControlSize to fill the width left over, and ControlRectangle tells subclasses where to
 * draw. The in-place editing state is kept in the form view's ViewState under a per-element key,
 * and changing it forces a rebuild so that space for the label is laid out again.
 */
using System;
using Zenranix.Modeler.FormEditorControls;
using Zenranix.Modeler.FormEditorControls.Captions;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Documents.Bases;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataViews;
using System.Drawing;
using System.Linq;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.WebUI.Forms.Widgets
{
    public abstract class LabeledWidgetView<TWidget> : ConditionallyEditableWidgetView<TWidget>, IViewWithCaption where TWidget : LabeledWidget
    {
        private const int LABEL_PADDING = 2;
        private const int VERTICAL_LABEL_MARGIN_BOTTOM = 2;
        private const int HORIZONTAL_LABEL_MARGIN_RIGHT = 15;

        private const string IS_CHANGING_CAPTION = "IS_CHANGING_CAPTION";

        private readonly LabelCaption labelCaption;
        /// <summary>
        /// Fixed at construction, so a data view that later changes orientation is only reflected
        /// when this view is recreated.
        /// </summary>
        private readonly bool renderHorizontal;

        protected abstract Size CalculateControlSize(Graphics graphics, int maxWidth);

        protected LabeledWidgetView(IFormsContainerView container, TWidget widget)
            : base(container, widget)
        {
            // The first containing data view that renders horizontally supplies the label width;
            // when there is none the label goes on top and the width is 0.
            var containingDataView = this.GetContainingViews<DataViewView>().FirstOrDefault(view => view.Element.RenderHorizontal);
            renderHorizontal = containingDataView != null;
            labelCaption = new LabelCaption(this, renderHorizontal,
                containingDataView.Apply(v => v.Element.LabelWidth, 0));
        }

        private bool IsCaptionBeingEdited
        {
            // A missing or non-bool entry reads as false.
            get { return this.GetFormView().ViewState.Get(Element, IS_CHANGING_CAPTION) as bool? ?? false; }
            set
            {
                var view = this.GetFormView();
                view.ViewState.Store(Element, IS_CHANGING_CAPTION, value);
                // The rebuild makes the layout re-run with or without label space.
                view.RaiseRebuildContentsPlease();
            }
        }

        protected Rectangle ControlRectangle
        {
            get
            {
                var result = new Rectangle(InnerRectangle.X, InnerRectangle.Y, InnerRectangle.Width, InnerRectangle.Height);
                // Label space is kept while the caption is being edited even if ShowLabel is off,
                // so the editor has room.
                if (Element.ShowLabel || IsCaptionBeingEdited)
                {
                    if (renderHorizontal)
                    {
                        result.X = InnerRectangle.X + Caption.CaptionRectangle.Width + HORIZONTAL_LABEL_MARGIN_RIGHT;
                        result.Width = InnerRectangle.Width - Caption.CaptionRectangle.Width - HORIZONTAL_LABEL_MARGIN_RIGHT;
                    }
                    else
                    {
                        // CaptionRectangle is inflated by -2, so its height is the font height;
                        // adding both paddings and the bottom margin matches CalculateContentSize.
                        // For example, a font height of 15 puts the control 21 pixels down.
                        result.Y = InnerRectangle.Y + Caption.CaptionRectangle.Height + 2 * LABEL_PADDING + VERTICAL_LABEL_MARGIN_BOTTOM;
                        result.Height = InnerRectangle.Height - Caption.CaptionRectangle.Height - 2 * LABEL_PADDING - VERTICAL_LABEL_MARGIN_BOTTOM;
                    }
                }
                return result;
            }
        }

        protected sealed override Size CalculateContentSize(Graphics graphics, int maxWidth)
        {
            var captionSize = labelCaption.CalculateSize(graphics, maxWidth);
            // A horizontal layout leaves the control the width minus the caption width and the
            // 15-pixel margin.
            var controlMaxWidth = maxWidth - (renderHorizontal ? captionSize.Width + HORIZONTAL_LABEL_MARGIN_RIGHT : 0);
            var controlHeight = CalculateControlSize(graphics, controlMaxWidth).Height;
            int height;
            // Side by side, the taller of the two wins; stacked, the caption and margin are added
            // only when a label is shown or being edited. For example, a control 20 high under a
            // caption 19 high gives 41.
            if (renderHorizontal)
                height = Math.Max(controlHeight, captionSize.Height);
            else
                height = (Element.ShowLabel || IsCaptionBeingEdited)
                             ? controlHeight + captionSize.Height + VERTICAL_LABEL_MARGIN_BOTTOM
                             : controlHeight;
            return new Size(maxWidth, height);
        }

        public IEditableCaption Caption
        {
            get { return labelCaption; }
        }

        private class LabelCaption : EditableCaption<LabeledWidgetView<TWidget>>
        {
            private readonly bool renderHorizontal;
            private readonly int labelWidth;

            /// <summary>
            /// Cached by CalculateSize and used by the vertical CaptionRectangle, so sizing must
            /// come before any use of the rectangle.
            /// </summary>
            Size size;

            public LabelCaption(LabeledWidgetView<TWidget> elementView, bool renderHorizontal, int labelWidth)
                : base(elementView)
            {
                this.renderHorizontal = renderHorizontal;
                this.labelWidth = labelWidth;
            }

            public override string CaptionText
            {
                // Shows empty text while an edit is in progress, while the editor still reads the
                // real label.
                get { return View.IsCaptionBeingEdited ? "" : View.Element.Label; }
            }

            public override string EditableCaptionText
            {
                get { return View.Element.Label; }
                // Editing the text also turns ShowLabel on, and both changes form one undo step.
                set { UndoManager.PropDo(View.Element, "label", () => { View.Element.ShowLabel = true; View.Element.Label = value; }); }
            }

            public override Rectangle CaptionRectangle
            {
                get
                {
                    var result = new Rectangle(View.InnerRectangle.X, View.InnerRectangle.Y, 0, 0);

                    if (renderHorizontal)
                    {
                        // labelWidth counts twelfths of the inner width: 240 wide with labelWidth
                        // 3 gives 60, which becomes 56 after the padding inflate.
                        result.Width = View.InnerRectangle.Width * labelWidth / 12;
                        result.Height = View.InnerRectangle.Height;
                    }
                    else
                    {
                        result.Width = size.Width;
                        result.Height = size.Height;
                    }

                    result.Inflate(-LABEL_PADDING, -LABEL_PADDING);
                    return result;
                }
            }

            public Size CalculateSize(Graphics graphics, int maxWidth)
            {
                var labelHeight = (int)System.Math.Ceiling(CaptionFont.GetHeight(graphics));
                // The division comes first, so with maxWidth 250 and labelWidth 3 the result is 20
                // * 3 = 60; the height is the font height rounded up plus both paddings.
                size = new Size(renderHorizontal ? maxWidth / 12 * labelWidth :
                    maxWidth, labelHeight + 2 * LABEL_PADDING);
                return size;
            }

            public override ContentAlignment CaptionAlignment
            {
                get
                {
                    // Right-aligned when the label is beside the control, and left-aligned when it
                    // is above.
                    return renderHorizontal ? ContentAlignment.TopRight : ContentAlignment.TopLeft;
                }
            }

            public override void OnStartEditing()
            {
                // Starting or stopping an edit writes the view state, which triggers a rebuild.
                View.IsCaptionBeingEdited = true;
            }

            public override void OnStopEditing()
            {
                View.IsCaptionBeingEdited = false;
            }
        }
    }
}
