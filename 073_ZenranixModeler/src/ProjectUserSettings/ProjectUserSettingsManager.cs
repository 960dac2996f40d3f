/*
 * Loads, caches, migrates and saves a JSON user-settings file kept in a project's directory.
 * GetPart goes through GetSettings, which holds the settings of only the most recently requested
 * project and reads them from disk when the project changes. Parts missing from the file are
 * created through the injected factories on demand. A file older than the current version is
 * converted and written back while it is being loaded. SaveSettings writes only the cached
 * settings, to the current project's path.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Suppressions;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace Zenranix.Modeler.ProjectUserSettings {
	[Service]
	public class ProjectUserSettingsManager : IProjectUserSettingsManager {
		public const string SETTINGS_FILE_NAME = "project-settings.user.json";
		private static readonly ILogger logger = LogManager.GetCurrentClassLogger();
		/// <summary>
		/// Used for writing and for the single-part methods; it has no part converter, so loading
		/// the whole file builds its own settings in LoadSettings.
		/// </summary>
		private static readonly JsonSerializerSettings jsonSerializerSettings = new JsonSerializerSettings {
			Formatting = Formatting.Indented,
			ContractResolver = new CamelCasePropertyNamesContractResolver()
		};
		private readonly IFileSystem fileSystem;
		private readonly ILogManager logManager;
		private readonly IEnumerable<IProjectUserSettingsPartFactory> settingsPartFactories;
		/// <summary>
		/// Single-entry cache: both fields change together in GetSettings.
		/// </summary>
		private IProject currentProject;
		private ProjectUserSettings currentProjectSettings;
			
		public ProjectUserSettingsManager(IFileSystem fileSystem, ILogManager logManager, IEnumerable<IProjectUserSettingsPartFactory> settingsPartFactories) {
			this.fileSystem = fileSystem;
			this.logManager = logManager;
			this.settingsPartFactories = settingsPartFactories;
		}

		/// <summary>
		/// SingleOrDefault throws if the list holds two parts of TPart. A missing part is made by
		/// calling every factory and keeping the one result of TPart; Single throws unless exactly
		/// one factory produces it. The new part is only added to the cache, not saved.
		/// </summary>
		public TPart GetPart<TPart>(IProject project) where TPart : class, IProjectUserSettingsPart {
			var settings = GetSettings(project);
			
			TPart part = settings.SettingsParts.OfType<TPart>().SingleOrDefault();
			if (part == null) {
				part = settingsPartFactories.Select(f => f.Create()).OfType<TPart>().Single();
				settings.SettingsParts.Add(part);
			}
			
			return part;
		}

		private ProjectUserSettings GetSettings(IProject project) {
			// Reference comparison on the interface, so another IProject instance for the same
			// directory still reloads from disk.
			if (project == currentProject) {
				return currentProjectSettings;
			}
			// Set before loading because a conversion during LoadSettings saves through
			// SaveSettings, which takes its path from currentProject.
			currentProject = project;

			var projectUserSettingsFilePath = GetProjectUserSettingsFilePath(project);

			logger.Debug($"Using project user settings file: '{projectUserSettingsFilePath}'.");

			// With no file, every factory contributes one part; SerializationVersion stays 0 until
			// the first save stamps it.
			currentProjectSettings = LoadSettings(projectUserSettingsFilePath)
				.ValueOrElse(() => new ProjectUserSettings {SettingsParts = settingsPartFactories.Select(f => f.Create()).ToList()});
			// A file may lack the list or contain null entries; dropping them keeps nulls from
			// being written back on save.
			currentProjectSettings.SettingsParts = currentProjectSettings.SettingsParts ?? new List<IProjectUserSettingsPart>();
			currentProjectSettings.SettingsParts.RemoveAll(p => p == null);

			return currentProjectSettings;
		}

		public void SaveSettings() {
			SaveSettings(currentProjectSettings);
		}

		private void SaveSettings(ProjectUserSettings settings) {
			if (settings == null) {
				return;
			}

			// The path comes from currentProject, not from the settings object, so both must
			// belong to the same project.
			var path = GetProjectUserSettingsFilePath(currentProject);
			try {
				// Stamping the version first means the next load skips conversion.
				settings.SerializationVersion = ProjectUserSettings.CURRENT_SERIALIZATION_VERSION;
				fileSystem.WriteAllText(path, JsonConvert.SerializeObject(settings, jsonSerializerSettings));
			} catch (Exception ex) {
				logger.ErrorException($"Failed to save settings to path '{path}'.", ex);
				throw;
			}
		}

		public string SerializePart<TPart>(TPart part) where TPart : class, IProjectUserSettingsPart {
			return JsonConvert.SerializeObject(part, jsonSerializerSettings);
		}

		public TPart DeserializePart<TPart>(string json) where TPart : class, IProjectUserSettingsPart {
			return JsonConvert.DeserializeObject<TPart>(json, jsonSerializerSettings);
		}

		/// <summary>
		/// Returns None only for a missing file; read or parse errors are logged and rethrown, so a
		/// damaged file fails GetPart instead of falling back to defaults.
		/// </summary>
		private Option<ProjectUserSettings> LoadSettings(string path) {
			if (!fileSystem.FileExists(path)) {
				logger.Info($"No project user settings found at: '{path}'.");
				return Option.None;
			}
			try {
				var settings = new JsonSerializerSettings {
					ContractResolver = new CamelCasePropertyNamesContractResolver(),
					Converters = new List<JsonConverter> {
						new ProjectUserSettingsPartConverter(logManager, settingsPartFactories),
					},
				};
				var json = fileSystem.ReadAllText(path);
				var projectUserSettings = JsonConvert.DeserializeObject<ProjectUserSettings>(json, settings);
				// A file written with version 1, or lacking the field and so read as 0, is below 2
				// and gets converted.
				if (projectUserSettings != null && projectUserSettings.SerializationVersion < ProjectUserSettings.CURRENT_SERIALIZATION_VERSION) {
					ConvertSettings(projectUserSettings, json);
				}
				return projectUserSettings;
			} catch (Exception ex) {
				logger.ErrorException($"Failed to read project user settings from path '{path}'.", ex);
				throw;
			}
		}
		
		/// <summary>
		/// Only version 1 has a migration step; a version-0 file is just re-saved and stamped 2, so
		/// loading it rewrites the file.
		/// </summary>
		private void ConvertSettings(ProjectUserSettings projectUserSettings, string json) {
			if (projectUserSettings.SerializationVersion == 1) {
				ConvertSuppressionRules(projectUserSettings, json);
			}

			SaveSettings(projectUserSettings);
		}

		/// <summary>
		/// Version-1 files kept suppression rules in a top-level "suppressionRules" property, so
		/// the raw JSON is read again to find it.
		/// </summary>
		private static void ConvertSuppressionRules(ProjectUserSettings projectUserSettings, string json) {
			try {
				Suppressions.SuppressionRules suppressionRules;
				using (var reader = new JsonTextReader(new StringReader(json))) {
					var suppressionRulesToken = JObject.Load(reader)["suppressionRules"];
					if (suppressionRulesToken == null) {
						return;
					}
					suppressionRules = suppressionRulesToken.ToObject<Suppressions.SuppressionRules>();
				}

				// Except drops existing SuppressionRules parts so the migrated one is the only
				// one; it also removes duplicate entries.
				projectUserSettings.SettingsParts = projectUserSettings.SettingsParts
						?.Except(projectUserSettings.SettingsParts.OfType<Suppressions.SuppressionRules>())
						.ToList()
					?? new List<IProjectUserSettingsPart>();
				projectUserSettings.SettingsParts.Add(suppressionRules);
			} catch (Exception ex) {
				logger.ErrorException("An error occurred while converting existing suppression rules.", ex);
				throw;
			}
		}

		private static string GetProjectUserSettingsFilePath(IProject project) {
			return Path.Combine(project.ProjectDir, SETTINGS_FILE_NAME);
		}
	}
}
