/*
 * Decides which page template type a project uses by reading theme/settings.json under the project
 * directory.
 */
using Zenranix.Common;

namespace Zenranix.Modeler.WebUI.Forms.PageTemplates
{
	using System;
	using System.IO;

	using Zenranix.Modeler.Core;
	using Zenranix.Modeler.Utility;

	using Newtonsoft.Json;

	[Service]
	internal class ThemeSettingsParser : IThemeSettingsParser
	{
		private readonly IFileSystem fileSystem;

		public ThemeSettingsParser([NotNull] IFileSystem fileSystem)
		{
			this.fileSystem = fileSystem ?? throw new ArgumentNullException(nameof(fileSystem));
		}

		public PageTemplatesType DeterminePageTemplateType(IProject project)
		{
			var settingsJsonPath = Path.Combine(project.ProjectDir, "theme", "settings.json");
			if (!fileSystem.FileExists(settingsJsonPath))
			{
				return PageTemplatesType.DesktopModeler;
			}
			var content = fileSystem.ReadAllText(settingsJsonPath);

			try
			{
				var contents = JsonConvert.DeserializeObject<SettingsJson>(content);

				// Content that deserializes to null, such as the single word null, or that gives
				// no PageTemplates value, yields WebModeler. A missing file or malformed JSON
				// yields DesktopModeler. Errors from reading the file happen outside the try and
				// are not caught.
				return contents?.PageTemplates ?? PageTemplatesType.WebModeler;
			}
			catch (JsonException)
			{
				return PageTemplatesType.DesktopModeler;
			}
		}
	}
}
