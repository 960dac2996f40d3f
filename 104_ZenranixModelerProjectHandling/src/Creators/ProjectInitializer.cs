/*
 * Queues the steps of a process that turns a project file into a new app. An optional step creates
 * a Team Server app, a step checks, loads, re-identifies and converts the file, and an optional
 * step uploads the result. A shared InitializationInfo carries the Team Server project from the
 * first step to the conversion handler, which raises the config's ProjectCreated event. That event
 * is forwarded to the project manager with the Team Server project ID. A step that fails at its
 * work requests cancellation of the process.
 */
using System;
using Zenranix.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.ProjectHandling.Openers;
using Zenranix.Modeler.SprintrConnector;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.Modeler.Sprintr;
using Zenranix.Modeler.VersionControl;


namespace Zenranix.Modeler.ProjectHandling.Creators
{
	[Service]
	class ProjectInitializer : IProjectInitializer
	{
		private readonly IProjectFileOpenerUIFactory projectFileOpenerUIFactory;
		private readonly IProjectManager projectManager;
		private readonly IProjectUploaderUI projectUploaderUI;
		private readonly ISprintrProjectCreator sprintrProjectCreator;


		public ProjectInitializer(
			[NotNull] IProjectFileOpenerUIFactory projectFileOpenerUIFactory,
			[NotNull] IProjectManager projectManager,
			[NotNull] IProjectUploaderUI projectUploaderUI,
			[NotNull] ISprintrProjectCreator sprintrProjectCreator)
		{
			if (projectFileOpenerUIFactory == null) throw new ArgumentNullException(nameof(projectFileOpenerUIFactory));
			if (projectManager == null) throw new ArgumentNullException(nameof(projectManager));
			if (projectUploaderUI == null) throw new ArgumentNullException(nameof(projectUploaderUI));
			if (sprintrProjectCreator == null) throw new ArgumentNullException(nameof(sprintrProjectCreator));

			this.projectFileOpenerUIFactory = projectFileOpenerUIFactory;
			this.projectManager = projectManager;
			this.projectUploaderUI = projectUploaderUI;
			this.sprintrProjectCreator = sprintrProjectCreator;
		}


		/// <summary>
		/// Steps are only queued here and run later with the process, so the handlers below read
		/// values that earlier steps set at run time.
		/// </summary>
		public void AddInitializationSteps(CreateProjectConfig config, IProcess process)
		{
			config.ProjectCreated += (project, sprintrProject) =>
			{
				projectManager.RaiseProjectCreated(project, sprintrProject?.ProjectID);
			};

			// A holder object rather than a local variable, so the Team Server step and the
			// ProjectConverted handler share the project assigned while the process runs.
			var initializationInfo = new InitializationInfo();

			// A new Team Server app needs its own step, while an existing one is known up front
			// and stored directly. With no upload info, SprintrProject stays null and the project
			// manager gets a null ID.
			if (config.UploadProjectInfo is CreateNewSprintrProjectInfo createNewSprintrProjectInfo)
				AddCreateSprintrProjectStep(process, initializationInfo, createNewSprintrProjectInfo);
			else if (config.UploadProjectInfo is UseExistingSprintrProjectInfo useExistingSprintrProjectInfo)
			{
				initializationInfo.SprintrProject = useExistingSprintrProjectInfo.SprintrProject;
			}

			var projectFileOpenerUI = projectFileOpenerUIFactory.Create(config.ProjectFilePath, true);

			projectFileOpenerUI.ProjectConverted += (project) =>
			{
				config.RaiseProjectCreated(project, initializationInfo.SprintrProject);
			};

			AddInitializeProjectStep(process, projectFileOpenerUI);

			// Queued after the initialize step, because it uploads the project that step loaded
			// into projectFileOpenerUI.LoadResult.
			if (config.UploadProjectInfo != null)
				AddUploadToVersionControlServerStep(process, config.UploadProjectInfo, projectFileOpenerUI);
		}

		private void AddCreateSprintrProjectStep(IProcess process, InitializationInfo initializationInfo, CreateNewSprintrProjectInfo createNewSprintrProjectInfo)
		{
			process.AddStep("Create Team Server app", false, info =>
			{
				info.ReportMessage("Creating Team Server app...");

				// Stored both in the shared holder and in the upload info, so the conversion
				// handler and the later upload see the same Team Server project.
				initializationInfo.SprintrProject = sprintrProjectCreator.CreateSprintrProject(createNewSprintrProjectInfo.ProjectName, createNewSprintrProjectInfo.Metadata);
				createNewSprintrProjectInfo.SprintrProject = initializationInfo.SprintrProject;

				// A null result means no Team Server app was created, so the process is asked to
				// stop.
				if (initializationInfo.SprintrProject == null)
					info.RequestCancellation();
			});
		}

		private static void AddInitializeProjectStep(IProcess process, IProjectFileOpenerUI projectFileOpenerUI)
		{
			process.AddStep("Initialize app", true, info =>
			{
				info.ReportMessage("Checking app version...");

				// Each phase stops at its first failure: cancellation is requested and the rest of
				// the step is skipped.
				if (!projectFileOpenerUI.CheckProjectVersion()) {
					info.RequestCancellation();
					return;
				}

				info.ReportMessage("Loading app...");

				if (!projectFileOpenerUI.LoadProject(info))
				{
					info.RequestCancellation();
					return;
				}

				// The loaded project gets a new random ID before conversion, so the new app does
				// not keep the ID stored in the file it was loaded from.
				projectFileOpenerUI.LoadResult.Project.ID = Guid.NewGuid();

				info.ReportMessage("Saving app...");

				if (!projectFileOpenerUI.ConvertProject(info, true))
					info.RequestCancellation();
			});
		}

		private void AddUploadToVersionControlServerStep(IProcess process, UploadProjectInfo uploadProjectInfo, IProjectFileOpenerUI projectFileOpenerUI)
		{
			process.AddStep("Upload app", false, info =>
			{
				info.ReportMessage("Uploading app...");

				if (!projectUploaderUI.UploadNewProject(projectFileOpenerUI.LoadResult.Project, uploadProjectInfo))
					info.RequestCancellation();
			});
		}

		private class InitializationInfo
		{
			public ISprintrProject SprintrProject { get; set; }
		}
	}
}
