/*
 * Draws a vertical split pane in the form editor as two columns whose widths are weighted by the
 * splitter position, with a vertical split line at the first column's right edge.
 */
using System.Drawing;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.ViewHelpers;
using StyleSheet = Zenranix.Modeler.Theming.StyleSheet;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.LayoutWidgets.SplitPanes
{
    class VerticalSplitPaneView : SplitPaneView<VerticalSplitPane>
    {
        MaybeWidgetViewHelper firstView;

        public VerticalSplitPaneView(IFormsContainerView container, VerticalSplitPane widget) : base(container, widget)
        {
        }

        protected override IDocumentObjectForm GetPropertiesFormObject()
        {
            return new VerticalSplitPaneForm(this);
        }

        /// <summary>
        /// Runs from the SplitPaneView constructor before this constructor's body, so firstView is
        /// set here for Paint. Position 30 yields column weights 30 and 70, and both helpers share
        /// index by reference.
        /// </summary>
        protected override IViewHelper CreateViewHelper()
        {
            int index = 0;
            this.firstView = CreateFirstView(ref index);

            return
                new ColumnViewHelper(
                    new ViewHelperAndWeight(
                        new QualifiedLength(Element.Position, UnitEnum.Weight), firstView),
                    new ViewHelperAndWeight(
                        new QualifiedLength(100 - Element.Position, UnitEnum.Weight), CreateSecondView(ref index)));
        }

        public override void Paint(Graphics graphics)
        {
            base.Paint(graphics);
            // Drawn after base.Paint so the line lies over the regions and the border.
            graphics.DrawLine(StyleSheet.splitPaneSplitPen,
                firstView.Rectangle.Right, InnerRectangle.Top,
                firstView.Rectangle.Right, InnerRectangle.Bottom);
        }
    }
}
