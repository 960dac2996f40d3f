/*
 * Maps each Java version to the JDK folder configured in the modeler settings and resolves the
 * java executable inside it. It also keeps the process runner's allowed paths equal to the set of
 * configured JDK folders. That set is rebuilt whenever the settings are saved, and the exe paths
 * are computed fresh from the settings on every call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Settings;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Processes;

namespace Zenranix.Modeler.Deployment
{
	[Service]
	internal partial class JavaLocationProvider : IJavaLocationProvider
	{
		private readonly IModelerSettingsManager modelerSettingsManager;
		private readonly IProcessRunner processRunner;
		private readonly IJdkLocationProvider jdkLocationProvider;

		/// <summary>
		/// Every JDK folder currently added to the allowed paths; because it is a set, a folder
		/// configured for two Java versions is stored only once.
		/// </summary>
		private readonly HashSet<string> currentJavaHomeDirs;


		public JavaLocationProvider([NotNull] IModelerSettingsManager modelerSettingsManager, [NotNull] IProcessRunner processRunner, IJdkLocationProvider jdkLocationProvider)
		{
			this.modelerSettingsManager = modelerSettingsManager ?? throw new ArgumentNullException(nameof(modelerSettingsManager));
			this.processRunner = processRunner ?? throw new ArgumentNullException(nameof(processRunner));
			this.jdkLocationProvider = jdkLocationProvider;
			currentJavaHomeDirs = new HashSet<string>();

			InitializeProcessRunner();
			modelerSettingsManager.SettingsSaved += OnModelerSettingsChanged;
		}

		public string JavaHomeDir(JavaVersion javaVersion)
		{
			// A Java version with no configured JDK yields null rather than an exception.
			if (!modelerSettingsManager.Settings.JdkLocations.TryGetValue(javaVersion, out var javaFolder))
				return null;

			return FileSystem.GetTargetPath(javaFolder); 
		}

		public string JavaExePath(JavaVersion javaVersion)
		{
			var javaHome = JavaHomeDir(javaVersion);
			// A null or empty home is returned as it is, without asking the JDK provider for an
			// executable path.
			return string.IsNullOrEmpty(javaHome) ? javaHome : jdkLocationProvider.GetJavaExePath(javaHome);
		}

		private void OnModelerSettingsChanged()
		{
			// All old paths are removed and the set is emptied before re-adding, so folders
			// dropped from the settings stop being allowed.
			foreach (var dir in currentJavaHomeDirs)
			{
				processRunner.RemoveAllowedPath(dir);
			}

			currentJavaHomeDirs.Clear();
			InitializeProcessRunner();
		}

		private void InitializeProcessRunner()
		{
			modelerSettingsManager.Settings.JdkLocations.Keys
				.Select(JavaHomeDir)
				.Where(dir => !string.IsNullOrEmpty(dir))
				.ForEach(dir =>
				{
					currentJavaHomeDirs.Add(dir);
					processRunner.AddAllowedPath(dir);
				});
		}
	}
}
