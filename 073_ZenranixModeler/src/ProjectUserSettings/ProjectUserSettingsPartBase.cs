/*
 * Base for settings parts that exposes typeof(T) as a serialized Type property.
 */
using System;
using Newtonsoft.Json;

namespace Zenranix.Modeler.ProjectUserSettings {
	public abstract class ProjectUserSettingsPartBase<T> : IProjectUserSettingsPart {
		[JsonProperty]
		public Type Type => typeof(T);
	}
}
