using Eto.Drawing;
using Eto.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core.View.Drawing;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.DomainModels
{
    /// <summary>
    /// Places a new annotation: a preview follows the mouse, and a click adds a copy of the
    /// prototype there.
    /// </summary>
    internal class CreateAnnotationState : EditState
    {
        private readonly IAnnotation annotation;

        public CreateAnnotationState(DomainModelEditor editor, IAnnotation annotation, IKeysPressedProvider keysPressedProvider)
            : base(editor, PointF.Empty, keysPressedProvider)
        {
            this.annotation = annotation;
        }

        internal override void Paint(IGraphics graphics, RectangleF visibleRect)
        {
            base.Paint(graphics, visibleRect);
            // The preview is drawn at the snapped mouse position, so it shows where the note will
            // land.
            var annotationView = new AnnotationView(annotation, Selection, graphics, (Location)Grid.Snap(Mouse));
            annotationView.Paint(graphics, visibleRect);
        }

        internal override void MouseUp(MouseEventArgs e)
        {
            base.MouseUp(e);
            // A copy is added, so the prototype stays unchanged and can be reused for the next
            // creation.
            IAnnotation added = Replicator.MakeCopy(annotation, DomainModel);
            Editor.AddAnnotation(added, e.Location);
            Editor.SelectPointer();
        }
    }
}
