/*
 * Project explorer node for a single module in the reusable components category. Its New factory
 * builds the children only for project explorer trees: the domain model and, unless project
 * security is CheckNothing, the module security. Other trees get a node with no children. The
 * context menu offers finding usages and deleting. Rename does nothing, and delete removes the
 * whole module.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Storage;
using System.Collections.Generic;
using Zenranix.Modeler.Controls.Menus;
using System.Windows.Forms;
using Zenranix.Modeler.Common;
using System.Drawing;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Projects.ProjectExplorers
{
	// reusable components variant of moduleNode
	internal class ReusableComponentModuleNode : FolderBaseNode
	{
		private readonly IModule module;

		private ReusableComponentModuleNode(IExplorerOperations explorerOperations, IModule module, string label, IList<ProjectExplorerNode> children, ProjectExplorerTreeInfo info)
			: base(explorerOperations, module, label, GetIcon(module, explorerOperations), false, children, info, explorerOperations.GetEtoIcon(module), true)
		{
			this.module = module;
		}

		private static Image GetIcon(IStorageUnit module, IExplorerOperations explorerOperations)
		{
			return explorerOperations.GetIcon(module);
		}

		public override void CollectContextMenuItems(IList<MenuItemModel> items)
		{
			// A fresh UsageFinder is created on each click to search for usages of this module.
			items.Add(new ActionMenuItemModel("Find usages of this module", () => new UsageFinder().FindUsages(module)));

			items.EnsureSeparator();

			// The currently selected named documents are passed in, but this node's Delete ignores
			// them and deletes the module itself. The item's enabled state comes from CanDelete,
			// which is always true here.
			items.Add(new ActionMenuItemModel("Delete", () => Delete(explorerOperations.ProjectExplorerManager.SelectedNamedDocuments), null, null, Keys.Delete, CanDelete()));
		}

		public static ProjectExplorerNode New(IExplorerOperations explorerOperations, IModule module, ProjectExplorerTreeInfo info)
		{
			var children = new List<ProjectExplorerNode>();

			if (info.ForProjectExplorer)
			{
				children.Add(DocumentNode.NewNonNamed(explorerOperations, module.DomainModel, info));

				// The module security node is added only when the project's security level is
				// something other than CheckNothing.
				if (module.GetProject().Security.SecurityLevel != SecurityLevel.CheckNothing)
					children.Add(DocumentNode.NewNonNamed(explorerOperations, module.ModuleSecurity, info));
			}

			return new ReusableComponentModuleNode(explorerOperations, module, module.Name, children, info);
		}

		public override Guid Id => module.ID;

		public override void Rename()
		{
			//Not available
		}

		public override void Delete(IEnumerable<INamedDocument> selectedDocuments)
		{
			explorerOperations.DeleteModule(module);
		}

		public override bool CanDelete() => true;
	}
}
