/*
 * Defines the project-explorer node that groups marketplace modules under one fixed entry. The
 * node is backed by a shared dummy storage unit instead of a real one, takes its children from the
 * caller, cannot be renamed, and reports that it cannot be deleted.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Projects.ProjectExplorers;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Theming;

using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.Core.View.ToolWindows.Nodes.ProjectNode
{
	internal class AppStoreModulesNode : ProjectExplorerNode
	{
		/// <summary>
		/// This field is static, so every instance of the node shares one unit and therefore one
		/// Id.
		/// </summary>
		private static readonly IStorageUnit dummyUnit = new DummyUnit("Marketplace modules dummy unit");
		public override System.Guid Id => dummyUnit.ID;

		internal AppStoreModulesNode(IExplorerOperations explorerOperations, ProjectExplorerTreeInfo info, IList<IProjectExplorerNode> children)
			: base(explorerOperations, dummyUnit, "Marketplace modules", EtoIcons.ModuleImported, false, children, info, "")
		{
			
		}

		public override void Rename()
		{
			// This node doesn't have name :)
		}

		public override void Delete(IEnumerable<INamedDocument> selectedDocuments)
		{
		}

		public override bool CanDelete()
		{
			return false;
		}
	}
}
