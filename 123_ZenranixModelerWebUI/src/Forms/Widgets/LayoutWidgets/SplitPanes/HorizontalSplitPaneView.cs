/*
 * Draws a horizontal split pane in the form editor as two rows, one above the other, with heights
 * weighted by the splitter position and a split line under the first row.
 */
using System.Drawing;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.ViewHelpers;
using StyleSheet = Zenranix.Modeler.Theming.StyleSheet;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.LayoutWidgets.SplitPanes
{
    class HorizontalSplitPaneView : SplitPaneView<HorizontalSplitPane>
    {
        MaybeWidgetViewHelper firstView;

        public HorizontalSplitPaneView(IFormsContainerView container, HorizontalSplitPane widget) : base(container, widget)
        {
        }

        protected override IDocumentObjectForm GetPropertiesFormObject()
        {
            return new HorizontalSplitPaneForm(this);
        }

        /// <summary>
        /// Called from the SplitPaneView constructor before this class's constructor body runs, so
        /// firstView is assigned here for Paint to use. With Position 30 the rows get weights 30
        /// and 70, and index is passed by reference so the second helper continues from the first.
        /// </summary>
        protected override IViewHelper CreateViewHelper()
        {
            int index = 0;
            this.firstView = CreateFirstView(ref index);

            return
                new RowViewHelper(
                    new ViewHelperAndWeight(
                        new QualifiedLength(Element.Position, UnitEnum.Weight), firstView),
                    new ViewHelperAndWeight(
                        new QualifiedLength(100 - Element.Position, UnitEnum.Weight), CreateSecondView(ref index)));
        }

        public override void Paint(Graphics graphics)
        {
            base.Paint(graphics);

            graphics.DrawLine(StyleSheet.splitPaneSplitPen,
                InnerRectangle.Left, firstView.Rectangle.Bottom,
                InnerRectangle.Right, firstView.Rectangle.Bottom);
        }
    }
}
