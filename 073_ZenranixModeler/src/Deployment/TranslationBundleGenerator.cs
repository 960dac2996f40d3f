/*
 * Writes the project's texts as Java properties files into the model/i18n folder of the deployment
 * directory: one file per configured language code plus translations.properties for the default
 * language. Each file maps every collected text's ID to its translation in that language, with
 * system-module texts falling back to English.
 */
using Zenranix.Common.Util;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Texts;
using Zenranix.Modeler.Utility;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Zenranix.Modeler.Deployment
{
	public class TranslationBundleGenerator
	{
		private const string DEFAULT_TRANSLATION_FILE_NAME = "translations.properties";

		private readonly IProject project;

		public TranslationBundleGenerator(IProject project)
		{
			this.project = project;
		}

		public void GenerateTranslationBundle()
		{
			var i18nDir = Path.Combine(project.DeploymentDir, "model", "i18n");
			Directory.CreateDirectory(i18nDir);

			GeneratePropertiesFiles(i18nDir);
		}

		private void GeneratePropertiesFiles(string i18nDir)
		{
			// Texts are collected once and reused for every language file.
			ReadOnlyList<TextOccurrence> textOccurrences = ProjectUtil.CollectTexts(project, true).Occurrences;
			project.Settings.LanguageSettings.Languages
				.Select(l => new {code = l.Code, fileName = "translations_" + l.Code + ".properties"})
				.Append(new
				{
					code = project.Settings.LanguageSettings.DefaultLanguageCode, 
					fileName = DEFAULT_TRANSLATION_FILE_NAME
				})
				.ForEach(x =>
				{
					// ToDictionary throws on a repeated key, so each text ID must occur only once
					// among the occurrences.
					Dictionary<string, string> translationMap = textOccurrences
						.ToDictionary(o => o.Text.ID.ToString(), o => GetTranslation(o, x.code));
					JavaPropertiesUtil.WritePropertiesFile(Path.Combine(i18nDir, x.fileName), translationMap);
				});
		}

		private static string GetTranslation(TextOccurrence occurrence, string languageCode)
		{
			// Occurrences with no module skip the fallback and use the requested language
			// directly.
			IModule module = occurrence.Document.GetModule();

			// Zenranix system module should show English translations for all languages other than Dutch as they do not have this translation.
			if (module != null && module == module.Container.GetSystemModule() && 
				languageCode != "en_US" && languageCode != "nl_NL")
			{
				return occurrence.Text.Get("en_US");
			}
			return occurrence.Text.Get(languageCode);
		}
	}
}
