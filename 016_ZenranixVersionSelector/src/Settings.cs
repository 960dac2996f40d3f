/*
 * Persists the user's custom modelers as JSON in a fixed file under the local application data
 * folder. Load reads the file, falling back to empty settings when it is missing or cannot be
 * parsed, then moves entries from the older Associations map into CustomModelers. Convert does not
 * save, so the migrated form is written on the next Save.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace Zenranix.VersionSelector
{
	internal class Settings
	{
		private static readonly string settingsDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Zenranix");
		private static readonly string settingsFilePath = Path.Combine(settingsDir, "versionSelector.json");

		[JsonProperty("Associations")] private readonly Dictionary<string, Association> oldAssociations = new Dictionary<string, Association>();

		[JsonProperty("CustomModelers")] public IList<CustomModeler> CustomModelers { get; } = new List<CustomModeler>();

		private void Convert()
		{
			foreach (var kvp in oldAssociations)
			{
				CustomModelers.Add(new CustomModeler(kvp.Key, kvp.Value.ModelerExePath));
			}
			oldAssociations.Clear();
		}

		public void Save()
		{
			Directory.CreateDirectory(settingsDir);
			File.WriteAllText(settingsFilePath, JsonConvert.SerializeObject(this));
		}

		private static Settings Read()
		{
			var settings = new Settings();
			if (File.Exists(settingsFilePath))
			{
				var settingsString = File.ReadAllText(settingsFilePath);
				try
				{
					// Json.NET fills the existing CustomModelers list instead of replacing it,
					// because the property has no setter.
					JsonConvert.PopulateObject(settingsString, settings);
				}
				catch (Exception)
				{ }
			}
			return settings;
		}

		public static Settings Load()
		{
			var settings = Read();
			settings.Convert();
			return settings;
		}
	}
}
