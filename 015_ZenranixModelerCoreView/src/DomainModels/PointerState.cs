/*
 * Default edit state of the domain model editor, active when no other tool is in use. It reads
 * mouse and keyboard input and hands off to specialised states for dragging association endpoints,
 * resizing annotations, creating associations, selecting or dragging boxes, and rubber-band
 * selection. Paint shows a connection-point hint on an entity border under the mouse. Keys clear,
 * edit, rename or select all. Entity renames go through the association rename manager inside an
 * undo transaction, so dependent association names follow the entity.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.GUI;
using Zenranix.Modeler.Common.Recommendations;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Core.View.Drawing;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Undo;
using Action = System.Action;

namespace Zenranix.Modeler.Core.View.DomainModels
{
    internal class PointerState : EditState
    {
        private readonly IAssociationRenameManager associationRenameManager;
        private readonly IToolWindowManager toolWindowManager;
        private readonly IPerformanceBotRecommendationsManager recommendationsManager;

        public PointerState(DomainModelEditor editor, PointF mouse, IKeysPressedProvider keysPressedProvider,
            IAssociationRenameManager associationRenameManager, IToolWindowManager toolWindowManager,
            IPerformanceBotRecommendationsManager recommendationsManager)
            : base(editor, mouse, keysPressedProvider)
        {
            this.associationRenameManager = associationRenameManager;
            this.toolWindowManager = toolWindowManager;
            this.recommendationsManager = recommendationsManager;
        }

        internal override void Paint(IGraphics graphics, RectangleF visibleRect)
        {
            // Read-only models get no connection-point hint, matching MouseDown, where association
            // creation also requires Editable.
            if (!Editable)
                return;
            EntityView entityViewClose = DomainModelView.FindEntityBorder(Mouse);
            if (entityViewClose == null)
                return;

            RectangleF connectionPoint = entityViewClose.PointSnappedToBorder(Mouse);
            // Skips drawing when the snapped point lies outside the area being repainted.
            if (!visibleRect.Intersects(connectionPoint))
                return;

            // The hint is suppressed near handles of the selected association or annotation,
            // because MouseDown gives those handles priority over creating an association.
            if (CloseToAssociationConnectionPoint() || CloseToAnnotationResizeHandle())
                return;

            entityViewClose.DrawConnectionPoint(graphics, Mouse);
        }

        private bool CloseToAssociationConnectionPoint()
        {
            // Only the single selected item is checked; an item that is not an AssociationView
            // yields false.
            AssociationView associationView = Editor.Selection.GetSingle() as AssociationView;
            return associationView != null &&
                   (associationView.CloseToParentConnectionPoint(Mouse) ||
                    associationView.CloseToChildConnectionPoint(Mouse));
        }

        private bool CloseToAnnotationResizeHandle()
        {
            AnnotationView annotationView = Editor.Selection.GetSingle() as AnnotationView;
            return annotationView != null && annotationView.CloseToResizeHandle(Mouse);
        }

        internal override void Paste(IDomainView domainView)
        {
            base.Paste(domainView);
            // The drop onto the selected target at the mouse position is recorded as one undo step
            // named "paste".
            UndoManager.Do(DomainModel, "paste",
                () => ((IDragDropTarget) Editor.Selection.GetSingle()).Drop(domainView, Mouse));
        }

        internal override void MouseDown(PointF point)
        {
            base.MouseDown(point);
            // The selection is read before any branch below replaces it; the branches are tried in
            // priority order.
            AssociationView associationView = Editor.Selection.GetSingle() as AssociationView;
            AnnotationView annotationView = Editor.Selection.GetSingle() as AnnotationView;
            IDomainView viewAt = Editor.GetViewAt(point);
            EntityView entityViewClose = DomainModelView.FindEntityBorder(point);

            // Recommendation highlights are handled first, even in read-only models, and end the
            // click there.
            if (viewAt is RecommendationHighlightView)
            {
                recommendationsManager.GoToRecommendationsFor(viewAt.UntypedElement);
                return;
            }

            // An endpoint handle of the selected association starts an endpoint drag; true is
            // passed for the parent end and false for the child end.
            if (Editable && associationView != null && associationView.CloseToParentConnectionPoint(point))
            {
                Editor.EnterState(new DragConnectionPointState(Editor, associationView, true, point,
                    KeysPressedProvider));
            }
            else if (Editable && associationView != null && associationView.CloseToChildConnectionPoint(point))
            {
                Editor.EnterState(new DragConnectionPointState(Editor, associationView, false, point,
                    KeysPressedProvider));
            }
            else if (Editable && CloseToAnnotationResizeHandle())
            {
                // This branch only runs when the single selected item is the annotation whose
                // handle is near.
                Editor.EnterState(new ResizeAnnotationState(Editor, annotationView, point, KeysPressedProvider));
            }
            else if (Editable && entityViewClose != null)
            {
                // A click near an entity border, away from any handle, starts drawing a new
                // association from that entity.
                Editor.EnterState(new CreateAssociationState(Editor, entityViewClose, point, KeysPressedProvider));
            }
            else if (viewAt is IDomainBoxView boxView)
            {
                // A press inside a box does not select or drag yet; SelectBoxState decides which
                // once the mouse moves or is released.
                Editor.EnterState(new SelectBoxState(Editor, boxView, point, KeysPressedProvider));
            }
            else if (viewAt is AttributeView || viewAt is IAbstractAssociationView)
            {
                // Attributes and associations are selected directly, without entering another
                // state.
                Editor.Selection.Set(viewAt);
            }
            else
            {
                // A press on empty space starts a rubber-band selection.
                Editor.EnterState(new DragSelectionRectangleState(Editor, point, KeysPressedProvider));
            }
        }

        internal override void MouseMove(PointF point)
        {
            base.MouseMove(point);
            // The split cursor tells the user that pressing now will resize the annotation.
            Editor.SetCursor(CloseToAnnotationResizeHandle() ? Cursors.VerticalSplit : Cursors.Default);
        }

        internal override void MouseUp(MouseEventArgs e)
        {
            base.MouseUp(e);
            // Returns the editor to the pointer tool after any click handled here.
            Editor.SelectPointer();
        }

        internal override void RightMouseDown(MouseEventArgs e)
        {
            base.RightMouseDown(e);
            IDomainView viewAt = Editor.GetViewAt(e.Location);

            List<object> selectedItems = Editor.Selection.Objects.ToList();
            // A right-click on one item of a multi-selection keeps that selection and offers only
            // group actions; any other right-click selects the item under the mouse first.
            if (selectedItems.Count > 1 && selectedItems.Contains(viewAt))
            {
                OpenMultiSelectContextMenu();
            }
            else
            {
                OpenSingleSelectContextMenu(e, viewAt);
            }
        }

        private void OpenSingleSelectContextMenu(MouseEventArgs e, IDomainView view)
        {
            // The selection changes even when the view offers no context menu.
            Editor.Selection.Set(view);
            if (!(view is IContextMenu contextMenu))
            {
                return;
            }

            // Menu items are generated for the click position, truncated to whole pixels.
            List<MenuItemModel> menuItemModels =
                ContextMenuGenerator.GetMenuItems(contextMenu, Editor, (int) e.Location.X, (int) e.Location.Y);
            Editor.ShowContextMenu(ContextMenuUtils.BuildContextMenu(menuItemModels));
        }

        private void OpenMultiSelectContextMenu()
        {
            // The enabled state of each entry is computed once, when the menu is built, from
            // CanHandleEditAction; the entries invoke the same edit actions as the keyboard
            // shortcuts shown.
            ActionMenuItemModel cutAction = new ActionMenuItemModel("Cut", null, null, null,
                System.Windows.Forms.Keys.X | System.Windows.Forms.Keys.Control,
                Editor.CanHandleEditAction(EditAction.Cut))
            {
                Action = () => Editor.HandleEditAction(EditAction.Cut)
            };

            ActionMenuItemModel copyAction = new ActionMenuItemModel("Copy", null, null, null,
                System.Windows.Forms.Keys.C | System.Windows.Forms.Keys.Control,
                Editor.CanHandleEditAction(EditAction.Copy))
            {
                Action = () => Editor.HandleEditAction(EditAction.Copy)
            };

            ActionMenuItemModel deleteAction = new ActionMenuItemModel("Delete", null, null, null,
                System.Windows.Forms.Keys.Delete,
                Editor.CanHandleEditAction(EditAction.Delete))
            {
                Action = () => Editor.HandleEditAction(EditAction.Delete)
            };

            ContextMenu contextMenu =
                ContextMenuUtils.BuildContextMenu(new[] {cutAction, copyAction, deleteAction});

            Editor.ShowContextMenu(contextMenu);
        }


        internal override void MouseDoubleClick(MouseEventArgs e)
        {
            base.MouseDoubleClick(e);
            // Double-click edits whatever view lies under the cursor.
            Editor.GetViewAt(e.Location).Edit();
        }

        internal override void KeyDown(KeyEventArgs e)
        {
            // Escape is checked on its own; Enter, F2 and Ctrl+A form a separate chain, and at
            // most one of them applies.
            if (e.KeyData == Keys.Escape)
                Selection.Clear();
            if (e.KeyData == Keys.Enter)
                (Selection.GetSingle() as IDomainView)?.Edit();
            else if (e.KeyData == Keys.F2)
            {
                RenameSelection();
            }
            else if (e.KeyData == (Keys.Control | Keys.A))
            {
                // Select all takes only box views, so attributes and associations are left out.
                Selection.SetMany(DomainModelView.GetAllViews().OfType<IDomainBoxView>());
            }
        }

        internal override void KeyPress(KeyEventArgs e)
        {
            base.KeyPress(e);

            // Typing while a single entity, attribute, annotation or association is selected
            // forwards the character to the properties pane, so editing can start there by typing.
            if (Editor.Selection.GetSingle() is EntityView
                || Editor.Selection.GetSingle() is AttributeView
                || Editor.Selection.GetSingle() is AnnotationView
                || Editor.Selection.GetSingle() is IAbstractAssociationView)
            {
                toolWindowManager.SendKeyToPropertiesControl(e.KeyChar);
            }
        }

        private void RenameSelection()
        {
            var item = Selection.GetSingle();

            if (item is EntityView entity)
            {
                var e = entity.Element;
                // The name form validates each candidate by running the real rename through the
                // association rename manager, with no manually renamed associations. The whole
                // exchange sits in one undo transaction, which receives whether the dialog ended
                // with OK.
                using (NameEditorForm form = new NameEditorForm("Rename Entity", e.Name))
                    UndoManager.TransactionDo(e, "rename entity", () =>
                        form.CheckName(name => associationRenameManager.Do(e, () => e.ObsoleteRename(ActionMode.Normal, name), Enumerable.Empty<AssociationIdentifier>()))
                            .ShowDialog() == System.Windows.Forms.DialogResult.OK);
            }

            if (item is IAbstractAssociationView association)
            {
                var a = association.AbstractAssociation;
                // An association whose parent lives in another module's domain model is not
                // renamed here; the user is told which module to open instead.
                if (a.Parent.Container != DomainModel)
                {
                    var moduleName = a.GetModule().Name;
                    Dialogs.Info($"Please open the domain model of module '{moduleName}' to edit this cross-module association.");
                    return;
                }

                // Association renames call the association directly; nothing else is renamed with
                // them.
                using (NameEditorForm form = new NameEditorForm("Rename Association", a.Name))
                    form.CheckName(n => a.ObsoleteRename(ActionMode.Normal, n, true)).ShowDialog();
            }

            if (item is AttributeView attribute)
            {
                var a = attribute.Element;

                // Attribute renames work the same way, validated by the form's callback.
                using (NameEditorForm form = new NameEditorForm("Rename Attribute", a.Name))
                    form.CheckName(n => a.ObsoleteRename(ActionMode.Normal, n)).ShowDialog();
            }
        }

    }
}
