/*
 * Builds the app node at the top of the project explorer and supplies its context menu.
 * GetProjectTree creates one ProjectExplorerTreeInfo and passes it to the project node and every
 * module node. It returns a flat list with the project node first, followed by one node per
 * module. The project node's children are the project documents, which appear only in the project
 * explorer, plus the app store modules node. The project node's icon comes from its children's
 * combined version-control status. Menu actions call IExplorerOperations and IDialogs.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Zenranix.Modeler.AppStoreConnector;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.GUI;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Trees;
using Zenranix.Modeler.VersionControl.Status;
using Zenranix.ModelSDK.Model;
using Zenranix.Modeler.Core;


namespace Zenranix.Modeler.Projects.ProjectExplorers
{
	public class ProjectNode : ProjectExplorerNode
	{
		/// <summary>
		/// These icons are built once and shared by all project nodes, so the overlays are not
		/// recomputed for every node.
		/// </summary>
		private static readonly Image projectIcon = Icons.Project;
		private static readonly Image projectChangeIcon = projectIcon.Overlay(Icons.ChangeOverlay);
		private static readonly Image projectConflictIcon = projectIcon.Overlay(Icons.ConflictOverlay);
		private readonly IProject project;
		private readonly IDialogs dialogs;

		private ProjectNode(IExplorerOperations explorerOperations, IProject project, string label, Image icon, bool isDraggable, IList<ProjectExplorerNode> children, ProjectExplorerTreeInfo info, IDialogs dialogs)
			: base(explorerOperations, project, label, icon, isDraggable, children, info, EtoIcons.Project, true)
		{
			this.project = project;
			this.dialogs = dialogs;
		}

		public static IEnumerable<Node> GetProjectTree(IExplorerOperations explorerOperations, IStatusCacheManager statusCacheManager, IDialogs dialogs, ProjectTreeType type, IProject project, bool isSprintrProject)
		{
			ProjectExplorerTreeInfo info = new ProjectExplorerTreeInfo(statusCacheManager, project, type, isSprintrProject);
			List<Node> projectNodes = new List<Node> { CreateProjectNode(explorerOperations, project, info, dialogs) };
			// The new-document dialog uses AppStoreAndUser instead of SystemAndAppStoreAndUser, so
			// system modules do not appear there.
			ModuleCategory category = info.ForNewDocumentDialog ? ModuleCategory.AppStoreAndUser : ModuleCategory.SystemAndAppStoreAndUser;
			IList<IModule> modules = project.GetModules(category);
			projectNodes.AddRange(modules.Select(module => ModuleNode.New(explorerOperations, module, info)));
			return projectNodes;
		}

		private static ProjectExplorerNode CreateProjectNode(IExplorerOperations explorerOperations, IProject project, ProjectExplorerTreeInfo info, IDialogs dialogs)
		{
			List<ProjectExplorerNode> projectNodes = new List<ProjectExplorerNode>();
			if (info.ForProjectExplorer)
			{
				// Documents are ordered by their type's Weight, ascending, and each document type
				// builds its own explorer node.
				projectNodes.AddRange(project.ProjectDocuments
					.OrderBy(d => d.Type.Weight)
					.Select(document => document.Type.CreateProjectExplorerNode(explorerOperations, document, info)));
			}
			// The app store modules node is always the last child, in both tree types.
			projectNodes.Add(AppStoreModulesNode.New(explorerOperations, info, project));
			// The children are built before this constructor call because the icon is derived from
			// their inherited status.
			return new ProjectNode(explorerOperations, project, GetLabel(project), GetIcon(GetInheritedStatus(projectNodes)), false, projectNodes, info, dialogs);
		}

		private static string GetLabel(IProject project)
		{
			return "App '" + project.Name + "'";
		}

		/// <summary>
		/// Change selects the change overlay, Conflict selects the conflict overlay, and any other
		/// status keeps the plain project icon.
		/// </summary>
		private static Image GetIcon(InheritedStatus inheritedStatus)
		{
			if (inheritedStatus == InheritedStatus.Change)
			{
				return projectChangeIcon;
			}
			if (inheritedStatus == InheritedStatus.Conflict)
			{
				return projectConflictIcon;
			}
			return projectIcon;
		}

		public static void StaticContextMenuOpening(
			IExplorerOperations explorerOperations,
			IStatusCacheManager statusCacheManager,
			IDialogs dialogs,
			ProjectExplorerControl control,
			IProject project,
			IList<MenuItemModel> items,
			bool isSprintrProject)
		{
			// A new node is built with the ProjectExplorer tree type only to gather its menu
			// items; the cast holds because CreateProjectNode always constructs a ProjectNode.
			ProjectExplorerTreeInfo info = new ProjectExplorerTreeInfo(statusCacheManager, project, ProjectTreeType.ProjectExplorer, isSprintrProject);
			ProjectNode projectNode = (ProjectNode)CreateProjectNode(explorerOperations, project, info, dialogs);
			projectNode.CollectContextMenuItems(items);
		}
		public override void Rename()
		{
			// No rename for project
		}

		public override void CollectContextMenuItems(IList<MenuItemModel> items)
		{
			items.Add(new ActionMenuItemModel("Add module…", AddModule, ImageRegistry.GetEto(typeof(Module)), ImageRegistry.Get(typeof(Module))));
			items.Add(new ActionMenuItemModel("Import module package…", ImportModule));
			items.Add(new SeparatorMenuItemModel());
			items.Add(new ActionMenuItemModel("Export app package…", () => explorerOperations.ExportProject(project)));
			items.Add(new SeparatorMenuItemModel());
			items.Add(new ActionMenuItemModel("Export documentation…", () => 
			{
				// SaveFile returns null when cancelled, in which case nothing is exported;
				// otherwise the file name defaults to the project name plus .html, for example
				// Shop.html.
				string file = dialogs.SaveFile("Export Documentation", "HTML files (*.html)|*.html", project.Name + ".html");
				if (file != null)
				{
					explorerOperations.ExportDocumentation(project, file);
				}
			}));
			// The version-control entries are added after the app-level items, so they appear at
			// the end of the menu.
			CollectVersionControlContextMenu(items);
		}

		private void AddModule()
		{
			// The suggested name comes from GetUniqueModuleName with the base Module, and every
			// typed name is checked by ValidateModuleName before the dialog can accept it.
			using (var nameEditor = new NameEditorForm("Add module", project.GetUniqueModuleName("Module"))
				.ValidateName(name => project.ValidateModuleName(name)))
			{
				if (nameEditor.ShowDialog() == DialogResult.OK)
				{
					IModule newModule = explorerOperations.AddModule(project, nameEditor.SelectedName);
					// The new module's domain model is opened for editing straight away.
					DocumentUtil.Edit(newModule.DomainModel);
				}
			}
		}
		private void ImportModule()
		{
			string selectedFile = dialogs.OpenFile("Import Module From Package", "Zenranix Packages (*.mpk)|*.mpk");
			if (selectedFile != null)
			{
				// A cancelled open dialog returns null and imports nothing.
				explorerOperations.ImportModule(project, new HandlerInfo { FilePath = selectedFile });
			}
		}

		public override void Delete(IEnumerable<INamedDocument> selectedDocuments)
		{
			// No deletion for project
		}

		/// <summary>
		/// Returning false goes with the empty Delete above, so a project is never offered for
		/// deletion.
		/// </summary>
		public override bool CanDelete()
		{
			return false;
		}
	}
}
