/*
 * Places a new entity: each paint previews the template entity at the grid-snapped mouse position,
 * and each mouse release adds a copy of it at the release point.
 */
using System.Drawing;
using System.Windows.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DomainModels.EditStates {
	class CreateEntityState : EditState {
		readonly IEntity entity;

		public CreateEntityState(DomainModelEditor editor, IEntity entity) : base(editor, Point.Empty) {
			this.entity = entity;
		}

		internal override void Paint(Graphics graphics) {
			base.Paint(graphics);
			// show entity that's being moved, else it's hard to know where the entity likely will end up.
			EntityView entityView = new EntityView(entity, Selection, Grid.Snap(Mouse));
			entityView.Paint(graphics);
		}

		internal override void MouseUp(MouseEventArgs e) {
			base.MouseUp(e);
			IEntity added = Replicator.MakeCopy(entity, DomainModel);
			Editor.AddEntity(added, e.Location);
			// Holding Shift keeps this state active so several entities can be placed in a row,
			// and releasing Shift in KeyUp ends it.
			if (!KeysUtil.ShiftPressed()) {
				Editor.SelectPointer();
			}
		}

		internal override void KeyUp(KeyEventArgs e) {
			base.KeyUp(e);
			if (e.KeyCode == Keys.ShiftKey) {
				Editor.SelectPointer();
			}
		}
	}
}
