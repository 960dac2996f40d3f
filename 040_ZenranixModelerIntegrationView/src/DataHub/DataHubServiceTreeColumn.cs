/*
 * Draws each data hub tree row as an icon, a 3-pixel spacer, a label and a check mark, with
 * styling chosen from the row's node. Rows for disabled nodes get the "unsupported" style.
 * Excluded attribute and association nodes get a transparent icon. Only consumed entity nodes show
 * the check mark, with their modules as its tooltip.
 */
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Modeler.Controls.Containers;
using Zenranix.Modeler.Controls.Tree;
using Zenranix.Modeler.DataHub.Catalog;
using Zenranix.Modeler.Theming;
using SysImage = System.Drawing.Image;

namespace Zenranix.Modeler.Integration.View.DataHub
{
	public class DataHubServiceTreeColumn : CustomTreeColumn
	{
		protected override Control CreateTreeItem(ITreeItemViewModel treeItemViewModel)
		{
			return CreateContent(treeItemViewModel);
		}

		private static Control CreateContent(ITreeItemViewModel item)
		{
			// The cast throws if a node is not a DataHubTreeNode, so this column is only for trees
			// built from data hub nodes.
			var node = (DataHubTreeNode)item.GetNode<EntitySourceInfo>();

			var content = new StackLayout { Style = node.IsEnabled ? "DataHubTreeColumnStyle" : "DataHubTreeColumnUnsupportedStyle" };
			// Only attribute and association nodes with ApplyExcludedStyle set get the transparent
			// icon. Every other node, entities included, gets the opaque one.
			var iconClass = (node is DataHubAttributeNode { ApplyExcludedStyle: true } || node is DataHubAssociationNode { ApplyExcludedStyle: true })
							? "DefaultIconSizeStyle DefaultIconTransparentStyle"
							: "DefaultIconSizeStyle DefaultIconOpaqueStyle";

			var icon = WrapIcon(node.Icon, iconClass, node.Tooltip);
			// A width of -1 lets the label size itself while the height matches the other tree
			// rows.
			var label = new SelectableTreeColumnPanel { Size = new Size(-1, Styling.DATA_HUB_SERVICE_TREE_ITEM_HEIGHT), Content = new Label { Text = node.Label }, ToolTip = node.Tooltip };

			// Non-entity nodes give a null tooltip, and the check icon is still created for them
			// so every row has the same four items.
			var check = WrapIcon(EtoIcons.CheckMedium, "DefaultIconSizeStyle", (node as DataHubEntityNode)?.Modules);

			check.Visible = node is DataHubEntityNode entity && entity.IsEntityConsumed;

			content.Items.Add(icon);
			content.Items.Add(new SelectableTreeColumnPanel { Size = new Size(3, Styling.DATA_HUB_SERVICE_TREE_ITEM_HEIGHT) });
			content.Items.Add(label);
			content.Items.Add(check);

			return content;
		}

		private static Panel WrapIcon(Image icon, string style, string tooltip)
		{
			var column = new SelectableTreeColumnPanel { Content = new ImageView { Image = icon, Style = style }, ToolTip = tooltip };
			return column;
		}
	}
}
