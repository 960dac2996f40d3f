/*
 * Starts a new app either from a blank template or from an app-store app, depending on the
 * template's source. The blank path closes the open project, signs in for Sprintr projects and
 * hands a config to the empty-project creator. It then runs the template's follow-up action and
 * expands the last user module. Both paths install an OnProjectCreated callback on the settings
 * that adds missing project documents, applies the default language and builds the file-system
 * structure. The blank path also resets the security settings first.
 */
using Zenranix.Modeler.AppStoreConnector.Proxies;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Main.FileSystems;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.ProjectExplorers;
using Zenranix.Modeler.Projects.Security;
using Zenranix.Modeler.Settings;
using Zenranix.Modeler.SprintrConnector;
using Zenranix.Modeler.Utility;
using System.Linq;
using Zenranix.Modeler.Core.ProjectHandling.Creators;
using Zenranix.Modeler.UserManagement;


namespace Zenranix.Modeler.ProjectHandling.Creators
{
	[Service]
	internal class ProjectCreator : IProjectCreator
	{
		private readonly ISignInManager signInManager;
		private readonly IEmptyProjectCreator emptyProjectCreator;
		private readonly IAppStoreProjectCreator appStoreProjectCreator;
		private readonly IProjectExplorerManager projectExplorerManager;
		private readonly IFileSystemPluginRegistry fileSystemPluginRegistry;
		private readonly IProjectLanguageInitializer projectLanguageInitializer;
		private readonly IProjectCloser projectCloser;
		private readonly Zenranix.Modeler.Common.DocumentTypeRegistry documentTypeRegistry;


		public ProjectCreator(ISignInManager signInManager, IEmptyProjectCreator emptyProjectCreator, IAppStoreProjectCreator appStoreProjectCreator, IProjectExplorerManager projectExplorerManager, IFileSystemPluginRegistry fileSystemPluginRegistry, IProjectLanguageInitializer projectLanguageInitializer, IProjectCloser projectCloser, Zenranix.Modeler.Common.DocumentTypeRegistry documentTypeRegistry)
		{
			this.signInManager = signInManager;
			this.emptyProjectCreator = emptyProjectCreator;
			this.appStoreProjectCreator = appStoreProjectCreator;
			this.projectExplorerManager = projectExplorerManager;
			this.fileSystemPluginRegistry = fileSystemPluginRegistry;
			this.projectLanguageInitializer = projectLanguageInitializer;
			this.projectCloser = projectCloser;
			this.documentTypeRegistry = documentTypeRegistry;
		}


		public void CreateProject(AppTemplate template, AppSettings settings)
		{
			if (template.TemplateSource == TemplateSource.Blank)
				CreateEmptyProject(settings, template.AfterAppCreated);
			else
				CreateAppStoreProject(template.AppId, settings);
		}


		private void CreateEmptyProject(AppSettings settings, System.Action afterAppCreated)
		{
			// Creation is abandoned without side effects if closing the currently open project
			// does not succeed.
			if (!projectCloser.CloseProject(false))
				return;

			// Sprintr-backed projects need a signed-in user, so a failed sign-in ends the creation
			// here.
			if (settings.IsSprintrProject
				&& !signInManager.SignIn())
				return;

			// The callback is installed before the config is derived from these settings. A blank
			// project gets the security reset plus the shared initialization.
			settings.OnProjectCreated = (project, sprintrProject) =>
			{
				InitNewProject(project, settings.DefaultLanguage);
			};

			var projectConfig = CreateProjectConfig.Create(settings);
			var project = emptyProjectCreator.CreateEmptyProject(projectConfig);

			// A starting point's step (such as its wizard) runs on the new app once it is made and opened.
			if (project != null)
				afterAppCreated?.Invoke();

			// Null when creation returned no project or the project has no user modules. Otherwise
			// the last listed user module is expanded in the project explorer.
			var lastModule = project?.GetModules(ModuleCategory.User).LastOrDefault();

			if (lastModule != null)
				projectExplorerManager.ExpandNodeOf(lastModule);
		}

		private void CreateAppStoreProject(string appId, AppSettings settings)
		{
			// The lambda receives the chosen app and returns the settings to create it with, after
			// copying in the app's metadata and the callback. It calls InitProject rather than
			// InitNewProject, so security settings are not reset on this path.
			appStoreProjectCreator.CreateAppStoreProject(appId, app =>
			{
				settings.AppMetaData = app.Metadata;
				settings.OnProjectCreated = (project, sprintrProject) =>
				{
					InitProject(project, settings.DefaultLanguage);
				};
				return settings;
			}, "Create New App");
		}

		/// <summary>
		/// Sets the security settings for a freshly made blank project, then runs the
		/// initialization shared with app-store projects.
		/// </summary>
		private void InitNewProject(IProject project, Language language)
		{
			project.Security.SecurityLevel = SecurityLevel.CheckNothing;
			project.Security.AdminPassword = "";

			InitProject(project, language);
		}

		private void InitProject(IProject project, Language language)
		{
			// As a new Project() has them: a document of each registered project document type the package's app
			// lacks (such as its navigation).
			foreach (var documentType in documentTypeRegistry.ProjectDocumentTypes.Where(t => !project.ProjectDocuments.Any(t.Type.IsInstanceOfType)))
				project.ProjectDocuments.Add(documentType.CreateDocument(project));

			// Runs after missing documents have been added: the project's language is set, then
			// the file-system structure is created for the project.
			projectLanguageInitializer.ApplyLanguage(project, language);

			fileSystemPluginRegistry.CreateFileSystemStructure(project);
		}
	}
}
