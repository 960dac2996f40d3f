/*
 * Guards the clean, deploy, archive and run commands behind shared prerequisite checks before
 * passing them to the deployer or the local runner. Each command first requires all documents to
 * be saved, a valid JDK for the project's Java version and a supported Gradle directory. A failed
 * JDK or Gradle check shows a message that offers to open the Preferences dialog. Clean, deploy
 * and archive also need the local runner to stop successfully; Run does not stop it.
 */
using System.Collections.Generic;

using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.RuntimeConnector;
using Zenranix.Modeler.Runners;
using Zenranix.Modeler.Settings;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Profiling;

namespace Zenranix.Modeler.Deployment;

[Service(typeof(IDeployAndRunUtil))]
class DeployAndRunUtil : IDeployAndRunUtil, Main.IDeployAndRunUtil
{
	private readonly IDeployer deployer;
	private readonly ILocalRunner localRunner;
	private readonly IDocumentManager documentManager;
	private readonly IModelerSettingsManager modelerSettingsManager;
	private readonly IPreferencesDialogManager preferencesDialogManager;
	private readonly IDialogs dialogs;
	private readonly IJdkLocationService jdkLocationService;
	private readonly IGradleLocationService gradleLocationService;
	private readonly IJavaLocationProvider javaLocationProvider;

	public DeployAndRunUtil(IDeployer deployer, ILocalRunner localRunner, IDocumentManager documentManager,
		IModelerSettingsManager modelerSettingsManager, IPreferencesDialogManager preferencesDialogManager,
		IDialogs dialogs, IJdkLocationService jdkLocationService, IGradleLocationService gradleLocationService,
		IJavaLocationProvider javaLocationProvider)
	{
		this.deployer = deployer;
		this.localRunner = localRunner;
		this.documentManager = documentManager;
		this.modelerSettingsManager = modelerSettingsManager;
		this.preferencesDialogManager = preferencesDialogManager;
		this.dialogs = dialogs;
		this.jdkLocationService = jdkLocationService;
		this.gradleLocationService = gradleLocationService;
		this.javaLocationProvider = javaLocationProvider;
	}

	public void Clean(IProject project)
	{
		// The && short-circuits, so the runner is stopped only after the prerequisites pass, and
		// nothing is cleaned if Stop returns false.
		if (this.CheckPrerequisites(project.Settings.RuntimeSettings.JavaVersion) && this.localRunner.Stop())
		{
			this.deployer.Clean(project);
		}
	}

	public void Deploy(IProject project, IConfiguration configuration, bool showSuccessDialog)
	{
		if (this.CheckPrerequisites(project.Settings.RuntimeSettings.JavaVersion) && this.localRunner.Stop())
		{
			this.deployer.DeployForEclipse(project, configuration, showSuccessDialog);
		}
	}

	public void CreateDeploymentArchive(IProject project)
	{
		if (this.CheckPrerequisites(project.Settings.RuntimeSettings.JavaVersion) && this.localRunner.Stop())
		{
			this.deployer.CreateDeploymentArchive(project);
		}
	}

	public void Run(IProject project, IConfiguration configuration)
	{
		using (PerformanceLogger.Measure(500))
		{
			if (this.CheckPrerequisites(project.Settings.RuntimeSettings.JavaVersion))
			{
				this.localRunner.Run(project, configuration);
			}
		}
	}

	// The core's (ModelerGui's) form of these calls: with the app's active configuration.
	void Main.IDeployAndRunUtil.Deploy(IProject project, bool showSuccessDialog) =>
		Deploy(project, project.Settings.ConfigurationSettings.ActiveConfiguration, showSuccessDialog);

	void Main.IDeployAndRunUtil.Run(IProject project) => Run(project, project.Settings.ConfigurationSettings.ActiveConfiguration);

	private bool CheckPrerequisites(JavaVersion javaVersion)
	{
		using (PerformanceLogger.Measure(503))
		{
			// The checks run in order and stop at the first failure, so at most one preferences
			// message appears; a refusal to save documents shows none from this class.
			return this.documentManager.EnsureAllDocumentsSaved() && this.CheckJdkValid(javaVersion) &&
				   this.CheckGradleValid();
		}
	}

	private bool CheckJdkValid(JavaVersion javaVersion)
	{
		// The JDK directory is looked up for the project's Java version, so projects with
		// different versions check different directories.
		var directory = this.javaLocationProvider.JavaHomeDir(javaVersion);

		var result = this.jdkLocationService.DoesDirectoryContainRequiredJdk(directory, javaVersion);
		if (!result.Successful)
		{
			this.ShowEditPreferencesDialog($"JDK {javaVersion.Number()}", result.ErrorMessage);
			return false;
		}

		return true;
	}

	private bool CheckGradleValid()
	{
		// The Gradle location comes from the modeler-wide settings, not from the project.
		var gradleDir = this.modelerSettingsManager.Settings.GradleLocation;
		var result = this.gradleLocationService.DoesDirectoryContainSupportedGradle(gradleDir);
		if (!result.Successful)
		{
			this.ShowEditPreferencesDialog("Gradle", result.ErrorMessage);
			return false;
		}

		return true;
	}

	private void ShowEditPreferencesDialog(string tool, string problem)
	{
		// The tool argument fills the hint; for the JDK check it is "JDK " followed by the version
		// number.
		var message = problem +
					  $"\r\n\r\nPlease check the {tool} directory in the Deployment tab of the Preferences dialog (Edit > Preferences).";

		const string editPreferences = "Edit preferences";
		var result =
			this.dialogs.AskInfo(message,
				new List<LocalizableString> { editPreferences, "Cancel" }, editPreferences);
		// The returned choice is compared with the Edit preferences label, which is also the
		// default button; any other answer, including Cancel, just closes the message.
		if (result == editPreferences)
		{
			this.preferencesDialogManager.Show();
		}
	}
}
