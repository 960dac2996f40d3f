/*
 * Draws a plugin widget in the form designer as an orange box with a black border, holding the
 * widget's name and version, e.g. "Chart v2". The box fills the available width and is one line of
 * the normal font high, plus padding above and below. Its properties are edited through a
 * PluginWidgetForm.
 */
using System.Drawing;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.Widgets;
using Zenranix.Common;
using StyleSheet = Zenranix.Modeler.Theming.StyleSheet;

namespace Zenranix.Modeler.WebUI.PluginWidgets
{
    [UsedImplicitly]
    public class PluginWidgetView : WidgetView<PluginWidget>
    {
        private const int PADDING = 4;

        public PluginWidgetView(IFormsContainerView container, PluginWidget widget) : base(container, widget)
        {
        }

        public override IElementType ElementType => Element.Type;

        protected override IDocumentObjectForm GetPropertiesFormObject()
        {
            return new PluginWidgetForm(this);
        }

        public override Size CalculateSizeInner(Graphics graphics, int maxWidth)
        {
            // Height is the measured line height of sample text, truncated to int, plus 4 pixels
            // above and below: a 15.6 pixel line gives 15 + 8 = 23.
            return new Size(maxWidth, (int)graphics.MeasureString("DUMMY", StyleSheet.normalFont).Height + PADDING * 2);
        }

        public override void Paint(Graphics graphics)
        {
            graphics.FillRectangle(Brushes.DarkOrange, Rectangle);
            graphics.DrawRectangle(Pens.Black, Rectangle);
            // The text rectangle is inset by PADDING on every side, so it is 8 pixels narrower and
            // 8 pixels shorter than the box.
            var adjustedRect = new Rectangle((Rectangle.X +PADDING), (Rectangle.Y +PADDING), (Rectangle.Width - PADDING *2), (Rectangle.Height - PADDING*2));
            graphics.DrawString(Element.PluginWidgetName +" v"+ Element.PluginWidgetVersion, StyleSheet.normalFont, Brushes.Black, adjustedRect);
        }
    }
}
