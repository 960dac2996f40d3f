/*
 * Holds the current project and relays its events. By handling its own ProjectOpened and
 * ProjectClosed events, it attaches to and detaches from the project's structure and content
 * change events, so RaiseProjectOpened and RaiseProjectClosed must be called around a project's
 * lifetime for relaying to work. Structure changes are raised at once when headless, and otherwise
 * once per batch on the GUI thread.
 */
using System;
using Zenranix.Common;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core
{
	[Service]
	public sealed class ProjectManager : IProjectManager
	{
		private readonly IGuiThreadExecutor guiThreadExecutor;
		/// <summary>
		/// Set on each structure change and cleared by the first queued GUI callback. Several
		/// changes before the GUI thread runs therefore produce one event, and the later callbacks
		/// find the flag false and do nothing.
		/// </summary>
		private bool structureChangedFlag;

		public IProject Project { get; set; }

		public event EventHandler<ProjectCreatedEventArgs> ProjectCreated;
		public event Action<IProject, bool> ProjectOpened;
		public event Action<IProject, bool> ProjectClosed;
		public event Action ProjectStructureChanged;
		public event Action AfterProjectStructureChanged;

		public event Action<Modeler.Common.IDocument, bool> ProjectDocumentContentsChanged;

		public ProjectManager(IGuiThreadExecutor guiThreadExecutor)
		{
			this.guiThreadExecutor = guiThreadExecutor;

			// Subscribed in the constructor, so these handlers run before any ProjectOpened or
			// ProjectClosed handler added later.
			ProjectOpened += OnProjectOpened;
			ProjectClosed += OnProjectClosed;
		}

		private void OnProjectOpened(IProject project, bool isNewProject)
		{
			((IProjectInternal) project).StructureChanged += ProjectOnStructureChanged;
			project.DocumentContentsChanged += ProjectOnDocumentContentsChanged;
		}

		private void OnProjectClosed(IProject project, bool modelerIsClosing)
		{
			((IProjectInternal) project).StructureChanged -= ProjectOnStructureChanged;
			project.DocumentContentsChanged -= ProjectOnDocumentContentsChanged;
		}

		private void ProjectOnStructureChanged()
		{
			if (ModelerCore.Instance.IsHeadless)
			{
				DoRaiseStructureChanged();
				return;
			}

			structureChangedFlag = true;
			guiThreadExecutor.ExecuteAsync(
				() =>
				{
					if (!structureChangedFlag) return;
					structureChangedFlag = false;
					DoRaiseStructureChanged();
				});
		}

		private void DoRaiseStructureChanged()
		{
			((IProjectInternal) Project)?.Postprocess();
			ProjectStructureChanged?.Invoke();
			// Raised after every ProjectStructureChanged handler has run, such as DocumentManager
			// closing editors for removed documents.
			AfterProjectStructureChanged?.Invoke();
		}

		private void ProjectOnDocumentContentsChanged(Modeler.Common.IDocument document, bool onlyVisualChanges)
		{
			ProjectDocumentContentsChanged?.Invoke(document, onlyVisualChanges);
		}

		public void RaiseProjectCreated(IProject project, Option<string> sprintrProjectID)
		{
			ProjectCreated?.Invoke(this, new ProjectCreatedEventArgs(project, sprintrProjectID));
		}

		public void RaiseProjectOpened(bool isNewProject)
		{
			// Passes the current Project property, so Project has to be set before this call.
			ProjectOpened?.Invoke(Project, isNewProject);
		}

		public void RaiseProjectClosed(IProject closedProject, bool applicationIsClosing)
		{
			// The closed project is passed explicitly, so the handler detaches from that project
			// even if Project now refers to another one.
			ProjectClosed?.Invoke(closedProject, applicationIsClosing);
		}
	}
}
