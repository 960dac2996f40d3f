/*
 * Keeps the React Native custom endpoint per project, under one fixed key in the plugin settings
 * that are looked up by the open project's file path.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Utility;
using Zenranix.Common;

namespace Zenranix.Modeler.WebUI.Deployment.Native
{
	public interface IReactNativeSettings
	{
		string CustomEndpoint { get; set; }
	}

	[Service]
	public class ReactNativeSettingsProvider : IReactNativeSettings
	{
		private readonly IProjectManager projectManager;
		private readonly IModelerSettingsManager modelerSettingsManager;

		private const string CUSTOM_ENDPOINT_KEY = "WebUI.ReactNativeSettings.CustomEndpoint";

		public ReactNativeSettingsProvider(
			[NotNull] IProjectManager projectManager,
			[NotNull] IModelerSettingsManager modelerSettingsManager)
		{
			this.projectManager = projectManager;
			this.modelerSettingsManager = modelerSettingsManager;
		}

		public string CustomEndpoint
		{
			get
			{
				var project = projectManager.Project;
				// Null, not "", marks that no project is open; the settings dialog relies on this
				// to lock its endpoint box.
				if (project == null)
					return null;

				// An unset key falls back to "", which keeps it distinct from the null returned
				// when no project is open.
				return modelerSettingsManager.Settings.GetProjectSpecificPluginSettings(project.FilePath).GetOrDefault(CUSTOM_ENDPOINT_KEY, "");
			}
			set
			{
				var project = projectManager.Project;
				// Without an open project the write is dropped without notice.
				if (project == null)
					return;

				modelerSettingsManager.Settings.GetProjectSpecificPluginSettings(project.FilePath)[CUSTOM_ENDPOINT_KEY] = value;
			}
		}
	}
}
