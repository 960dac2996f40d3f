/*
 * Top-level "Reusable Components" folder node in the project explorer. It holds one
 * ReusableComponentModuleNode per reusable-component module, sorted by name. It has no real
 * storage unit behind it, so a shared DummyUnit supplies its identity. Its icon reflects the
 * inherited status of its children, and it cannot be renamed or deleted.
 */
using System.Collections.Generic;
using System.Drawing;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;
using System.Linq;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.Projects.ProjectExplorers
{
	internal class ReusableComponentNode : ProjectExplorerNode
	{
		/// <summary>
		/// These icons are built once for the type and shared by every instance. The change and
		/// conflict variants draw an overlay on top of the imported-module icon.
		/// </summary>
		private static readonly Image moduleImportedIcon = Icons.ModuleImported;
		private static readonly Image moduleImportedChangeIcon = Icons.ModuleImported.Overlay(Icons.ChangeOverlay);
		private static readonly Image moduleImportedConflictIcon = Icons.ModuleImported.Overlay(Icons.ConflictOverlay);
		private static readonly IStorageUnit dummyUnit = new DummyUnit("Reusable Components dummy unit");

		private ReusableComponentNode(IExplorerOperations explorerOperations, ProjectExplorerTreeInfo info, IList<ProjectExplorerNode> children)
			: base(explorerOperations, dummyUnit, "Reusable Components", GetIcon(children), false, children, info, EtoIcons.ModuleImported, true)
		{
		}

		private static Image GetIcon(IList<ProjectExplorerNode> children)
		{
			// Any status other than Change or Conflict falls back to the plain imported-module
			// icon.
			switch (GetInheritedStatus(children))
			{
				case InheritedStatus.Change:
					return moduleImportedChangeIcon;

				case InheritedStatus.Conflict:
					return moduleImportedConflictIcon;

				default:
					return moduleImportedIcon;
			}
		}

		public static ReusableComponentNode New(IExplorerOperations explorerOperations, ProjectExplorerTreeInfo info, IProject project)
		{
			var children = GetChildren(explorerOperations, info, project);
			return new ReusableComponentNode(explorerOperations, info, children);
		}

		private static IList<ProjectExplorerNode> GetChildren(IExplorerOperations explorerOperations, ProjectExplorerTreeInfo info, IProject project)
		{
			// Modules are ordered by name, and ToList materializes the nodes once before they are
			// handed to the base constructor.
			return project.GetModules(ModuleCategory.ReusableComponent).
				OrderBy(m => m.Name).
				Select(m => ReusableComponentModuleNode.New(explorerOperations, m, info)).
				ToList();
		}

		/// <summary>
		/// Every instance reports the same Id, because dummyUnit is static.
		/// </summary>
		public override Guid Id => dummyUnit.ID;

		public override void Rename()
		{
			//Not implemented
		}

		public override void Delete(IEnumerable<INamedDocument> selectedDocuments)
		{
			//Not implemented
		}

		public override bool CanDelete() => false;
	}
}
