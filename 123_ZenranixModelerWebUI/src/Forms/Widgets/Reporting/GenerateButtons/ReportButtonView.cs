/*
 * Draws a report button on the design surface and measures it. Painting and sizing both build the
 * same ButtonConfig from the current caption, so the measured size matches what is drawn.
 */
using System.Drawing;
using Zenranix.Common;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Core.View.FormRegistry;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.ConditionSettings;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.Reporting.GenerateButtons
{
    [UsedImplicitly]
    internal class ReportButtonView : WidgetView<ReportButton>
    {
        public ReportButtonView(IFormsContainerView container, ReportButton widget) : base(container, widget)
        {
        }

        public override void Paint(Graphics graphics)
        {
            FormsDraw.DrawButton(graphics, Rectangle, GetButtonConfig());
        }

        /// <summary>
        /// A new config is built on every call, so a caption edit shows up at the next paint or
        /// measure without any cached state.
        /// </summary>
        private ButtonConfig GetButtonConfig()
        {
            return new ButtonConfig { Text = Element.Caption };
        }

        public override Size CalculateSizeInner(Graphics graphics, int maxWidth)
        {
            var size = FormsDraw.ComputeButtonSize(graphics, GetButtonConfig());
            // Only the width is clamped. For example, a button measured at 120 wide with maxWidth
            // 80 gets width 80 and keeps its measured height.
            return new Size(System.Math.Min(size.Width, maxWidth), size.Height);
        }
    }
}
