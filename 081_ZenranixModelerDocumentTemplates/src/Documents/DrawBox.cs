/*
 * Abstract base for boxes that paint themselves on a System.Drawing Graphics. Draw passes its
 * arguments straight to ContentDraw, and subclasses also report a height for a given width.
 */
using System.Drawing;
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.DocumentTemplates.Documents
{
    public abstract class DrawBox<TContainer> : Box<TContainer> where TContainer : class, IDocumentObject
    {
        protected DrawBox(TContainer container) : base(container) {}

        internal void Draw(DocumentTemplateBuilder formBuilder,  Graphics graphics,  Rectangle drawRect)
        {
            ContentDraw(formBuilder, graphics, drawRect);
        }

        internal abstract int ComputeHeight(Graphics graphics,  int width);
        internal abstract void ContentDraw(DocumentTemplateBuilder formBuilder, Graphics graphics, Rectangle drawRect);
    }
}
