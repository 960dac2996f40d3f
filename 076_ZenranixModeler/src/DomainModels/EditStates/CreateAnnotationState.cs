/*
 * Places a new annotation: each paint previews the template annotation at the grid-snapped mouse
 * position, and a mouse release adds a copy of it at the release point, then switches back to the
 * pointer tool.
 */
using System.Drawing;
using System.Windows.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels.EditStates;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Utility.Collections;

namespace Zenranix.Modeler.DomainModels.EditStates {
	internal class CreateAnnotationState : EditState {
		readonly IAnnotation annotation;

		public CreateAnnotationState(DomainModelEditor editor, IAnnotation annotation) : base(editor, Point.Empty) {
			this.annotation = annotation;
		}

		internal override void Paint(Graphics graphics) {
			base.Paint(graphics);
			AnnotationView annotationView = new AnnotationView(annotation, Selection, graphics, Grid.Snap(Mouse));
			annotationView.Paint(graphics);
		}

		internal override void MouseUp(MouseEventArgs e) {
			base.MouseUp(e);

			// Copying keeps the template unchanged, so the previewed object itself is not added to
			// the model.
			IAnnotation added = Replicator.MakeCopy(annotation, DomainModel);
			Editor.AddAnnotation(added, e.Location);
			Editor.SelectPointer();
		}
	}
}
