/*
 * Checks each opened project for an outdated working copy and, when it finds one, hands it to the
 * handler UI to offer park-and-merge. Init subscribes to ProjectOpened and queues the check on the
 * GUI thread through ExecuteAsync. The check runs only for Sprintr projects with collaboration
 * enabled and a local checkout. It stops if the status lookup fails, if the project has local
 * changes, or if the copy is not outdated.
 */
using Zenranix.Common;
using Zenranix.Modeler.Collaboration;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Plugins.Gui;
using Zenranix.Modeler.SprintrConnector;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl;
using Zenranix.Modeler.VersionControl.Branches;
using Zenranix.Modeler.VersionControl.Svn;
using Zenranix.Modeler.VersionControl.Api;
using Zenranix.Modeler.VersionControl.Api.Branches;

namespace Zenranix.Modeler.ProjectHandling.Validators
{
	[Service]
	public class OutdatedWorkingCopyValidator : GuiPluginBase
	{
		private readonly IProjectManager projectManager;

		private readonly ICollaborationProvider collaborationProvider;

		private readonly ISvnConnector svnConnector;

		private readonly ILocalCheckoutFactory localCheckoutFactory;

		private readonly IGuiThreadExecutor guiThreadExecutor;

		private readonly IOutdatedWorkingCopyHandlerUI outdatedWorkingCopyHandlerUI;

		private readonly ISprintrConnector sprintrConnector;

		public OutdatedWorkingCopyValidator(IProjectManager projectManager, ICollaborationProvider collaborationProvider, ISvnConnector svnConnector, ILocalCheckoutFactory localCheckoutFactory, IGuiThreadExecutor guiThreadExecutor, IOutdatedWorkingCopyHandlerUI outdatedWorkingCopyHandlerUI, ISprintrConnector sprintrConnector)
		{
			this.projectManager = projectManager;
			this.collaborationProvider = collaborationProvider;
			this.svnConnector = svnConnector;
			this.localCheckoutFactory = localCheckoutFactory;
			this.guiThreadExecutor = guiThreadExecutor;
			this.outdatedWorkingCopyHandlerUI = outdatedWorkingCopyHandlerUI;
			this.sprintrConnector = sprintrConnector;
		}

		public override void Init()
		{
			// The event's second argument is ignored, so every opened project is checked.
			projectManager.ProjectOpened += delegate(IProject project, bool _)
			{
				guiThreadExecutor.ExecuteAsync(delegate
				{
					CheckWorkingCopy(project);
				});
			};
		}

		internal void CheckWorkingCopy(IProject project)
		{
			string filePath = project.FilePath;
			ISprintrProject sprintrProject = sprintrConnector.GetSprintrProject(filePath);
			// A project that is not a Sprintr project, or collaboration that is turned off, ends
			// the check before any checkout or status lookup.
			if (sprintrProject == null || !collaborationProvider.IsCollaborationEnabled())
			{
				return;
			}
			Option<(IRemoteRepository, ILocalGitBranch)> checkout = localCheckoutFactory.TryCreate(filePath);
			if (!checkout.HasValue)
			{
				return;
			}
			(IRemoteRepository, IRevLine) value = checkout.Value;
			IRemoteRepository repository = value.Item1;
			string fullName = value.Item2.FullName;
			string projectID = sprintrProject.ProjectID;
			Zenranix.Modeler.Utility.Result<WorkingCopyStatus> result = collaborationProvider.RetrieveWorkingCopyStatus(projectID, fullName);
			// The failed result is tested before its Value is read. Because local changes end the
			// check here, parking is not offered through this path while uncommitted changes
			// exist.
			if (result.Failed || svnConnector.HasLocalChanges(filePath) || !result.Value.IsOutdated)
			{
				return;
			}
			// The status's collaboration flag chooses between the warning dialog and the info
			// dialog in the handler UI.
			bool isCollaboration = result.Value.IsCollaboration;
			outdatedWorkingCopyHandlerUI.ParkAndMergeWorkingCopy(project, projectID, repository, fullName, isCollaboration);
		}
	}
}
