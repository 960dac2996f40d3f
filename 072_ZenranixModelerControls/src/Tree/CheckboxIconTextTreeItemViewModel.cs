/*
 * Shows a checkable tree node as a checkbox with a label and an icon, and writes checkbox changes
 * back to the node. Init copies the label, icon and check state from the node, then listens to
 * this item's own PropertyChanged so that later Checked changes reach the node's CheckState.
 * Filtering matches the label, ignoring case.
 */
namespace Zenranix.Modeler.Controls.Tree
{
    using System.ComponentModel;
    using Zenranix.Common.Util;
    using Zenranix.Modeler.Utility;

    public class CheckboxIconTextTreeItemViewModel : CheckboxTreeItemViewModel, IAllowFiltering
    {
        private string label;
        private Eto.Drawing.Image icon;

        public CheckboxIconTextTreeItemViewModel() : base()
        {
        }

        private CheckableTreeNode CheckableNode { get; set; }

        public string Label
        {
            get => this.label; set => this.SetField(ref this.label, value);
        }

        public Eto.Drawing.Image Icon
        {
            get => this.icon; set => this.SetField(ref this.icon, value);
        }

        public override void Init(INode<object> node)
        {
            Label = node.Label;
            Icon = node.Icon;
            // Init needs the node to be a CheckableTreeNode; any other INode makes this cast
            // throw.
            CheckableNode = (CheckableTreeNode)node;
            Checked = this.CheckableNode.CheckState;
            // The handler is attached last, so the Checked assignment above doesn't reach it.
            PropertyChanged += OnPropertyChanged;
        }

        public bool HasFilterMatch(string filter) => Label.ContainsIgnoreCase(filter);

        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(Checked))
            {
                this.CheckableNode.CheckState = Checked;
            }
        }
    }
}
