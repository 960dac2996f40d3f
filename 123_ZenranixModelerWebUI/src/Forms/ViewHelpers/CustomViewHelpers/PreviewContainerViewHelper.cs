using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.ViewHelpers;
using Zenranix.Modeler.WebUI.WidgetPackages;

namespace Zenranix.Modeler.WebUI.Forms.ViewHelpers.CustomViewHelpers {
    /// <summary>
    /// Stacks its children vertically, each given the full content width.
    /// </summary>
    class PreviewContainerViewHelper : PreviewContainerViewHelperBase {

        internal PreviewContainerViewHelper(ContainerPreviewDefinition props, IReadOnlyList<IDynamicViewHelper> children) : base(props, children) { }

        protected override int? GetPreferredContentWidth(Graphics graphics) {
            // Returns null if any child has no preferred width, or if there are no children.
            if (!children.Any() || children.Any(c => c.GetPreferredWidth(graphics) == null)) {
                return null;
            }
            return children.Max(c => c.GetPreferredWidth(graphics));
        }

        protected override int GetMinimumContentWidth(Graphics graphics) {
            // With no children, the minimum width is zero.
            if (!children.Any()) {
                return 0;
            }
            return children.Max(c => c.GetMinimumWidth(graphics));
        }

        protected override void SetContentLocation(Graphics g, Point startLocation) {
            var x = startLocation.X;
            var y = startLocation.Y;
            for (var i = 0; i < children.Count; i++) {
                var size = childSizes[i];
                // The translation is applied once per child and restored afterwards, so offsets do
                // not pile up on the Graphics object.
                var state = g.Save();
                g.TranslateTransform(x, y);
                children[i].SetLocation(g, new Point(x, y));
                g.Restore(state);
                y += size.Height;
            }
        }

        protected override void CalculateContentSize(Graphics graphics, int maxWidth) {
            width = 0;
            this.height = 0;
            var cw = maxWidth;

            var sizes = new Size[children.Count];
            for (var i = 0; i < children.Count; i++) {
                var child = children[i];
                child.CalculateSize(graphics, cw);

                // height accumulates child heights; childSizes records each at the full width for
                // SetContentLocation.
                this.height += child.Rectangle.Height;
                sizes[i] = new Size(cw, child.Rectangle.Height);
            }
            childSizes = sizes;
            width = maxWidth;
        }

        protected override void SetPreferredContentHeight(int preferredContentHeight) {
            var currentChildHeight = children.Sum(c => c.Rectangle.Height);
            // Only grows: when children already exceed the preferred height, nothing is resized
            // and height keeps the larger value.
            if (currentChildHeight < preferredContentHeight) {
                // Exclude the last element from calculations, it will enlarge to fit the difference
                var preferredHeight = preferredContentHeight - children.SkipLast().Sum(c => c.Rectangle.Height);
                children.LastOrDefault()?.SetPreferredHeight(preferredHeight);
            }
            this.height = Math.Max(currentChildHeight, preferredContentHeight);
        }
    }
}
