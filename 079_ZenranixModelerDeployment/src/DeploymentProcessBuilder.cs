/*
 * Turns a clean, deploy, run, package or versioned-package request into an ordered list of steps
 * on an IProcess, where each step runs every injected deployment worker for one deployment phase.
 * The public entry points only choose a configuration and a mode, and AddBuildSteps decides which
 * phases are queued. The step closures share the original project and a cloned deployment project
 * that the transform step creates when it runs. Steps run later, in the order they were added,
 * inside profiling scopes and with protected modules unlocked.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Zenranix.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Main.FileSystems;
using Zenranix.Modeler.ProtectedModules;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Settings;
using Zenranix.Modeler.Sprintr.Api;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Storage.Operations;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Profiling;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.Modeler.Utility.Versioning;
using Newtonsoft.Json.Linq;

namespace Zenranix.Modeler.Deployment
{
	[Service]
	public class DeploymentProcessBuilder: IDeploymentProcessBuilder
	{
		/// <summary>
		/// Serves both as the step title and as the profiling label of the save step.
		/// </summary>
		private const string SAVE_MODEL_TO_DEPLOYMENT_DIR = "Save model to deployment directory";

		private readonly IJavaLocationProvider javaLocationProvider;
		private readonly IGradleLocationProvider gradleLocationProvider;
		/// <summary>
		/// Every phase calls all of these in enumeration order, so that order is also the order in
		/// which workers act within a phase.
		/// </summary>
		private readonly IEnumerable<IDeploymentWorker> deploymentWorkers;
		private readonly IFileSystemPluginRegistry fileSystemPluginRegistry;
		private readonly IProtectedModulesUnlocker protectedModulesUnlocker;
		private readonly IApplicationRunModeProvider applicationRunModeProvider;
		private readonly ISprintrProjectManager sprintrProjectManager;
		/// <summary>
		/// Holds the settings from the most recent call to any Add*Steps method; a later call
		/// replaces them even if earlier steps have not run yet.
		/// </summary>
		public DeploymentSettings DeploymentSettings => deploymentSettings;

		private DeploymentSettings deploymentSettings;

		public DeploymentProcessBuilder(
			IJavaLocationProvider javaLocationProvider,
			IGradleLocationProvider gradleLocationProvider,
			IEnumerable<IDeploymentWorker> deploymentWorkers,
			IFileSystemPluginRegistry fileSystemPluginRegistry,
			IProtectedModulesUnlocker protectedModulesUnlocker,
			IApplicationRunModeProvider applicationRunModeProvider,
			ISprintrProjectManager sprintrProjectManager)
		{
			this.javaLocationProvider = javaLocationProvider;
			this.gradleLocationProvider = gradleLocationProvider;
			this.deploymentWorkers = deploymentWorkers;
			this.fileSystemPluginRegistry = fileSystemPluginRegistry;
			this.protectedModulesUnlocker = protectedModulesUnlocker;
			this.applicationRunModeProvider = applicationRunModeProvider;
			this.sprintrProjectManager = sprintrProjectManager;
		}

		/// <summary>
		/// Clean uses the project's default configuration, and AddBuildSteps returns right after
		/// the Clean phase, so no finalize step is queued.
		/// </summary>
		public void AddCleanSteps(IProcess process, IProject project)
		{
			var originalProject = project;
			AddBuildSteps(process, originalProject, Configuration.GetDefaultConfiguration(project), DeploymentMode.Clean);
		}

		public void AddDeploySteps(IProcess process, IProject project, IConfiguration configuration, bool generateFullJavaDebugInfo)
		{
			var originalProject = project;
			AddBuildSteps(process, originalProject, configuration, DeploymentMode.Deploy, generateFullJavaDebugInfo: generateFullJavaDebugInfo);
		}

		public void AddRunSteps(IProcess process, IProject project, IConfiguration configuration, bool updateRunningProject, bool generateFullJavaDebugInfo)
		{
			using (PerformanceLogger.Measure(PerformanceLogDefinitions.DeploymentRun, null))
			{
				var originalProject = project;
				// Updating a running project uses its own mode, which later skips both the
				// synchronize step and the forced clean.
				var mode = updateRunningProject ? DeploymentMode.UpdateRunningProject : DeploymentMode.Run;
				AddBuildSteps(process, originalProject, configuration, mode, generateFullJavaDebugInfo: generateFullJavaDebugInfo);
			}
		}

		public void AddPackageSteps(IProcess process, IProject project, string mdaFilePath, bool generateFullJavaDebugInfo)
		{
			var originalProject = project;
			AddBuildSteps(process, originalProject, Configuration.GetDefaultConfiguration(project), DeploymentMode.Package, mdaFilePath: mdaFilePath, generateFullJavaDebugInfo: generateFullJavaDebugInfo);
		}

		/// <summary>
		/// A versioned package uses the default configuration, leaves full Java debug info off and
		/// flags the synchronize step with BuildVersionedDeploymentPackage.
		/// </summary>
		public void AddVersionedPackageSteps(IProcess process, IProject project, string mdaFilePath)
		{
			var originalProject = project;
			AddBuildSteps(process, originalProject, Configuration.GetDefaultConfiguration(project), DeploymentMode.Package, mdaFilePath: mdaFilePath, isVersionedDeploymentPackage: true);
		}

		private void AddBuildSteps(IProcess process, IProject originalProject, IConfiguration configuration, DeploymentMode mode, string mdaFilePath = "", bool generateFullJavaDebugInfo = false, bool isVersionedDeploymentPackage = false)
		{
			// The project's Java version selects the configured JDK; the Java home and exe path
			// come out null when no JDK is configured for that version.
			var javaVersion = originalProject.Settings.RuntimeSettings.JavaVersion;

			var workingSettings = new DeploymentSettings()
			{
				Configuration = configuration,
				Mode = mode,
				JavaHomeDir = javaLocationProvider.JavaHomeDir(javaVersion),
				JavaExePath = javaLocationProvider.JavaExePath(javaVersion),
				GradleExePath = gradleLocationProvider.GradleExePath,
				ExtraGradleArguments = gradleLocationProvider.ExtraGradleArguments,
				MdaFilePath = mdaFilePath,
				GenerateFullJavaDebugInfo = generateFullJavaDebugInfo,
				IsConsoleMode = this.applicationRunModeProvider.IsHeadless(),
			};
			deploymentSettings = workingSettings;

			// Create last known deployment ID. This will be used for maintaining a consistent DeploymentID during the deployment process.
			originalProject.DeploymentID = DateTime.Now.Ticks.ToString(CultureInfo.InvariantCulture);

			// The Sprintr lookup happens only outside console mode; when no Sprintr project is
			// found, the project's own name is used.
			if(!workingSettings.IsConsoleMode)
			{
				originalProject.SprintrProjectName = this.sprintrProjectManager.GetSprintrProject(originalProject.FilePath)?.Name ?? originalProject.Name;
			}

			// Clean and UpdateRunningProject get no synchronize step; for example, a headless
			// versioned package synchronizes with Deploy, Headless and
			// BuildVersionedDeploymentPackage combined.
			if(mode != DeploymentMode.UpdateRunningProject && mode != DeploymentMode.Clean)
			{
				fileSystemPluginRegistry.AddSynchronizeStep(process,
					() => originalProject,
					SynchronizeMode.Deploy | (workingSettings.IsConsoleMode ? SynchronizeMode.Headless : 0)
					| (isVersionedDeploymentPackage? SynchronizeMode.BuildVersionedDeploymentPackage : 0));
			}

			var combinedDeploymentSettings = workingSettings;
			// Init and CheckPrerequisites work on the original project, because the clone does not
			// exist until TransformModel runs.
			AddBuildStep(DeploymentPhase.Init, process, combinedDeploymentSettings, originalProject);
			AddBuildStep(DeploymentPhase.CheckPrerequisites, process, combinedDeploymentSettings, originalProject);

			// This is decided while steps are added, not when they run: Clean and Package always
			// clean, and Deploy or Run clean only when metadata.json is missing, unreadable or
			// from another runtime version.
			if(mode == DeploymentMode.Clean || mode == DeploymentMode.Package || IsFirstTimeDeployment(originalProject))
			{
				AddBuildStep(DeploymentPhase.Clean, process, combinedDeploymentSettings, originalProject);
			}

			if(mode == DeploymentMode.Clean)
			{
				return;
			}

			// Every later closure captures this variable, and it stays null until the
			// TransformModel step runs, so those steps rely on that step running first.
			Zenranix.Modeler.Core.IProject deploymentProject = null;
			AddBuildStepWithOverride(DeploymentPhase.TransformModel, process, combinedDeploymentSettings, () =>
			{
				// Each run of the process makes a fresh shallow clone, so the transform and the
				// later phases work on the clone rather than on the original project.
				deploymentProject = ProjectStructureManager.ShallowCloneProject(originalProject);
				return deploymentProject;
			});
			AddBuildStepWithOverride(DeploymentPhase.GenerateFiles, process, combinedDeploymentSettings, () => deploymentProject);
			AddBuildStepWithOverride(DeploymentPhase.BeforeBuild, process, combinedDeploymentSettings, ()=> deploymentProject);
			AddBuildStepWithOverride(DeploymentPhase.Build, process, combinedDeploymentSettings, () => deploymentProject);

			// Unlike the phase steps, this step reports progress; it writes the cloned model to
			// its MdpFilePath after Build and before AfterBuild.
			process.AddStep(SAVE_MODEL_TO_DEPLOYMENT_DIR, true, info =>
			{
				using (PerformanceLogger.Measure((int) DeploymentPhasePerformanceLogDefinition.SaveModelToDeploymentDirectory, "Deployment Phase - " + SAVE_MODEL_TO_DEPLOYMENT_DIR))
				{
					ExportModel(deploymentProject, info);
				}
			});

			AddBuildStepWithOverride(DeploymentPhase.AfterBuild, process, combinedDeploymentSettings, () => deploymentProject);
			AddBuildStepWithOverride(DeploymentPhase.Bundle, process, combinedDeploymentSettings, () => deploymentProject);

			if (mode == DeploymentMode.Package)
			{
				// The MDA is created only in Package mode, after Bundle.
				AddBuildStepWithOverride(DeploymentPhase.CreateMda, process, combinedDeploymentSettings, () => deploymentProject);
			}
			// Finalize is queued through AddFinalizeStep and receives the original project, not
			// the clone.
			AddFinalizeStep(process, combinedDeploymentSettings, originalProject);
		}

		/// <summary>
		/// The project is fixed when the step is added, and no project override is applied around
		/// the workers.
		/// </summary>
		private void AddBuildStep(DeploymentPhase phase, IProcess process, DeploymentSettings settings, Zenranix.Modeler.Core.IProject project)
		{
			process.AddStep(LocalizedEnumUtil.GetLocalizedCaption(phase), false,
				info =>
				{
					using (PerformanceLogger.Measure((int) DeploymentPerformanceLoggerUtil.ConvertDeploymentPhaseToPerformanceLogDefinition(phase), "Deployment Phase - " + EnumUtil.GetCaption(phase)))
					{
						protectedModulesUnlocker.Do(true, () =>
						{
							ExecuteDeploymentWorkForPhase(phase, project, settings, info);
						});
					}
				});
		}

		/// <summary>
		/// getProject is called only when the step runs, which lets it see the clone made by an
		/// earlier step; DoWithOverride applies that project for the whole of the phase's work.
		/// </summary>
		private void AddBuildStepWithOverride(DeploymentPhase phase, IProcess process, DeploymentSettings settings, Func<Zenranix.Modeler.Core.IProject> getProject)
		{
			process.AddStep(LocalizedEnumUtil.GetLocalizedCaption(phase), false,
				info =>
				{
					Zenranix.Modeler.Core.IProject project;

					using (PerformanceLogger.Measure((int) DeploymentPerformanceLoggerUtil.ConvertDeploymentPhaseToPerformanceLogDefinition(phase), "Deployment Phase - " + EnumUtil.GetCaption(phase)))
					{
						project = getProject();
						protectedModulesUnlocker.Do(true, () =>
						{
							ProjectStructureManager.DoWithOverride(project, () =>
							{
								ExecuteDeploymentWorkForPhase(phase, project, settings, info);
							});
						});
					}
				});
		}

		/// <summary>
		/// Finalize workers receive a FinalizeProgressInfo, which never reports cancellation, so
		/// every worker runs its Finalize work even after a cancel.
		/// </summary>
		private void AddFinalizeStep(IProcess process, DeploymentSettings settings, Zenranix.Modeler.Core.IProject project)
		{
			process.AddFinalizeStep(Localizations.NotI18n(EnumUtil.GetCaption(DeploymentPhase.Finalize)), false, info =>
			{
				using (PerformanceLogger.Measure((int) DeploymentPhasePerformanceLogDefinition.Finalize, "Deployment Phase - " + EnumUtil.GetCaption(DeploymentPhase.Finalize)))
				{
					info.ReportMessage("Cleaning up...");
					protectedModulesUnlocker.Do(true, () =>
					{
						// Ignore cancellation.
						var finalizeInfo = new FinalizeProgressInfo(info);
						ExecuteDeploymentWorkForPhase(DeploymentPhase.Finalize, project, settings, finalizeInfo);
					});
				}
			});
		}

		/// <summary>
		/// Uses the same unlock and override wrapping as the clone phases, and writes through a
		/// DeploymentModelWriter built on Database.TypeCache.
		/// </summary>
		private void ExportModel(Zenranix.Modeler.Core.IProject deploymentProject, IProgressInfo info)
		{
			info.ReportMessage("Saving model to deployment directory...");

			protectedModulesUnlocker.Do(true, () =>
			{
				ProjectStructureManager.DoWithOverride(deploymentProject, () =>
				{
					new DeploymentModelWriter(Database.TypeCache).Deploy(deploymentProject, deploymentProject.MdpFilePath, info);
				});
			});
		}

		/// <summary>
		/// Cancellation is checked after each worker; for example, with three workers and a cancel
		/// during the first, the second and third are not called for this phase.
		/// </summary>
		private void ExecuteDeploymentWorkForPhase(DeploymentPhase phase, Zenranix.Modeler.Core.IProject project, DeploymentSettings settings, IProgressInfo info)
		{
			foreach (var deploymentWorker in deploymentWorkers)
			{
				var description = $"Deployment - {EnumUtil.GetCaption(phase)} - {deploymentWorker}";
				using (PerformanceLogger.Measure(PerformanceLogDefinitions.DeploymentWork, description))
				{
					deploymentWorker.DoWork(phase, project, settings, info);
					if (info.IsCancellationRequested)
						break;
				}
			}
		}

		/// <summary>
		/// Forwards messages and progress to the wrapped reporter but always reports no
		/// cancellation, with CancellationToken.None and cancellation methods that do nothing.
		/// </summary>
		private class FinalizeProgressInfo: IProgressInfo
		{
			private readonly IReportProgress mainProgressInfo;

			public FinalizeProgressInfo(IReportProgress mainProgressInfo)
			{
				this.mainProgressInfo = mainProgressInfo;
			}

			public void RequestCancellation()
			{
			}

			public bool IsCancellationRequested => false;

			public bool CancellationPending => false;

			/// <summary>
			/// Stored when set but never read by this class.
			/// </summary>
			public bool Cancelled { get; set; }

			public void ReportMessage(LocalizableString message)
			{
				this.mainProgressInfo.ReportMessage(message);
			}

			public void ReportProgress(long current, long total)
			{
				this.mainProgressInfo.ReportProgress(current, total);
			}

			public System.Threading.CancellationToken CancellationToken => System.Threading.CancellationToken.None;

			public void ThrowIfCancellationRequested()
			{
			}
		}

		/// <summary>
		/// Returns true when metadata.json is missing, cannot be read or parsed, or has a
		/// RuntimeVersion other than the current version with build number; a missing property
		/// casts to null and counts as different.
		/// </summary>
		private static bool IsFirstTimeDeployment(Zenranix.Modeler.Core.IProject deploymentProject)
		{
			var metadataPath = MetadataFileGenerator.GetMetadataFilePath(deploymentProject);
			if (!System.IO.File.Exists(metadataPath))
				return true;

			try
			{
				var metadataJson = JObject.Parse(System.IO.File.ReadAllText(metadataPath));

				return (string) metadataJson["RuntimeVersion"] != ModelerVersion.GetVersionWithBuildNumber();
			}
			catch
			{
				return true;
			}
		}
	}
}
