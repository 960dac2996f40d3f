/*
 * Default mode of the editor: it tracks what is under the mouse and routes presses to the other
 * states. Each mouse move caches the selected association or annotation, the entity border under
 * the mouse and the view at the mouse, and sets the cursor. Painting and MouseDown use these
 * cached values, so the entity and view a press acts on come from the last move. Right click,
 * double click, keys and paste act in place.
 */
using System.Windows.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.GUI;
using Zenranix.Modeler.DomainModels.EditStates;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using System.Drawing;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.DomainModels.EditStates {
	class PointerState : EditState {
		[CanBeNull]
		AssociationView associationView;
		[CanBeNull]
		EntityView nearbyEntityView;
		[CanBeNull]
		AnnotationView annotationView;
		[NotNull]
		IDomainView viewAtMouse;

		public PointerState(DomainModelEditor editor) : base(editor, Point.Empty) {
			// Starts as the editor's model view, so the field is not null before the first mouse
			// move.
			viewAtMouse = editor.View;
		}

		internal override void Paint(Graphics graphics) {
			base.Paint(graphics);
			if (Editable) {
				DrawConnectionPointIfNearEntity(graphics, Mouse);
			}
		}

		void DrawConnectionPointIfNearEntity(Graphics graphics, Point point) {
			// The connection-point hint is hidden at an association end or annotation resize
			// handle, because a press there drags that handle instead of starting a new
			// association.
			if (!CloseToAssocationConnectionPoint() && !CloseToAnnotationResizeHandle() && nearbyEntityView != null) {
				nearbyEntityView.DrawConnectionPoint(graphics, point);
			}
		}

		bool CloseToAssocationConnectionPoint() {
			return associationView != null && (associationView.CloseToParentConnectionPoint(Mouse) || associationView.CloseToChildConnectionPoint(Mouse));
		}

		bool CloseToAnnotationResizeHandle() {
			return annotationView != null && annotationView.CloseToResizeHandle(Mouse);
		}

		internal override void Paste(ICopyable copyable) {
			base.Paste(copyable);
			// The single selected view receives the pasted copy at the mouse position, as one undo
			// step named paste.
			UndoManager.Do(DomainModel, "paste", () => ((IDragDropTarget)Editor.Selection.GetSingle()).Drop(copyable, Mouse));
		}

		internal override void MouseDown(MouseEventArgs e) {
			base.MouseDown(e);

			// The order sets priority: association ends first, then the annotation resize handle,
			// then a new association from an entity border, then box selection. The first four
			// need an editable model; selection works on read-only models too.
			if (Editable && associationView != null && associationView.CloseToParentConnectionPoint(e.Location)) {
				Editor.EnterState(new DragConnectionPointState(Editor, associationView, true, e.Location));
			} else if (Editable && associationView != null && associationView.CloseToChildConnectionPoint(e.Location)) {
				Editor.EnterState(new DragConnectionPointState(Editor, associationView, false, e.Location));
			} else if (Editable && CloseToAnnotationResizeHandle()) {
				Editor.EnterState(new ResizeAnnotationState(Editor, annotationView, e.Location));
			} else if (Editable && nearbyEntityView != null) {
				Editor.EnterState(new CreateAssociationState(Editor, nearbyEntityView, e.Location));
			} else if (viewAtMouse is IDomainBoxView) {
				Editor.EnterState(new SelectBoxState(Editor, (IDomainBoxView) viewAtMouse, e.Location));
			} else if (viewAtMouse is AttributeView || viewAtMouse is AssociationView || viewAtMouse is CrossAssociationView) {
				// Attributes and associations are selected directly, without entering another
				// state.
				Editor.Selection.Set(viewAtMouse);
			} else {
				Editor.EnterState(new DragSelectionRectangleState(Editor, e.Location));
			}
		}

		internal override void MouseMove(MouseEventArgs e) {
			base.MouseMove(e);

			// keep these in fields for the paint event, so that it can conveniently decide whether to draw connection points
			associationView = Editor.Selection.GetSingle() as AssociationView;
			annotationView = Editor.Selection.GetSingle() as AnnotationView;
			nearbyEntityView = DomainModelView.FindEntityBorder(e.Location);

			// also cache bounding box, because we call it multiple times per paint
			viewAtMouse = Editor.GetViewAt(e.Location);
			// Changes the cursor to SizeWE near an annotation's resize handle, as a hint that resizing is possible.
			Editor.SetCursor(CloseToAnnotationResizeHandle() ? Cursors.SizeWE : Cursors.Default);
		}

		internal override void MouseUp(MouseEventArgs e) {
			base.MouseUp(e);
			Editor.SelectPointer();
		}

		internal override void RightMouseDown(MouseEventArgs e) {
			base.RightMouseDown(e);

			IDomainView view = Editor.GetViewAt(e.Location);

			// The right-clicked view is selected first, so menu commands act on it; views that are
			// not IContextMenu are selected but show no menu.
			Editor.Selection.Set(view);
			IContextMenu contextMenu = view as IContextMenu;
			if (contextMenu != null) {
				SingleUseContextMenuStrip menu = new SingleUseContextMenuStrip();
				foreach (ToolStripItem item in ContextMenuGenerator.Generate(contextMenu, Editor, e.Location)) {
					menu.Items.Add(item);
				}
				Editor.ShowContextMenu(menu, e.Location);
			}
		}

		internal override void MouseDoubleClick(MouseEventArgs e) {
			base.MouseDoubleClick(e);
			Editor.GetViewAt(e.Location).Edit();
		}

		internal override void KeyDown(KeyEventArgs e) {
			// Replaces the base Escape handling without calling it: Escape clears the selection
			// instead of leaving the state. KeyData includes modifiers, so Shift+Escape or Ctrl+F2
			// match no branch.
			if (e.KeyData == Keys.Escape) {
				Selection.Clear();
			} else if (e.KeyData == Keys.F2) {
				RenameSelection();
			} else if (e.KeyData == (Keys.A | Keys.Control)) {
				Selection.SetMany(DomainModelView.GetAllViews().OfType<IDomainBoxView>());
			}
		}

		internal override void KeyPress(KeyPressEventArgs e) {
			base.KeyPress(e);

			var selectedElement = this.Editor.Selection.GetSingle();

			// only try to keypress the properties control when one of these controls is selected:
			if (selectedElement is EntityView || selectedElement is AttributeView || selectedElement is AnnotationView || selectedElement is AssociationView || selectedElement is CrossAssociationView) {
				// Characters typed while one of these views is selected are forwarded to the
				// properties control through SendKey.
				ModelerGui.Instance.MainForm.PropertiesControl.SendKey(e.KeyChar);
			}
		}

		void RenameSelection() {
			object viewObject = Selection.GetSingle();

			if (viewObject is EntityView) {
				IEntity entity = ((EntityView) viewObject).Element;
				using (NameEditorForm form = new NameEditorForm("Rename Entity", entity.Name)) {
					form.CheckName(n => entity.Rename(ActionMode.Persist, n)).ShowDialog();
				}
			} else if (viewObject is IAbstractAssociationView) {
				AbstractAssociation association = ((IAbstractAssociationView) viewObject).AbstractAssociation;
				// An association that belongs to another module's domain model cannot be renamed
				// here, so the user is told to open that module instead.
				if (association.Parent.Container != DomainModel) {
					Dialogs.Info(string.Format("Please open the domain model of module '{0}' to edit this cross-module association.", association.GetModule().Name));
					return;
				}
				using (NameEditorForm form = new NameEditorForm("Rename Association", association.Name)) {
					form.CheckName(n => association.Rename(ActionMode.Persist, n)).ShowDialog();
				}
			} else if (viewObject is AttributeView) {
				Attr attribute = ((AttributeView) viewObject).Element;
				using (NameEditorForm form = new NameEditorForm("Rename Attribute", attribute.Name)) {
					form.CheckName(n => attribute.Rename(ActionMode.Persist, n)).ShowDialog();
				}
			}
		}
	}
}
