/*
 * Wraps a layout of child view helpers in a frame made of an optional border plus padding, then
 * draws a background and border around it. The sizing and location calls take the frame thickness
 * off both sides, hand the rest to the abstract content hooks, and then add the frame back to the
 * resulting width and height, clamped to the limit given. Paint reads the width, height and
 * location, so the sizing and SetLocation calls must run first. Child views are reached through
 * the wrapped helpers, and removals are delegated to whichever helper holds the view.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using Zenranix.Common.Util;
using Zenranix.Modeler.FormEditorControls;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.WidgetPackages;
using DpiUtil = Zenranix.Modeler.Theming.DpiUtil;

namespace Zenranix.Modeler.WebUI.Forms.ViewHelpers.CustomViewHelpers {
    internal abstract class PreviewContainerViewHelperBase : PreviewViewHelper {
        private readonly bool hasBorders;
        private readonly int borderRadius;
        internal readonly IReadOnlyList<IDynamicViewHelper> children;
        internal Size[] childSizes;
        private readonly Pen borderPen;
        private readonly Color backgroundColor;
        private readonly int padding;

        /// <summary>
        /// Returning null means the content has no preferred width, and GetPreferredWidth passes
        /// that null on unchanged.
        /// </summary>
        protected abstract int? GetPreferredContentWidth(Graphics graphics);
        protected abstract int GetMinimumContentWidth(Graphics graphics);
        /// <summary>
        /// Receives the width left inside the frame and is expected to set width and height to the
        /// content size, because CalculateSize adds the frame to both afterwards.
        /// </summary>
        protected abstract void CalculateContentSize(Graphics graphics, int maxWidth);
        protected abstract void SetPreferredContentHeight(int preferredContentHeight);
        protected abstract void SetContentLocation(Graphics g, Point startLocation);
        
        protected PreviewContainerViewHelperBase(ContainerPreviewDefinitionBase props, IReadOnlyList<IDynamicViewHelper> children) : base(props) {
            hasBorders = props.Borders;
            borderRadius = DpiUtil.DpiAware(props.BorderRadius);
            backgroundColor = ParseColor(props.BackgroundColor);
            padding = DpiUtil.DpiAware(props.Padding);
            var borderWidth = props.BorderWidth;
            // Inset alignment keeps the stroke inside the rectangle, so the border stays within
            // the width and height that were calculated.
            borderPen = new Pen(FormsDraw.LinePen.Brush, borderWidth)
            {
                Alignment = PenAlignment.Inset
            };
            this.children = children;
        }

        public override int? GetPreferredWidth(Graphics graphics) {
            var contentWidth = GetPreferredContentWidth(graphics);
            // Factor 2 covers the frame on both the left and the right.
            var borderWidth = GetOffset(2);
            if (contentWidth == null) {
                return null;
            }
            return contentWidth.Value + borderWidth;
        }

        public override int GetMinimumWidth(Graphics graphics) {
            return GetMinimumContentWidth(graphics) + GetOffset(2);
        }

        public override void CalculateSize(Graphics g, int maxWidth) {
            // Clamped at 0 so a maxWidth narrower than the frame never passes a negative width.
            // Example: border 1 and padding 4 give an offset of 5, so maxWidth 100 leaves 90 for
            // the content.
            CalculateContentSize(g, Math.Max(0, maxWidth - GetOffset(2)));
            // The frame is added to the content width, but the total never exceeds maxWidth.
            width = Math.Min(width + GetOffset(2), maxWidth);
            // height holds the content height here, so the frame is added for the full height.
            this.height += GetOffset(2);
        }

        public override void SetPreferredHeight(int preferredHeight) {
            // Works the same way as the width: the frame is removed before delegating, added back
            // afterwards, and the result is capped at preferredHeight.
            SetPreferredContentHeight(Math.Max(0, preferredHeight - GetOffset(2)));
            this.height = Math.Min(this.height + GetOffset(2), preferredHeight);
        }

        public override void SetLocation(Graphics g, Point _location) {
            base.SetLocation(g, _location);

            // Content starts one border-plus-padding offset in from the top-left corner.
            var contentLocation = new Point(_location.X + GetOffset(), _location.Y + GetOffset());
            SetContentLocation(g, contentLocation);
        }

        private int GetOffset(float factor = 1) {
            // The border width counts only when borders are enabled. Example: border 1 and padding
            // 4 give 5 for one side and 10 for both sides.
            return (int) Math.Ceiling(factor * ((hasBorders ? borderPen.Width : 0) + padding));
        }

        public override void Paint(Graphics g) {
            // The background is inset by both the border and the padding, so the padding strip is
            // left unfilled.
            var bgRect = new Rectangle(location.X + GetOffset(), location.Y + GetOffset(), Math.Max(0, width - GetOffset(2)), Math.Max(0, this.height - GetOffset(2)));
            DrawBackground(g, bgRect);

            // Children are painted after the background so they appear above it, and the border is
            // drawn last so it sits on top of both.
            children.ForEach(c => { c.Paint(g); });

            var rect = new Rectangle(location.X, location.Y, width, this.height);
            DrawBorders(g, rect);
        }

        private void DrawBorders(Graphics g, Rectangle rect) {
            if (!hasBorders) {
                return;
            }
            if (borderRadius == 0) {
                g.DrawRectangle(borderPen, rect);
            } else {
                GraphicsUtil.DrawRoundedRectangle(g, borderPen, rect, borderRadius);
            }
        }

        private void DrawBackground(Graphics g, Rectangle rect) {
            // An Empty color skips the fill completely.
            if (backgroundColor == Color.Empty) {
                return;
            }
            var backgroundBrush = new SolidBrush(backgroundColor);
            if (borderRadius == 0) {
                g.FillRectangle(backgroundBrush, rect);
            } else {
                GraphicsUtil.FillRoundedRectangle(g, backgroundBrush, rect, borderRadius);
            }
        }

        public override IEnumerable<IView> GetChildren() {
            // Flattens the tree, returning the children's own views rather than the helper
            // objects.
            return children.SelectMany(c => c.GetChildren());
        }

        public override IView RemoveChild(IMoveableView childView) {
            // The first helper that contains the view performs the removal; if no helper contains
            // it, an InvalidOperationException is thrown.
            if (children.Any(c => c.GetChildren().Contains(childView))) {
                return children.First(c => c.GetChildren().Contains(childView)).RemoveChild(childView);    
            }
            throw new InvalidOperationException();
        }

    }
}
