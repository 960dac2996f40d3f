using System.Drawing;

namespace Zenranix.Modeler.WebUI.Forms.Elements
{
    public static class FormsViewExtensions
    {
        /// <summary>
        /// Lays a view out within the offered width and gives its size: a view that works out its
        /// own size takes the size it asks for, any other view takes the offered width and keeps
        /// its height (as ViewHelperFromView lays out its view).
        /// </summary>
        public static Size CalculateSize(this IFormsView view, Graphics graphics, int maxWidth)
        {
            if (view is IDeterminesHeight determinesHeight)
            {
                var size = determinesHeight.CalculateSizeInner(graphics, maxWidth);
                view.Width = size.Width;
                view.Height = size.Height;
            }
            else
            {
                view.Width = maxWidth;
            }
            return new Size(view.Width, view.Height);
        }
    }
}
