/*
 * Builds and runs a titled Process that extracts a project package into the config's project
 * directory, runs the project initializer's steps, and then opens the resulting project file. The
 * extraction step writes the package files and the project file in two separate calls. If writing
 * the project file fails, the user is shown the error and the step is marked cancelled. The
 * project directory is registered as an allowed path only while the process runs. Returns null
 * when the run does not succeed, and otherwise the project that was opened.
 */
using Ionic.Zip;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Packages;
using Zenranix.Modeler.ProjectHandling.Creators;
using Zenranix.Modeler.ProjectHandling.Openers;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Progress;

namespace Zenranix.Modeler.ProjectHandling.Packages
{
	[Service]
	internal class ProjectPackageImporter : IProjectPackageImporter
	{
		private readonly IFileSystem fileSystem;

		private readonly IPackageExtractor packageExtractor;

		private readonly IProjectInitializer projectInitializer;

		private readonly IProjectFileOpenerUIFactory projectFileOpenerUIFactory;

		private readonly IProcessRunnerFactory processRunnerFactory;

		private readonly IDialogs dialogs;

		public ProjectPackageImporter(IFileSystem fileSystem, IPackageExtractor packageExtractor, IProjectInitializer projectInitializer, IProjectFileOpenerUIFactory projectFileOpenerUIFactory, IProcessRunnerFactory processRunnerFactory, IDialogs dialogs)
		{
			this.fileSystem = fileSystem;
			this.packageExtractor = packageExtractor;
			this.projectInitializer = projectInitializer;
			this.projectFileOpenerUIFactory = projectFileOpenerUIFactory;
			this.processRunnerFactory = processRunnerFactory;
			this.dialogs = dialogs;
		}

		public IProject Import(CreateProjectConfig config, ZipFile zipFile, ModelerPackage package, string title, bool isNewProject)
		{
			Process process = new Process(title);
			process.AddStep("Extract package", reportsProgress: false, delegate(IProgressInfo info)
			{
				info.ReportMessage("Extracting package...");
				fileSystem.CreateDirectory(config.ProjectDirectory);
				packageExtractor.Extract(zipFile, package.FilePaths, config.ProjectDirectory);
				// The project file is extracted on its own, from the package's path to the path
				// the config expects, so its name can differ inside the archive.
				Result result = packageExtractor.ExtractProjectFile(zipFile, package.ProjectFilePath, config.ProjectFilePath);
				if (result.Failed)
				{
					dialogs.Info(result.ErrorMessage, result.Exception?.ToString() ?? "");
					info.Cancelled = true;
				}
			});
			// The initialization steps are added after the extraction step, so they follow it in
			// the process.
			projectInitializer.AddInitializationSteps(config, process);
			IProcessRunner processRunner = processRunnerFactory.Create(process);
			// The finally block removes the allowed path whether Run returns true, returns false
			// or throws. The project is opened only after that removal.
			fileSystem.AddAllowedPath(config.ProjectDirectory);
			try
			{
				if (!processRunner.Run())
				{
					return null;
				}
			}
			finally
			{
				fileSystem.RemoveAllowedPath(config.ProjectDirectory);
			}
			IProject project = projectFileOpenerUIFactory.Create(config.ProjectFilePath, isNewProject).OpenProject().Project;
			return project;
		}
	}
}
