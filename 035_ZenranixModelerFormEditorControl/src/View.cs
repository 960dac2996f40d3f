/*
 * Base for editor views: it keeps the containing view, a location and a size, and combines them
 * into Rectangle, which hit testing and painting use. Width and Height are plain stored values,
 * and SetLocation ignores its Graphics argument here. Painting, overlay painting and property
 * editing do nothing until overridden, and views are selectable, editable and tab stops by
 * default.
 */
using System.Drawing;

namespace Zenranix.Modeler.FormEditorControls
{
    public abstract class View<TView> : IView where TView : View<TView>
    {
        private readonly IContainerView container;
        private int _height;
        private Point location;
        private int _width;

        protected View(IContainerView container)
        {
            this.container = container;
        }

        public IContainerView ContainerView => container;

        public virtual bool TabStop => true;

        public virtual int Width
        {
            get { return _width; }
            set { _width = value; }
        }

        public virtual int Height
        {
            get { return _height; }
            set { _height = value; }
        }

        public virtual void SetLocation(Graphics graphics, Point _location)
        {
	        location = _location;
        }

        public virtual void EditProperties()
        {
        }

        public virtual void Paint(Graphics graphics)
        {
        }

        public virtual void PaintOverlay(Graphics graphics)
        {
        }

        public virtual bool CanBeSelected => true;

        public virtual bool CanEditProperties => true;

        public virtual Rectangle Rectangle => new Rectangle(location, new Size(_width, _height));
    }
}
