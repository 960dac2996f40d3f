/*
 * Draws the editor preview of a radio button group. The constructor picks the buttons once from
 * the attribute type: two for a boolean, one per enumeration value, and a single empty button for
 * any other type or an enumeration without values, so the list is never empty.
 * CalculateControlSize places each button and the caption relative to the control's top-left
 * corner and stores those rectangles. Paint then shifts them by ControlRectangle, so layout has to
 * run before painting.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Util;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.AttributeWidgets.RadioButtonGroups
{
    internal class RadioButtonGroupView : InputWidgetView<RadioButtonGroup>
    {
        private const int RADIO_BUTTON_MARGIN = 8;
        private const int DESCRIPTION_PADDING = 3;
        private const int DESCRIPTION_MARGIN = 5;

        /// <summary>
        /// Fixed at construction and never empty, which the First and Last calls in
        /// CalculateLabelPosition depend on.
        /// </summary>
        private readonly IEnumerable<RadioButtonView> radioButtonViews;
        /// <summary>
        /// Caption area relative to the control origin, written during layout and read by Paint.
        /// </summary>
        private Rectangle relativeLabelRectangle;

        public RadioButtonGroupView(IFormsContainerView container, RadioButtonGroup widget)
            : base(container, widget)
        {
            switch (Element.AttributeType)
            {
                case BooleanAttributeType _: radioButtonViews = CreateBoolViews(); break;
                case EnumerationAttributeType enumType: radioButtonViews = CreateEnumViews(enumType); break;
                default: radioButtonViews = CreateEmptyViews(); break;
            }
        }

        protected override IDocumentObjectForm GetPropertiesFormObject()
        {
            return new RadioButtonGroupForm(this);
        }

        protected override Size CalculateControlSize(Graphics graphics, int maxWidth)
        {
            base.Paint(graphics);

            var topMargin = 0;
            var leftMargin = 0;

            var textSize = FormsDraw.ComputeInputWidgetCaptionSize(graphics, Element.AttributePath);
            // In vertical mode the caption sits beside the first button, so that button loses the
            // caption width plus the margin: with maxWidth 200 and a caption 60 wide, it gets 135.
            var firstButtonMaxWidth = Element.RenderHorizontal ? maxWidth : maxWidth - textSize.Width - DESCRIPTION_MARGIN;

            radioButtonViews.ForEach((view, i) =>
            {
                var size = view.CalculateSize(graphics, i == 0 ? firstButtonMaxWidth : maxWidth);

                // A button that does not fit starts a new row at x 0, one button height lower. For
                // example, with maxWidth 100 and buttons 40 wide, they go at x 0 and x 48, and the
                // third (96 + 40 > 100) wraps.
                if (leftMargin + size.Width > maxWidth)
                {
                    leftMargin = 0;
                    topMargin += size.Height;
                }

                view.RelativeRectangle = new Rectangle(leftMargin, topMargin, size.Width, size.Height);

                if (Element.RenderHorizontal)
                    leftMargin += size.Width + RADIO_BUTTON_MARGIN;
                else
                    topMargin += size.Height;
            });

            relativeLabelRectangle = CalculateLabelPosition(textSize, maxWidth);

            // Horizontal height ends at the bottom of the caption, which follows the last button;
            // vertical height is the stacked button heights.
            return new Size(maxWidth, Element.RenderHorizontal ? relativeLabelRectangle.Y + relativeLabelRectangle.Height : topMargin);
        }

        private Rectangle CalculateLabelPosition(Size textSize, int maxWidth)
        {
            int labelX;
            Rectangle lastRbRect;
            bool putLabelOnNewLine;

            if (Element.RenderHorizontal)
            {
                lastRbRect = radioButtonViews.Last().RelativeRectangle;
                labelX = lastRbRect.X + lastRbRect.Width + DESCRIPTION_MARGIN;

                // The caption goes right of the last button, with its width capped at maxWidth for
                // the test. For example, a last button at x 50 and 40 wide gives labelX 95, and a
                // caption 30 wide with maxWidth 120 overflows (125), so it drops below at x 0.
                putLabelOnNewLine = labelX + System.Math.Min(textSize.Width, maxWidth) > maxWidth;
                return new Rectangle(putLabelOnNewLine ? 0 : labelX,
                    lastRbRect.Y + (putLabelOnNewLine ? lastRbRect.Height : 0), maxWidth, lastRbRect.Height);
            }

            // Vertical mode puts the caption on the first row beside the first button and gives it
            // the remaining width.
            var firstRbRect = radioButtonViews.First().RelativeRectangle;
            labelX = firstRbRect.Width + DESCRIPTION_MARGIN;
            return new Rectangle(labelX, 0, maxWidth - labelX, firstRbRect.Height);
        }

        public override void Paint(Graphics graphics)
        {
            base.Paint(graphics);

            radioButtonViews.ForEach(
                (view) => view.DrawRadioButton(graphics, ControlRectangle.X, ControlRectangle.Y));

            // Rectangle is a struct, so offsetting this copy to absolute coordinates leaves the
            // stored layout unchanged; it is then shrunk by 3 at top and bottom.
            var caption = relativeLabelRectangle;
            caption.Offset(ControlRectangle.X, ControlRectangle.Y);
            caption.Inflate(0, -DESCRIPTION_PADDING);

            FormsDraw.DrawInputWidgetCaption(graphics, caption, Element.AttributePath);
        }

        private bool IsEditable()
        {
            // Buttons look editable unless editing is set to Never; this is read when the buttons
            // are created.
            return Element.Editable != ConditionSettings.EditableEnum.Never;
        }

        private IEnumerable<RadioButtonView> CreateEmptyViews()
        {
            return new[] { new RadioButtonView("", IsEditable()) };
        }

        private IEnumerable<RadioButtonView> CreateBoolViews()
        {
            // Captions are read once here, at construction.
            return new[]
            {
                new RadioButtonView(Element.TrueCaptionText.CurrentText, IsEditable()), 
                new RadioButtonView(Element.FalseCaptionText.CurrentText, IsEditable())
            };
        }

        private IEnumerable<RadioButtonView> CreateEnumViews(EnumerationAttributeType enumType)
        {
            var result = enumType.GetEnumerationValues();

            return result.Any()
                ? result.Select(value => new RadioButtonView(value.Caption, IsEditable())).ToArray()
                : CreateEmptyViews();
        }
    }
}
