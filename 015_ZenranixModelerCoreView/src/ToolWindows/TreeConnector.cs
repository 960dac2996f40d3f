/*
 * Shows connector nodes in a tree and lets the user move a node's object into the active editor.
 * This happens either by dragging the node or by activating it while a single drop target is
 * selected. Update replaces the tree's nodes and expands the active document's module, and closing
 * the project clears the nodes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Eto.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.Tree;
using Zenranix.Modeler.Core.Gui;
using Point = System.Drawing.Point;

namespace Zenranix.Modeler.Core.View.ToolWindows
{
    public class TreeConnector : TreeConnectorBase
    {
        private readonly IDragDropHelper dragDropHelper;
        private readonly IDocumentManager documentManager;
        private readonly ITabbedEditorManager tabbedEditorManager;
        private readonly Tree<object> tree;


        public TreeConnector(IProjectManager projectManager,
            IDragDropHelper dragDropHelper,
            IDocumentManager documentManager,
            ITabbedEditorManager tabbedEditorManager)
        {
            this.dragDropHelper = dragDropHelper;
            this.documentManager = documentManager;
            this.tabbedEditorManager = tabbedEditorManager;
            this.tree = new Tree<object>(new TreeViewModel<object>());

            this.tree.ViewModel.Activated += this.OnTreeNodeActivated;
            this.tree.BeginDragDrop += this.OnBeginDragDrop;

            projectManager.ProjectClosed += this.OnProjectClosed;

            this.Content = this.tree;
        }

        /// <summary>
        /// Nodes are assigned first so that the expansion applies to the new set. With no active
        /// document or no module, nothing is expanded.
        /// </summary>
        public override void Update(IEnumerable<INode> nodes)
        {
            this.tree.ViewModel.Nodes = nodes;

            var document = this.documentManager.GetActiveDocument();

            var module = document?.GetModule();
            if (module != null)
            {
                this.tree.ViewModel.ExpandNodeOf(module);
            }
        }

        /// <summary>
        /// Expects exactly one activated node, since Single throws otherwise. The node's object is
        /// dropped at an empty point only when all three conditions hold: the editor allows
        /// connector activation, its selection is a single IDragDropTarget, and that target accepts
        /// the object.
        /// </summary>
        private void OnTreeNodeActivated(IEnumerable<INode<object>> nodes)
        {
            var o = nodes.Single().Object;
            var tabbedEditor = this.tabbedEditorManager.ActiveEditor;
            if (tabbedEditor == null)
                return;

            if (tabbedEditor.CanActivateConnectorNodes())
            {
                var dragItem = tabbedEditor.Selection.GetSingle() as IDragDropTarget;
                if (dragItem != null)
                {
                    if (dragItem.Accepts(o).Successful)
                        dragItem.Drop(o, Eto.Drawing.PointF.Empty);
                }
            }
        }

        /// <summary>
        /// Drags the selected node's object, which is null when nothing is selected, with copy or
        /// move allowed, and marks the event as handled.
        /// </summary>
        private void OnBeginDragDrop(object sender, TreeMouseEventArgs<object> e)
        {
            var draggedObject = this.tree.ViewModel.SelectedNode?.Object;
            this.dragDropHelper.StartDragDrop(this, draggedObject, DragEffects.Copy | DragEffects.Move);
            e.Handled = true;
        }

        private void OnProjectClosed(IProject project, bool modelerIsClosing)
        {
            tree.ViewModel.Nodes = null;
        }
    }



    /// <summary>
    /// Base type that the content provider holds, so it can push new nodes without depending on the
    /// concrete tree.
    /// </summary>
    public abstract class TreeConnectorBase : Panel
    {
        public abstract void Update(IEnumerable<INode> nodes);
    }
}
