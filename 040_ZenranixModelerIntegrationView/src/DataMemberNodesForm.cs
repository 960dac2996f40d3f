using System.Linq;
using System.Windows.Forms;
using Zenranix.Modeler.Utility;
using Size = System.Drawing.Size;

namespace Zenranix.Modeler.Integration.View
{
    /// <summary>
    /// The member picker of a published operation's parameter or return type (PublishedOperationEditor
    /// opens it), over the built member tree of 089 (DataEntityNode, a Node&lt;IDataMember&gt;). The
    /// older picker, src/DataMemberForm.cs, is on the CheckedNode tree of another generation and stays
    /// out. A checked row is an exposed member; the node refuses what it does not allow (checking below
    /// an unchecked entity, unchecking the root). Deeper entities load when expanded.
    /// </summary>
    public class DataMemberForm : ModelerForm
    {
        private readonly DataEntityNode dataEntityNode;
        private readonly System.Windows.Forms.TreeView tree = new System.Windows.Forms.TreeView { CheckBoxes = true, Dock = DockStyle.Fill };
        private bool filling;

        public DataMemberForm(DataEntityNode dataEntityNode)
        {
            this.dataEntityNode = dataEntityNode;
            Text = "Select attributes and associations for entity '" + dataEntityNode.DataEntity.Entity.FullName + "'";
            Size = new Size(600, 500);
            StartPosition = FormStartPosition.CenterParent;

            var btnOK = new Button { Text = "OK", Dock = DockStyle.Right };
            var btnCancel = new Button { Text = "Cancel", Dock = DockStyle.Right, DialogResult = DialogResult.Cancel };
            btnOK.Click += (s, e) => OnOK();
            var buttons = new Panel { Dock = DockStyle.Bottom, Height = 30 };
            buttons.Controls.Add(btnOK);
            buttons.Controls.Add(btnCancel);
            Controls.Add(tree);
            Controls.Add(buttons);
            AcceptButton = btnOK;
            CancelButton = btnCancel;

            tree.BeforeCheck += (s, e) =>
            {
                var result = ((DataMemberNode)e.Node.Tag).CanSetIsChecked(!e.Node.Checked);
                e.Cancel = !filling && result.Failed;
            };
            tree.AfterCheck += (s, e) =>
            {
                if (!filling) ((DataMemberNode)e.Node.Tag).IsChecked = e.Node.Checked;
            };
            tree.BeforeExpand += (s, e) => AddChildren(e.Node, (DataMemberNode)e.Node.Tag);

            var root = AddNode(tree.Nodes, dataEntityNode);
            AddChildren(root, dataEntityNode);
            root.Expand();
        }

        public void RefreshDataMember()
        {
            dataEntityNode.RefreshDataMember();
        }

        private TreeNode AddNode(TreeNodeCollection nodes, DataMemberNode node)
        {
            filling = true;
            var treeNode = nodes.Add(node.Name);
            treeNode.Tag = node;
            treeNode.Checked = node.IsChecked;
            filling = false;
            // An entity or association row gets its children when it is expanded.
            if (!(node is DataAttributeNode))
                treeNode.Nodes.Add(new TreeNode());
            return treeNode;
        }

        private void AddChildren(TreeNode treeNode, DataMemberNode node)
        {
            if (treeNode.Nodes.Count != 1 || treeNode.Nodes[0].Tag != null)
                return;
            treeNode.Nodes.Clear();
            foreach (var child in node.Children)
                AddNode(treeNode.Nodes, child);
        }

        private void OnOK()
        {
            var failures = dataEntityNode.Validate().Where(r => r.Failed).ToList();
            if (failures.Any())
            {
                Dialogs.Error(failures[0].ErrorMessage);
                return;
            }
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
