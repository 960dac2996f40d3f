/*
 * Displays a WidgetObject form element by passing layout, painting and child handling to an
 * injected IDynamicViewHelper. The view keeps no geometry of its own: Width, Height and Rectangle
 * all read the helper's current Rectangle, so they change only when the helper's location or size
 * changes. AsViewHelper wraps the view back into a helper whose sizing calls reach the same
 * injected helper, so containers can lay it out like any other dynamic helper.
 */
using System.Collections.Generic;
using System.Drawing;
using Zenranix.Common;
using Zenranix.Modeler.FormEditorControls;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.ViewHelpers;
using Zenranix.Modeler.WebUI.Forms.ViewHelpers.CustomViewHelpers;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.CustomWidgets
{
    public class CustomWidgetObjectView : FormsElementView<WidgetObject>, ICanGrowVertically, IDeterminesHeight
    {
        [UsedImplicitly]
        public CustomWidgetObjectView(IFormsContainerView container, WidgetObject element, IDynamicViewHelper customViewHelper) : base(container, element)
        {
            CustomViewHelper = customViewHelper;
        }

        /// <summary>
        /// Receives every layout, paint and child call; it is set once in the constructor and never
        /// replaced.
        /// </summary>
        private IDynamicViewHelper CustomViewHelper { get; }

        public override int Width => Rectangle.Width;

        public override int Height => Rectangle.Height;

        /// <summary>
        /// Takes the full offered width and keeps the helper's current height. For example,
        /// maxWidth 300 with a 40-pixel-high rectangle gives 300 x 40; graphics is not used.
        /// </summary>
        public Size CalculateSizeInner(Graphics graphics, int maxWidth)
        {
            return new Size(maxWidth, Height);
        }

        /// <summary>
        /// The injected helper decides the height and receives the preferred value unchanged.
        /// </summary>
        public void SetPreferredHeight(int preferredHeight)
        {
            CustomViewHelper.SetPreferredHeight(preferredHeight);
        }

        public override Rectangle Rectangle => CustomViewHelper.Rectangle;

        public override void SetLocation(Graphics graphics, Point location)
        {
            CustomViewHelper.SetLocation(graphics, location);
        }

        public override void Paint(Graphics graphics)
        {
            CustomViewHelper.Paint(graphics);
        }

        public IEnumerable<IView> GetChildren(bool onlyVisible)
        {
            return CustomViewHelper.GetChildren();
        }

        public IView DeleteChild(IMoveableView childView)
        {
            return CustomViewHelper.RemoveChild(childView);
        }

        public IDynamicViewHelper AsViewHelper()
        {
            return new ViewHelper(this);
        }

        private class ViewHelper : ViewHelperFromView<CustomWidgetObjectView>, IDynamicViewHelper
        {
            public ViewHelper(CustomWidgetObjectView view) : base(view)
            {
            }

            public override void CalculateSize(Graphics graphics, int maxWidth)
            {
                View.CustomViewHelper.CalculateSize(graphics, maxWidth);
            }

            public int GetMinimumWidth(Graphics graphics)
            {
                return View.CustomViewHelper.GetMinimumWidth(graphics);
            }

            public int? GetPreferredWidth(Graphics graphics)
            {
                return View.CustomViewHelper.GetPreferredWidth(graphics);
            }

            /// <summary>
            /// Fixed growth factor of 1, reported to whatever layout uses this helper.
            /// </summary>
            public double Grow => 1;
        }
    }
}
