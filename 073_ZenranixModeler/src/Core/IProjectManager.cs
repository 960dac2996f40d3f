/*
 * Holds the currently open project, which may be null. It exposes lifecycle and structure events,
 * and its three Raise methods let callers announce that a project was created, opened or closed.
 */
using System;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.Core
{
	public interface IProjectManager
	{
		/// <summary>
		/// The project that is currently open, if any.
		/// </summary>
		[CanBeNull]
		IProject Project { get; set; }

		event EventHandler<ProjectCreatedEventArgs> ProjectCreated;
		event Action<IProject, bool> ProjectOpened;
		event Action<IProject, bool> ProjectClosed;
		event Action ProjectStructureChanged;
		event Action AfterProjectStructureChanged;
		event Action<IDocument, bool> ProjectDocumentContentsChanged;

		/// <summary>
		/// The Sprintr project ID is optional, so creation without one passes an empty Option.
		/// </summary>
		void RaiseProjectCreated(IProject project, Option<string> sprintrProjectID);
		void RaiseProjectOpened(bool isNewProject);
		void RaiseProjectClosed(IProject closedProject, bool applicationIsClosing);
	}
}
