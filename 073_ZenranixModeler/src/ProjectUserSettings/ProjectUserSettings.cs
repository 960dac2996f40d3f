/*
 * Root object of the settings file: a format version number plus a list of settings parts of
 * differing concrete types.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Zenranix.Modeler.ProjectUserSettings {
	public class ProjectUserSettings {
		public const int CURRENT_SERIALIZATION_VERSION = 2;

		[JsonProperty]
		public int SerializationVersion { get; set; }

		[JsonProperty]
		public List<IProjectUserSettingsPart> SettingsParts { get; set; }
	}
}
