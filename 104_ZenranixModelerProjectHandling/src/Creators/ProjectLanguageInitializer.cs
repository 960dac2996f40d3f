using Zenranix.Modeler.Core;
using Zenranix.Modeler.Settings;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ProjectHandling.Creators
{
	/// <summary>
	/// Makes the language chosen for a new app one of its languages and its default language.
	/// </summary>
	[Service]
	internal class ProjectLanguageInitializer : IProjectLanguageInitializer
	{
		public void ApplyLanguage(IProject project, Language language)
		{
			var languageSettings = project.Settings.LanguageSettings;
			if (languageSettings.FindLanguageByCode(language.Code) == null)
				languageSettings.Languages.Add(new Language(languageSettings, language.Code, language.Description));

			languageSettings.DefaultLanguageCode = language.Code;
		}
	}
}
