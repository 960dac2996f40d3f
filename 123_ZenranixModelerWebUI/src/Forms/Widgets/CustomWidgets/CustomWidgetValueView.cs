using System;
using System.Collections.Generic;
using System.Drawing;
using Zenranix.Modeler.FormEditorControls;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.ViewHelpers;
using Zenranix.Modeler.WebUI.Forms.ViewHelpers.CustomViewHelpers;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.CustomWidgets
{
    /// <summary>
    /// The view of a widgets property of a custom widget: the area its child widgets are laid out
    /// and dropped in (a CustomWidgetValueContentView), with the caption shown in it. The view is
    /// the container view of the child widgets' views.
    /// </summary>
    public class CustomWidgetValueView : FormsElementView<WidgetValue>, ICanGrowVertically, IDeterminesHeight, IFormsContainerView
    {
        private readonly CustomWidgetValueContentView contentViewHelper;

        /// <summary>
        /// index is shared across the value views of one widget and advanced by each drop zone.
        /// </summary>
        public CustomWidgetValueView(IFormsContainerView container, WidgetValue value, ref int index, bool renderCompact, Func<LocalizableString> caption)
            : base(container, value)
        {
            contentViewHelper = new CustomWidgetValueContentView(this, value, ref index, renderCompact, caption);
        }

        public override int Width => Rectangle.Width;

        public override int Height => Rectangle.Height;

        public override Rectangle Rectangle => contentViewHelper.Rectangle;

        /// <summary>
        /// Always takes the full available width; the height is that of the laid-out widgets.
        /// </summary>
        public Size CalculateSizeInner(Graphics graphics, int maxWidth)
        {
            contentViewHelper.CalculateSize(graphics, maxWidth);
            return new Size(maxWidth, contentViewHelper.Rectangle.Height);
        }

        public void SetPreferredHeight(int preferredHeight)
        {
            contentViewHelper.SetPreferredHeight(preferredHeight);
        }

        public override void SetLocation(Graphics graphics, Point location)
        {
            contentViewHelper.SetLocation(graphics, location);
        }

        public override void Paint(Graphics graphics)
        {
            contentViewHelper.Paint(graphics);
        }

        public IEnumerable<IView> GetChildren(bool onlyVisible)
        {
            return contentViewHelper.GetChildren();
        }

        public IView DeleteChild(IMoveableView childView)
        {
            return contentViewHelper.RemoveChild(childView);
        }

        /// <summary>
        /// Each call wraps this view in a new helper.
        /// </summary>
        public IDynamicViewHelper AsViewHelper()
        {
            return new ViewHelper(this);
        }

        private class ViewHelper : ViewHelperFromView<CustomWidgetValueView>, IDynamicViewHelper
        {
            public ViewHelper(CustomWidgetValueView view) : base(view)
            {
            }

            public override void CalculateSize(Graphics graphics, int maxWidth)
            {
                View.contentViewHelper.CalculateSize(graphics, maxWidth);
            }

            /// <summary>
            /// An empty area can be as narrow as any other; the widgets in it wrap to the width.
            /// </summary>
            public int GetMinimumWidth(Graphics graphics)
            {
                return 0;
            }

            public int? GetPreferredWidth(Graphics graphics)
            {
                return null;
            }

            /// <summary>
            /// A grow factor of 1 lets the container hand this area a share of any spare space.
            /// </summary>
            public double Grow => 1;
        }
    }
}
