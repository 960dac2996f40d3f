/*
 * Supplies a TreeViewAdv with the nodes of a schema view model and keeps each node view's
 * IsExpanded flag in step with the control. Expanding and Collapsing events copy the control's
 * state into the SchemaNodeView on the node's tag. SetIsExpanded pushes a state the other way.
 * Root children are wrapped in new SchemaNodeView objects on every request, and deeper levels come
 * from those views.
 */
using System.Collections.Generic;
using System.Collections;
using Aga.Controls.Tree;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Integration.View;

namespace Zenranix.Modeler.Integration {
    public class SchemaTreeView : TreeModelBase {
        private readonly SchemaTreeViewModel schemaTreeViewModel;
        private readonly TreeViewAdv treeViewAdv;

        public SchemaTreeView(SchemaTreeViewModel schemaTreeViewModel, TreeViewAdv treeViewAdv) {
            this.schemaTreeViewModel = schemaTreeViewModel;
            this.treeViewAdv = treeViewAdv;
            // Subscribes in the constructor, so the flags follow the control from the first user
            // expand or collapse.
            this.treeViewAdv.Expanding += treeViewAdv_Expanding;
            this.treeViewAdv.Collapsing += treeViewAdv_Collapsing;
        }

        private void treeViewAdv_Collapsing(object sender, TreeViewAdvEventArgs e) {
            var tag = e.Node.Tag as SchemaNodeView;
            // Nodes without a SchemaNodeView tag are ignored.
            if (tag == null) {
                return;
            }
            tag.IsExpanded = false;
        }

        public void SetIsExpanded(SchemaNodeView schemaNodeView, bool value) {
            var node = treeViewAdv.FindNodeByTag(schemaNodeView);
            // The final true is passed through to TreeViewAdv.SetIsExpanded along with the node
            // found by its tag.
            treeViewAdv.SetIsExpanded(node, value, true);
        }

        private void treeViewAdv_Expanding(object sender, TreeViewAdvEventArgs e) {
            var tag = e.Node.Tag as SchemaNodeView;
            if (tag == null) {
                return;
            }
            tag.IsExpanded = true;
        }

        public override IEnumerable GetChildren(TreePath treePath) {
            // An empty path asks for the top level, which is taken from the view model's Children.
            if (treePath.IsEmpty()) {
                var list = new List<SchemaNodeView>();
                foreach (var node in schemaTreeViewModel.Children) {
                    var schemaNodeView = new SchemaNodeView(this, node);
                    list.Add(schemaNodeView);
                }
                return list;
            }
            return ((SchemaNodeView) treePath.LastNode).Children;
        }

        public override bool IsLeaf(TreePath treePath) {
            return ((SchemaNodeView) treePath.LastNode).IsLeaf();
        }

        public void ExpandAll(bool compareElements) {
            // Works on the model's root node; compareElements is passed on unchanged.
            schemaTreeViewModel.RootNode.ExpandRecursively(compareElements);
        }
    }
}
