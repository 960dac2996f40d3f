/*
 * Builds a fixed explorer-tree node that groups the project's marketplace-category modules under
 * one heading. New first builds one child module node per module, sorted by name, and then calls
 * the private constructor. The constructor's base call picks the heading icon from the children,
 * so the children must exist before the node does. The node cannot be renamed or deleted, and its
 * Id comes from a single static placeholder storage unit rather than from a stored document.
 */
using System.Linq;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Storage;
using System.Collections.Generic;
using System.Drawing;
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.Projects.ProjectExplorers {

	internal class AppStoreModulesNode : ProjectExplorerNode {
		/// <summary>
		/// Private so that New is the only way in, which guarantees the children list is ready when
		/// GetIcon runs inside the base call.
		/// </summary>
		private AppStoreModulesNode(IExplorerOperations explorerOperations, ProjectExplorerTreeInfo info, IList<ProjectExplorerNode> children) :
			base(explorerOperations, dummyUnit, "Marketplace modules", GetIcon(children), false, children, info, EtoIcons.ModuleImported, true) {
			
		}

		/// <summary>
		/// The three icon variants are built once, when the class is first used, and shared by
		/// every instance.
		/// </summary>
		private static readonly Image moduleImportedIcon = Icons.ModuleImported;
		private static readonly Image moduleImportedChangeIcon = Icons.ModuleImported.Overlay(Icons.ChangeOverlay);
		private static readonly Image moduleImportedConflictIcon = Icons.ModuleImported.Overlay(Icons.ConflictOverlay);
		private static readonly IStorageUnit dummyUnit = new DummyUnit("Marketplace modules dummy unit");

		/// <summary>
		/// Any inherited status other than Change or Conflict, including none, falls through to the
		/// plain icon.
		/// </summary>
		private static Image GetIcon(IList<ProjectExplorerNode> children) {
			switch (GetInheritedStatus(children)) {
				case InheritedStatus.Change:
					return moduleImportedChangeIcon;
				case InheritedStatus.Conflict:
					return moduleImportedConflictIcon;
				default:
					return moduleImportedIcon;
			}
		}

		public static AppStoreModulesNode New(IExplorerOperations explorerOperations, ProjectExplorerTreeInfo info, IProject project) {
			IList<ProjectExplorerNode> children = GetChildren(explorerOperations, info, project);

			return new AppStoreModulesNode(explorerOperations, info, children);
		}

		/// <summary>
		/// OrderBy sorts modules by Name with the default string comparer, and a project with no
		/// such modules yields an empty list.
		/// </summary>
		private static IList<ProjectExplorerNode> GetChildren(IExplorerOperations explorerOperations, ProjectExplorerTreeInfo info, IProject project) {
			var children = project.GetModules(ModuleCategory.AppStore)
				.OrderBy(m => m.Name)
				.Select(m => ModuleNode.New(explorerOperations, m, info))
				.ToList();
			return children;
		}

		public override Guid Id => dummyUnit.ID;

		/// <summary>
		/// Rename and Delete do nothing, and CanDelete returns false, so the node stays fixed in
		/// the tree.
		/// </summary>
		public override void Rename() {
		}

		public override void Delete(IEnumerable<INamedDocument> selectedDocuments) {
		}

		public override bool CanDelete() {
			return false;
		}
	}
}
