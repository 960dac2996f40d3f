/*
 * Stacks two view helpers vertically. Both are sized to the same width, and the bottom one is
 * placed directly under the top one. Extra height goes first to the chosen view and then to the
 * other.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Zenranix.Modeler.FormEditorControls;

namespace Zenranix.Modeler.WebUI.Forms.ViewHelpers {
    internal sealed class TopBottomViewHelper : IViewHelper {
        private readonly IViewHelper topView;
        private readonly IViewHelper bottomView;
        private readonly bool enlargeTopFirst;

        public TopBottomViewHelper(IViewHelper topView, IViewHelper bottomView, bool enlargeTopFirst = true) {
            this.topView = topView;
            this.bottomView = bottomView;
            this.enlargeTopFirst = enlargeTopFirst;
        }

        public void CalculateSize(Graphics graphics, int maxWidth) {
            topView.CalculateSize(graphics, maxWidth);
            bottomView.CalculateSize(graphics, maxWidth);
        }

        public void SetPreferredHeight(int preferredHeight) {
            var firstSizeableChild = enlargeTopFirst ? topView : bottomView;
            var secondSizableChild = enlargeTopFirst ? bottomView : topView;

            // Each view is offered the preferred height minus the other's current height. Example:
            // preferred 100, top 30, bottom 20, enlargeTopFirst: top is offered 80. If top grows
            // to 80, bottom is offered 20; if top stays at 30, bottom is offered 70.
            firstSizeableChild.SetPreferredHeight(preferredHeight - secondSizableChild.Rectangle.Height);
            secondSizableChild.SetPreferredHeight(preferredHeight - firstSizeableChild.Rectangle.Height);
        }

        public Rectangle Rectangle {
            get {
                // The origin comes from the top view, and the height is the sum of both heights,
                // which holds because SetLocation puts the bottom view right under the top one.
                return new Rectangle(topView.Rectangle.Left, topView.Rectangle.Top, Math.Max(topView.Rectangle.Width, bottomView.Rectangle.Width), topView.Rectangle.Height + bottomView.Rectangle.Height);
            }
        }

        public void SetLocation(Graphics graphics, Point location) {
            topView.SetLocation(graphics, location);
            bottomView.SetLocation(graphics, new Point(topView.Rectangle.Left, topView.Rectangle.Bottom));
        }

        public IEnumerable<IView> GetChildren() {
            return topView.GetChildren().Concat(bottomView.GetChildren());
        }

        public IView RemoveChild(IMoveableView childView) {
            // A child that is not found under the top view is passed to the bottom view without a
            // further check.
            return topView.GetChildren().Contains(childView) ? topView.RemoveChild(childView) : bottomView.RemoveChild(childView);
        }

        public void Paint(Graphics graphics) {
            topView.Paint(graphics);
            bottomView.Paint(graphics);
        }
    }
}
