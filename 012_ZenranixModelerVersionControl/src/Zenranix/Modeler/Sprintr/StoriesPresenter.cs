/*
 * Backs the stories view. It opens a story's feedback document, advances a story's status on the
 * server, reloads the current sprint and shows story details. Server operations first need an open
 * project that is a Sprintr project and a successful sign-in; without these they return silently.
 * RefreshStories disables the controls through ControlStateChangeRequested, fetches in the
 * background and enables the controls again on success and on error. The fetched sprint is stored
 * on the project, not in TreeModel. This class never calls SetSprint on TreeModel; it only
 * refreshes it after a status change.
 */
using System;
using System.Linq;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.OnlineServices;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.UIFramework.Progress;
using Zenranix.Modeler.UserManagement;
using Zenranix.Modeler.SprintrConnector;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Projects;

namespace Zenranix.Modeler.Sprintr
{
	[Service]
	public sealed class StoriesPresenter : IStoriesPresenter
	{
		private readonly IProjectManager projectManager;
		private readonly IOnlineServicesManager onlineServicesManager;
		private readonly ISprintrConnector sprintrConnector;
		private readonly ISignInManager signInManager;
		private readonly IModelerSettingsManager modelerSettingsManager;

		public StoriesPresenter(IProjectManager projectManager, IOnlineServicesManager onlineServicesManager, ISprintrConnector sprintrConnector, ISignInManager signInManager, IModelerSettingsManager modelerSettingsManager)
		{
			this.projectManager = projectManager;
			this.onlineServicesManager = onlineServicesManager;
			this.sprintrConnector = sprintrConnector;
			this.signInManager = signInManager;
			this.modelerSettingsManager = modelerSettingsManager;
			// The model starts with a null sprint, so its root shows no stories.
			TreeModel = new SprintrTreeModel(null);
		}

		public event EventHandler<StoriesControlStateEventArgs> ControlStateChangeRequested;

		public ModelerSettings ModelerSettings => this.modelerSettingsManager.Settings;

		public SprintrTreeModel TreeModel { get; }

		/// <summary>
		/// Runs the action on the Eto application's UI thread.
		/// </summary>
		public void ExecuteInGuiThread(Action action) => Eto.Forms.Application.Instance.Invoke(action);

		public bool IsSprintrProject(IProject project) => this.onlineServicesManager.IsSprintrProject(project);

		public void OpenDocument(Story story)
		{
			// With neither an ID nor a name there is nothing to open. When both are set, the ID is
			// used and the name is ignored.
			if (string.IsNullOrEmpty(story.FeedbackDocumentName) && string.IsNullOrEmpty(story.FeedbackDocumentID))
				return;

			IDocument document;
			if (!string.IsNullOrEmpty(story.FeedbackDocumentID))
				document = this.GetDocumentByID(story.FeedbackDocumentID);
			else
			{
				INamedDocument namedDocument = this.GetDocumentByName(story.FeedbackDocumentName);
				document = namedDocument;
			}
			// If no document matches, the call ends with no message.
			if (document == null)
				return;

			document.Edit();
		}

		public void UpdateStatus(Story story)
		{
			var project = this.projectManager.Project;
			if (project == null || !this.onlineServicesManager.IsSprintrProject(project) || !this.signInManager.SignIn())
				return;

			var projectID = this.sprintrConnector.GetSprintrProjectID(project.FilePath);
			// The next status is computed once, so the value sent to the server is the same value
			// applied locally below.
			StoryStatus nextStatus = story.NextStatus();
			// Failures are reported in an error dialog. The local status below is then set
			// only when the update succeeded.
			var statusResult = ProgressUtil.Do("Updating story status...", () => sprintrConnector.SetStoryStatus(projectID, story.ID, nextStatus));
			statusResult.ShowErrorDialog();
			if (statusResult.Failed)
				return;
			story.RecursivelyUpdateStatus(nextStatus);
			// The status changes in place, so the tree is told to reload for the rows to show it.
			this.TreeModel.RefreshContents();
		}

		public void RefreshStories()
		{
			var project = this.projectManager.Project;
			if (project == null || !this.onlineServicesManager.IsSprintrProject(project) || !this.signInManager.SignIn())
				return;

			RequestControlStateChange(false);
			var projectID = this.sprintrConnector.GetSprintrProjectID(project.FilePath);
			// The failure handler enables the controls again before rethrowing, so an error does
			// not leave the view disabled.
			BackgroundUtil.Do(() => sprintrConnector.GetCurrentSprint(projectID), HandleSprintRetrieved, e =>
			{
				RequestControlStateChange(true);
				throw e;
			});
		}

		private void HandleSprintRetrieved(Result<Sprint> sprintResult)
		{
			// Controls are enabled first, so both the failure and the success paths restore them.
			RequestControlStateChange(true);

			if (sprintResult.Failed)
			{
				Dialogs.ErrorTopLevel(sprintResult.ErrorMessage, sprintResult.Exception?.ToString() ?? "");
				return;
			}

			// The sprint is read from the project manager when the result arrives.
			this.projectManager.Project.Sprint = sprintResult.Value;
		}

		public void ShowDetails(Story story) => new StoryDetailsForm(story).ShowEtoDialog();

		private INamedDocument GetDocumentByName(string feedbackDocumentName)
		{
			// Example: "a.b.c" splits into three parts, and the last two give "b.c". That string
			// is compared without regard to case with each named document's Identifier text. A
			// name without a dot has fewer than two parts and returns null.
			string[] array = feedbackDocumentName.Split(new char[]
			{
				'.'
			});
			if (array.Length < 2)
				return null;

			var documentName = array[array.Length - 2] + "." + array[array.Length - 1];
			return this.projectManager.Project.GetDocuments<INamedDocument>(false, true).FirstOrDefault(f => f.Identifier.ToString().EqualsIgnoreCase(documentName));
		}

		private IDocument GetDocumentByID(string feedbackDocumentID)
		{
			// The Guid constructor throws FormatException if the stored ID is not in a GUID
			// format.
			var documentID = new Guid(feedbackDocumentID);

			return this.projectManager.Project.GetAllStorageObjects<IDocument>().FirstOrDefault(d => d.ID == documentID);
		}

		private void RequestControlStateChange(bool areControlsEnabled)
		{
			// With no subscribers the request is dropped.
			ControlStateChangeRequested?.Invoke(this, new StoriesControlStateEventArgs() { AreControlsEnabled = areControlsEnabled });
		}
	}
}
