/*
 * Builds one tree level's child nodes for a folder or module: subfolders first, then documents,
 * each group sorted by name. Subfolder nodes come from FolderNode.New, which recurses back here.
 * Document nodes come from the view registered for each document.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.ProjectExplorers;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.ToolWindows.Nodes.ModuleNode
{
	internal static class FolderNodeExtensions
	{
		internal static IEnumerable<IProjectExplorerNode> GetChildNodes(this IFolder folderBase, IExplorerOperations explorerOperations, IDynamicContextMenuProvider dynamicContextMenuProvider, ProjectExplorerTreeInfo info)
		{
			// This is deferred; folder nodes are created only when the sequence is enumerated.
			IEnumerable<IProjectExplorerNode> folders = folderBase.Folders.OrderBy((IConcreteFolder f) => f.Name).Select((IConcreteFolder f) => (IProjectExplorerNode)FolderNode.New(explorerOperations, dynamicContextMenuProvider, f, info));
			if (info.ForNewDocumentDialog)
			{
				// For the new-document dialog, only folders are listed.
				return folders;
			}
			// A document is skipped when it has no view or its view returns no node.
			IEnumerable<ProjectExplorerNode> documents = from d in folderBase.GetDocuments(false, true).OrderBy((INamedDocument f) => f.Name)
				select documentViewManager.Value.GetView(d)?.CreateDocumentNode(explorerOperations, d, info) into n
				where n != null
				select n;
			return folders.Concat(documents);
		}

		/// <summary>
		/// The manager is resolved from the service locator on first use, and that one instance is
		/// shared by all calls.
		/// </summary>
		private static readonly Lazy<IDocumentViewManager> documentViewManager = new Lazy<IDocumentViewManager>(Zenranix.Modeler.Utility.DIContainer.ServiceLocator.ObsoleteResolve<IDocumentViewManager>);
	}
}
