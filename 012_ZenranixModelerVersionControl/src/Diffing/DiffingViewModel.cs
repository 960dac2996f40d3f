/*
 * Holds the diff tree's nodes, whether only changed properties are shown, which is on by default,
 * and the node whose properties are displayed.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Controls.Tree;

namespace Zenranix.Modeler.VersionControl.Diffing
{
    public class DiffingViewModel : TreeViewModel<IObjectDescriptor>
    {
        private bool showOnlyChangedProperties = true;

        public DiffingViewModel(IEnumerable<Node<IObjectDescriptor>> nodes)
            : base(null)
        {
            Nodes = nodes;
        }

        public bool ShowOnlyChangedProperties
        {
            get => showOnlyChangedProperties;
            set => base.SetField(ref showOnlyChangedProperties, value);
        }

        /// <summary>
        /// Set by the form, not by tree selection; raises no change notification.
        /// </summary>
        public INode<IObjectDescriptor> CurrentNode { get; set; }
    }
}
