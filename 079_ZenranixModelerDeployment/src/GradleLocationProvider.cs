/*
 * Reports where Gradle lives and which Gradle options to use, reading the modeler settings on
 * every access. It also keeps the process runner's allowed paths in line with the configured
 * Gradle home: the home is registered once at construction and moved again each time the settings
 * are saved.
 */
using System;
using Zenranix.Common;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Processes;

namespace Zenranix.Modeler.Deployment
{
	[Service]
	public class GradleLocationProvider : IGradleLocationProvider
	{
		private readonly IModelerSettingsManager modelerSettingsManager;
		private readonly IProcessRunner processRunner;
		private readonly IGradleLocationService gradleLocationService;
		/// <summary>
		/// Remembers the Gradle home that was added to the allowed paths, so it can be removed
		/// after the setting changes.
		/// </summary>
		private string currentGradleHomeDir;
		
		public GradleLocationProvider([NotNull] IModelerSettingsManager modelerSettingsManager, [NotNull] IProcessRunner processRunner, [NotNull] IGradleLocationService gradleLocationService)
		{
			this.modelerSettingsManager = modelerSettingsManager ?? throw new ArgumentNullException("modelerSettingsManager");
			this.processRunner = processRunner ?? throw new ArgumentNullException("processRunner");
			this.gradleLocationService = gradleLocationService ?? throw new ArgumentNullException("gradleLocationService");
			InitializeProcessRunner();
			// The subscription comes after the first registration, so every later save swaps the
			// allowed path.
			modelerSettingsManager.SettingsSaved += this.OnModelerSettingsChanged;
		}
		
		/// <summary>
		/// Recomputed from the settings on each access, so GradleExePath follows a changed setting
		/// at once.
		/// </summary>
		private string GradleHomeDir => FileSystem.GetTargetPath(modelerSettingsManager.Settings.GradleLocation);

		public string GradleExePath => gradleLocationService.GetGradleRunnerPath(GradleHomeDir);

		public bool UseCustomRepos => modelerSettingsManager.Settings.UseCustomReposForGradle;

		public string CustomRepos => modelerSettingsManager.Settings.CustomReposForGradle;

		public string ExtraGradleArguments => modelerSettingsManager.Settings.ExtraGradleArguments;

		private void OnModelerSettingsChanged()
		{
			// The old path is removed before the new one is added; an empty new location adds
			// nothing.
			if(!string.IsNullOrEmpty(currentGradleHomeDir))
			{
				processRunner.RemoveAllowedPath(currentGradleHomeDir);
			}

			InitializeProcessRunner();
		}
		
		private void InitializeProcessRunner()
		{
			if (!string.IsNullOrEmpty(GradleHomeDir))
			{
				currentGradleHomeDir = GradleHomeDir;
				processRunner.AddAllowedPath(currentGradleHomeDir);
			}
		}
	}
}
