/*
 * Carries out the separate phases of a deployment, which the caller invokes one by one: preparing
 * directories and build files, checking the project for problems, cleaning, copying and generating
 * files, compiling Java, and packaging an MDA archive. The cleaning and copying phases run Gradle
 * targets through RunBuild and turn an unsuccessful Result into a DeploymentPhaseException, while
 * CompileJava returns its Result to the caller. PrepareDeployment is the phase that writes the
 * Gradle and Ant build files. File generation is timed with PerformanceLogger and checks the
 * cancellation token between steps.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;

using Zenranix.Modeler.CodeActions;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Constants;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Deployment.Build.Scripts;
using Zenranix.Modeler.Deployment.Mda;
using Zenranix.Modeler.Main.FileSystems;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Checks;
using Zenranix.Modeler.RuntimeConnector;
using Zenranix.Modeler.Runners;
using Zenranix.Modeler.ScheduledEvents;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Profiling;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.Modeler.Utility.Versioning;

using Newtonsoft.Json;


namespace Zenranix.Modeler.Deployment;

[Service(typeof(ICoreDeploymentWork))]
public class CoreDeploymentWork : ICoreDeploymentWork
{
	private readonly IMetadataFileGenerator metadataFileGenerator;

	private readonly IEnumerable<ICodeFilesManager> codeFilesManagers;

	private readonly IRunFilesGenerator runFilesGenerator;

	private readonly IFileSystem fileSystem;

	/// <summary>
	/// The deployment configuration is read on first use by build-file or run-file generation and
	/// is then reused for the lifetime of this instance.
	/// </summary>
	private readonly Lazy<DeploymentConfig> config;

	/// <summary>
	/// Build tools keyed by Name; the constructor throws if two tools share a name, or if none is
	/// named "Gradle".
	/// </summary>
	private readonly Dictionary<string, IBuildTool> buildGenerators;

	private readonly IFileSystemPluginRegistry fileSystemPluginRegistry;

	private readonly IProjectChecker projectChecker;

	private readonly IBackgroundChecker backgroundChecker;

	private readonly IStartupInfoProvider startupInfoProvider;

	private readonly IMdaPackageBuilder mdaPackageBuilder;

	/// <summary>
	/// Every build target in this class runs through the Gradle tool; the Ant tool is used only to
	/// generate its build file.
	/// </summary>
	private readonly IBuildTool gradleBuildTool;

	public CoreDeploymentWork(IMetadataFileGenerator metadataFileGenerator,
		IEnumerable<ICodeFilesManager> codeFilesManagers, IRunFilesGenerator runFilesGenerator,
		IFileSystem fileSystem, IEnumerable<IBuildTool> buildGenerators,
		IFileSystemPluginRegistry fileSystemPluginRegistry,
		IBackgroundChecker backgroundChecker,
		IProjectChecker projectChecker,
		IStartupInfoProvider startupInfoProvider,
		IMdaPackageBuilder mdaPackageBuilder)
	{
		this.metadataFileGenerator = metadataFileGenerator;
		this.codeFilesManagers = codeFilesManagers;
		this.runFilesGenerator = runFilesGenerator;
		this.fileSystem = fileSystem;
		this.buildGenerators = buildGenerators.ToDictionary(x => x.Name);
		this.fileSystemPluginRegistry = fileSystemPluginRegistry;
		this.backgroundChecker = backgroundChecker;
		this.projectChecker = projectChecker;
		this.startupInfoProvider = startupInfoProvider;
		this.mdaPackageBuilder = mdaPackageBuilder;

		this.config = new(new DeploymentConfigProvider().GetDeploymentConfig);
		this.gradleBuildTool = this.buildGenerators["Gradle"];
	}

	public void PrepareDeployment(IProject project, DeploymentSettings settings, IProgressInfo info)
	{
		info.ReportMessage("Preparing deployment...");
		this.fileSystemPluginRegistry.CreateFileSystemStructure(project);
		this.fileSystem.CreateDirectory(Path.Combine(project.DeploymentDir, "log"));
		this.GenerateBuildFile(project, settings);
	}

	public void CheckForErrors(IProject project, DeploymentSettings settings, IProgressInfo info)
	{
		info.ReportMessage("Checking for errors...");

		IProblems problems;
		// Console mode checks the project directly, with no cancellation; otherwise the background
		// checker's result is used.
		if (settings.IsConsoleMode)
		{
			problems = this.projectChecker.Check(project, CancellationToken.None);
		}
		else
		{
			problems = this.backgroundChecker.Check();
		}

		// A cancelled check returns without throwing, even when problems were found, so
		// cancellation is not reported as an error here.
		if (info.IsCancellationRequested)
		{
			return;
		}

		// A null result counts as a failed check, not as a project with no problems.
		if (problems is null)
		{
			throw new DeploymentException("An error occurred while checking the project for errors.", "");
		}

		// Only errors block deployment; problems that are not errors pass this check.
		if (problems.HasErrors)
		{
			throw new DeploymentCheckException("The project cannot be deployed, because it contains errors.",
				problems.GetAllProblems());
		}
	}

	public void CleanDeploymentDirectory(IProject project, DeploymentSettings settings, IProgressInfo info)
	{
		info.ReportMessage("Cleaning deployment directory...");

		// The temp directory is deleted before Gradle's clean target runs, and a failed clean
		// throws DeploymentPhaseException.
		this.fileSystem.DeleteDirectory(Locations.GetTempDirectory(project));

		var result = RunBuild(project, settings, info, "clean");
		if (!result.Successful)
		{
			throw new DeploymentPhaseException("cleaning the deployment directory", result.ErrorMessage);
		}
	}

	public void WriteFiles(IProject project, DeploymentSettings settings, IProgressInfo info,
		bool generateForLocalDeployment)
	{
		using (PerformanceLogger.Measure(504))
		{
			info.ReportMessage("Writing files...");
			this.CopyFiles(project, settings, info);
			this.GenerateFiles(project, settings, generateForLocalDeployment, info.CancellationToken);
		}
	}

	public void UpdateFiles(IProject project, IProgressInfo info)
	{
		using (PerformanceLogger.Measure(504))
		{
			// This is a lighter refresh than WriteFiles: no Gradle target runs, the translation
			// bundle is regenerated, and only managers with SupportsUpdate rewrite their files.
			new TranslationBundleGenerator(project).GenerateTranslationBundle();

			var cancellationToken = info.CancellationToken;
			foreach (var codeFilesManager in this.codeFilesManagers.Where(m => m.SupportsUpdate))
			{
				codeFilesManager.WriteFiles(project, cancellationToken);
			}
		}
	}

	private void CopyFiles(IProject project, DeploymentSettings settings, IProgressInfo info)
	{
		using (PerformanceLogger.Measure(504))
		{
			// Both targets go to Gradle in one call, clean-excluded-jars before deploy, and a
			// failure in either is reported under a single combined phase name.
			var result = this.RunBuild(project, settings, info, "clean-excluded-jars", "deploy");
			if (!result.Successful)
			{
				throw new DeploymentPhaseException("cleaning excluded jar files & copying files", result.ErrorMessage);
			}
		}
	}

	private void GenerateFiles(IProject project, DeploymentSettings settings, bool generateForLocalDeployment, CancellationToken cancellationToken)
	{
		using (PerformanceLogger.Measure(504))
		{
			using (PerformanceLogger.Measure(504, "Zenranix.Modeler.Deployment.CoreDeploymentWork.GenerateFiles - codeFilesManagers"))
				foreach (var codeFilesManager in this.codeFilesManagers)
				{
					// Cancellation is checked before each manager and before each later step. A
					// cancel therefore stops at the next boundary with OperationCanceledException,
					// unless a manager observes the token itself.
					cancellationToken.ThrowIfCancellationRequested();
					using (PerformanceLogger.Measure(504, $"Zenranix.Modeler.Deployment.CoreDeploymentWork.GenerateFiles - codeFilesManagers - {codeFilesManager.GetType().Name}"))
					{
						codeFilesManager.WriteFiles(project, cancellationToken);
					}
				}

			cancellationToken.ThrowIfCancellationRequested();
			using (PerformanceLogger.Measure(504, "Zenranix.Modeler.Deployment.CoreDeploymentWork.GenerateFiles - GenerateRunFiles"))
			{
				this.runFilesGenerator.GenerateRunFiles(project, settings, this.config.Value);
			}

			cancellationToken.ThrowIfCancellationRequested();
			using (PerformanceLogger.Measure(504, "Zenranix.Modeler.Deployment.CoreDeploymentWork.GenerateFiles - GenerateTranslationBundle"))
			{
				new TranslationBundleGenerator(project).GenerateTranslationBundle();
			}

			cancellationToken.ThrowIfCancellationRequested();
			using (PerformanceLogger.Measure(504, "Zenranix.Modeler.Deployment.CoreDeploymentWork.GenerateFiles - GenerateMetadataFile"))
			{
				this.metadataFileGenerator.GenerateMetadataFile(project);
			}

			// Config and certificate files are written only for a local deployment.
			if (generateForLocalDeployment)
			{
				using (PerformanceLogger.Measure(504, "Zenranix.Modeler.Deployment.CoreDeploymentWork.GenerateFiles - GenerateConfigFile"))
				{
					// Startup info is built for the configuration chosen in the deployment
					// settings.
					var startupInfo = this.startupInfoProvider.GetStartupInfo(project, settings.Configuration);
					ConfigFileGenerator.GenerateConfigFile(project, startupInfo);
				}

				using (PerformanceLogger.Measure(504, "Zenranix.Modeler.Deployment.CoreDeploymentWork.GenerateFiles - GenerateCertificateFiles"))
				{
					new CertificateFilesGenerator(project).GenerateCertificateFiles();
				}
			}
		}
	}

	public Result CompileJava(IProject project, DeploymentSettings settings, IProgressInfo info, bool cleanClassFiles)
	{
		// Targets are collected in order. With cleanClassFiles true the list is
		// [clean-custom-classes, compile, package]; otherwise it is [compile, package]. The Result
		// is returned, not thrown, so the caller decides what a failed compile means.
		var targets = new List<string>();
		if (cleanClassFiles)
		{
			targets.Add("clean-custom-classes");
		}

		targets.Add("compile");
		targets.Add("package");

		using (PerformanceLogger.Measure(504, "Zenranix.Modeler.Deployment.CoreDeploymentWork.CompileJava - Clean/Compile"))
		{
			return this.RunBuild(project, settings, info, targets.ToArray());
		}
	}

	public void BuildDeploymentPackage(IProject project, string mdaFilePath, IProgressInfo info)
	{
		try
		{
			this.mdaPackageBuilder.BuildPackage(project, mdaFilePath, info);
		}
		catch (Exception e)
		{
			throw new DeploymentPhaseException("creating the deployment package", e.ToString());
		}
	}

	private Result RunBuild(IProject project, DeploymentSettings settings, IProgressInfo info,
		params string[] targets)
	{
		// The targets reach Gradle as one array, in the order given, together with the progress
		// info.
		return this.gradleBuildTool.Run(project, settings, targets, info);
	}

	private void GenerateBuildFile(IProject project, DeploymentSettings settings)
	{
		// A Gradle build file and an Ant build file are written from the same settings and the
		// same lazily loaded config; the Ant lookup throws KeyNotFoundException if no tool is
		// named "Ant".
		this.gradleBuildTool.GenerateBuildFile(project, settings, this.config.Value);
		this.buildGenerators["Ant"].GenerateBuildFile(project, settings, this.config.Value);
	}
}
