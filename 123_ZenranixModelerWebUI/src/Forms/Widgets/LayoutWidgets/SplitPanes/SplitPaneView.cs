/*
 * Base canvas view for both split pane kinds. The constructor asks the subclass for one layout
 * helper holding two MaybeWidgetViewHelpers, each bound by getter and setter to a child slot of
 * the pane. The view then delegates sizing, placement, preferred height, its child list, deletion
 * and painting to that helper. Subclasses choose rows or columns and draw the split line.
 */
using System.Collections.Generic;
using System.Drawing;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.FormEditorControls;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.ViewHelpers;
using StyleSheet = Zenranix.Modeler.Theming.StyleSheet;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.LayoutWidgets.SplitPanes
{
    abstract class SplitPaneView<TSplitPane> : OutlinedWidgetView<TSplitPane>, IFormsContainerView
        where TSplitPane : SplitPane
    {
        private const int PADDING = 5;
        private const int DROPZONE_HEIGHT = 40;

        private readonly IViewHelper viewHelper;

        protected SplitPaneView(IFormsContainerView container, TSplitPane widget) : base(container, widget)
        {
            // CreateViewHelper runs before any subclass constructor body, so overrides may use
            // only state set during the call itself.
            viewHelper = CreateViewHelper();
        }

        protected abstract IViewHelper CreateViewHelper();

        protected MaybeWidgetViewHelper CreateFirstView(ref int index)
        {
            // The pointer lets the helper read and replace FirstWidget on the model; the same
            // index is shared by reference between both helpers.
            return new MaybeWidgetViewHelper(this, PointerUtil.New(() => Element.FirstWidget, w => Element.FirstWidget = w),
                ref index, RenderCompact, PADDING, DROPZONE_HEIGHT);
        }

        protected MaybeWidgetViewHelper CreateSecondView(ref int index)
        {
            return new MaybeWidgetViewHelper(this, PointerUtil.New(() => Element.SecondWidget, w => Element.SecondWidget = w),
                ref index, RenderCompact, PADDING, DROPZONE_HEIGHT);
        }

        protected override Size CalculateContentSize(Graphics graphics, int maxWidth)
        {
            viewHelper.CalculateSize(graphics, maxWidth);
            return viewHelper.Rectangle.Size;

        }

        public override void SetPreferredHeight(int preferredHeight)
        {
            viewHelper.SetPreferredHeight(preferredHeight);
            // Height takes whatever the helper settled on, which need not equal the requested
            // height.
            Height = viewHelper.Rectangle.Height;
        }

        protected override void SetContentLocation(Graphics graphics, Point location)
        {
            viewHelper.SetLocation(graphics, location);
        }

        public IEnumerable<IView> GetChildren(bool onlyVisible)
        {
            return viewHelper.GetChildren();
        }

        public IView DeleteChild(IMoveableView childView)
        {
            return viewHelper.RemoveChild(childView);
        }

        public override void Paint(Graphics graphics)
        {
            // Paints the base outline first, then the regions, then the inner border on top;
            // subclasses draw their split line after this.
            base.Paint(graphics);
            viewHelper.Paint(graphics);
            graphics.DrawRectangle(StyleSheet.splitPaneBorderPen, InnerRectangle);
        }
    }
}
