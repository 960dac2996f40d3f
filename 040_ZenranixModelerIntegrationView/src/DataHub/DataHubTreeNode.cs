/*
 * Base node for the Data Hub tree, carrying an entity source and adding an enabled flag and a
 * tooltip. IsEnabled is fixed when the node is built; the tooltip can change later.
 */
using Eto.Drawing;
using Zenranix.Modeler.DataHub.Catalog;
using Zenranix.Modeler.Utility.Trees;
using Zenranix.Modeler.Controls.Tree;

namespace Zenranix.Modeler.Integration.View.DataHub
{
    public abstract class DataHubTreeNode : Controls.Tree.Node<EntitySourceInfo>
    {
        public bool IsEnabled { get; }

        public string Tooltip { get; set; }

        protected DataHubTreeNode(EntitySourceInfo entitySourceInfo, Image icon, string label, bool isEnabled, bool isDraggable)
            : base(entitySourceInfo, label, icon: icon, isDraggable: isDraggable)
        {
            this.IsEnabled = isEnabled;
        }
    }
}
