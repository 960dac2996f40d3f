/*
 * Passes project explorer queries and commands on to the app explorer view model that the tool
 * window manager returns. The view model is looked up again on every member access, so each call
 * reaches whatever instance the manager holds at that moment.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.ProjectExplorers;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.ToolWindows
{
	[Service]
	internal class ProjectExplorerManager : IProjectExplorerManager
	{
		private readonly IToolWindowManager toolWindowManager;

		public ProjectExplorerManager(IToolWindowManager toolWindowManager)
		{
			this.toolWindowManager = toolWindowManager;
		}

		private IAppExplorerViewModel ProjectExplorerViewModel
		{
			get
			{
				// The lookup runs on every read, so callers never hold a stale view model through
				// this class.
				return toolWindowManager.GetToolWindowViewModel<IAppExplorerViewModel>();
			}
		}

		public IFolder GetDeepestEditableContainerForSelection()
		{
			return ProjectExplorerViewModel.GetDeepestEditableContainerForSelection();
		}

		public IEnumerable<IDocument> SelectedDocuments => ProjectExplorerViewModel.SelectedDocuments;
		public IEnumerable<INamedDocument> SelectedNamedDocuments => SelectedDocuments.OfType<INamedDocument>();

		/// <summary>
		/// The whole selection is counted each time this is read.
		/// </summary>
		public bool MultipleDocumentsSelected => SelectedDocuments.Count() > 1;

		public void SelectElement(object element)
		{
			ProjectExplorerViewModel.SelectElement(element);
		}

		public void Focus()
		{
			ProjectExplorerViewModel.Focus();
		}

		public void ExpandNodeOf(object element)
		{
			ProjectExplorerViewModel.ExpandNodeOf(element);
		}

		/// <summary>
		/// Edit actions are checked and run through the same HandleEditCommand, so both methods
		/// follow that command's rules.
		/// </summary>
		public bool CanHandleEditAction(EditAction editAction)
		{
			return ProjectExplorerViewModel.HandleEditCommand.CanExecute(editAction);
		}

		public void HandleEditAction(EditAction editAction)
		{
			ProjectExplorerViewModel.HandleEditCommand.Execute(editAction);
		}
	}
}
