/*
 * Represents a dynamic-text plugin widget in the form editor as a multiline caption rendered from
 * the widget's caption client template. The view takes the full available width, and its height is
 * the caption's height plus padding. It opens DynamicTextPluginWidgetForm as its properties form.
 * The nested caption class reads the widget's renderMode on every font lookup, so a mode changed
 * in the form changes the rendered text style.
 */
using System;
using System.Drawing;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.FormEditorControls;
using Zenranix.Modeler.FormEditorControls.Captions;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.Widgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.Texts;
using Zenranix.Modeler.WebUI.PluginWidgets.PropertyValues;
using StyleSheet = Zenranix.Modeler.Theming.StyleSheet;

namespace Zenranix.Modeler.WebUI.PluginWidgets.CoreWidgets
{
    public class DynamicTextPluginWidgetView : ConditionallyVisibleWidgetView<PluginWidget>, ITextView
    {
        private const int PADDING = 2;
        private readonly DynamicTextCaption caption;

        public DynamicTextPluginWidgetView(IFormsContainerView container, PluginWidget widget) : base(container, widget)
        {
            caption = new DynamicTextCaption(this);
        }

        protected override Common.IDocumentObjectForm GetPropertiesFormObject()
        {
            return new DynamicTextPluginWidgetForm(this);
        }

        protected override Size CalculateContentSize(Graphics graphics, int maxWidth)
        {
            // Padding is applied on both sides: with maxWidth 200 the caption is measured 196
            // wide, and a 30-pixel-tall caption gives a content height of 34.
            Size captionSize = caption.CalculateSize(graphics, maxWidth - PADDING * 2);
            return new Size(maxWidth, captionSize.Height + PADDING * 2);
        }

        public IEditableCaption Caption => caption;

        public override string GetDescription(bool includeName, bool lower, bool includeContainer)
        {
            return Element.GetDescription(includeName, lower, includeContainer);
        }

        private class DynamicTextCaption : ClientTemplateCaption<DynamicTextPluginWidgetView>
        {
            public DynamicTextCaption(DynamicTextPluginWidgetView dynamicTextView) : base(dynamicTextView)
            {
            }

            public override bool CaptionMultiline => true;

            public override Rectangle CaptionRectangle
            {
                get
                {
                    Rectangle rect = View.InnerRectangle;
                    // Shrinks the rectangle by 2 on each side, the same amount as PADDING, so the
                    // drawn caption matches the area that was measured.
                    rect.Inflate(-2, -2);
                    return rect;
                }
            }

            public override Font CaptionFont
            {
                get
                {
                    // Text and paragraph share the normal stylesheet font, h1 uses the title font,
                    // and h2 to h6 step bold Verdana down from 12 to 8 points.
                    switch (View.Element.GetPropertyValue<EnumValue>("renderMode").Value)
                    {
                        case "text":
                        case "paragraph":
                            return StyleSheet.normalFont;

                        case "h1":
                            return StyleSheet.titleFont;

                        case "h2":
                            return new Font("Verdana", 12f, FontStyle.Bold);

                        case "h3":
                            return new Font("Verdana", 11f, FontStyle.Bold);

                        case "h4":
                            return new Font("Verdana", 10f, FontStyle.Bold);

                        case "h5":
                            return new Font("Verdana", 9f, FontStyle.Bold);

                        case "h6":
                            return new Font("Verdana", 8f, FontStyle.Bold);

                        // Any renderMode key not listed here makes the font lookup throw.
                        default:
                            throw new ArgumentOutOfRangeException();
                    }
                }
            }

            protected override ClientTemplate ClientTemplate => View.Element.GetPropertyValue<DynamicTextValue>("caption").Value;
        }
    }
}
