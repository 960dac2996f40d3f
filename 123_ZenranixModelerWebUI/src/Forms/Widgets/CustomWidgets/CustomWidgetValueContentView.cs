/*
 * Draws the layout area for the widgets held in a custom widget property value: a separator line
 * on top, then a light gray caption unless compact, then whatever the base container view paints.
 * Inserting and removing child widgets goes straight to the value's widget list through the two
 * delegates handed to the base constructor.
 */
using System;
using System.Drawing;
using System.Linq;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.ViewHelpers;
using DpiUtil = Zenranix.Modeler.Theming.DpiUtil;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.CustomWidgets
{
    internal class CustomWidgetValueContentView : WidgetContainerViewHelper
    {
        private readonly WidgetValue widgetValue;
        private readonly bool renderCompact;
        private readonly Func<LocalizableString> caption;

        /// <summary>
        /// Lays out the widgets of the value; the caption, when given, is the text shown in the
        /// area instead of the property's own caption.
        /// </summary>
        public CustomWidgetValueContentView(IFormsContainerView containerView, WidgetValue widgetValue, ref int index, bool renderCompact, Func<LocalizableString> caption = null)
            : base(containerView, widgetValue.Widgets, ref index,
                (i, w) => ElementUtil.InsertChild(widgetValue, widgetValue.Widgets, i, w),
                w => widgetValue.Widgets.Remove(w),
                renderCompact, containerWidget: widgetValue)
        {
            this.widgetValue = widgetValue;
            this.renderCompact = renderCompact;
            this.caption = caption;
        }

        public override void Paint(Graphics graphics)
        {
            // The separator runs along the top edge of the area.
            graphics.DrawLine(FormsDraw.LinePen, Rectangle.GetTopLeft(), Rectangle.GetTopRight());

            if (!renderCompact)
            {
                // Walks value, property, object, then the next container; when that is itself a
                // WidgetValue, this property sits inside an object of an outer object-list
                // property.
                var parentWidgetValue = widgetValue.Container.Container.Container as WidgetValue;
                // A given caption replaces the whole text. Otherwise the property caption is used,
                // prefixed with the outer property caption and the 1-based object position.
                // Example: outer caption "Items", object at index 0, property "Label" gives
                // "Items/1/Label".
                var text = caption != null ? caption().LocalizedValue : (parentWidgetValue != null
                        ? string.Format("{0}/{1}/", parentWidgetValue.Container.Type.Caption,
                            parentWidgetValue.Objects.IndexOf(widgetValue.Container.Container) + 1)
                        : "") + widgetValue.Container.Type.Caption;
                var stringSize = graphics.MeasureString(text, StyleSheet.DefaultFont);
                var width = stringSize.Width;
                var height = stringSize.Height;
                // With child widgets the text sits in the bottom-right corner, 3 and 4 DPI-scaled
                // pixels in; an empty area shows it centered in both directions.
                var point = widgetValue.Widgets.Any()
                    ? new PointF(Rectangle.Right - width - DpiUtil.DpiAware(3), Rectangle.Bottom - height - DpiUtil.DpiAware(4))
                    : new PointF(Rectangle.Left + Rectangle.Width/2 - width/2f, Rectangle.Top + Rectangle.Height/2 - height/2f);
                graphics.DrawString(text, StyleSheet.DefaultFont, Brushes.LightGray, point);
            }

            // Runs after the line and caption are drawn, so anything the base paints lands over
            // them.
            base.Paint(graphics);
        }

    }
}
