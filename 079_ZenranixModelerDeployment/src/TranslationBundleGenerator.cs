/*
 * Writes the project's texts as Java properties files under model/i18n in the deployment
 * directory. There is one translations_<code>.properties per configured language, plus
 * translations.properties in the default language. Each file maps a text ID to its translation.
 */
using System.IO;
using System.Linq;
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Texts;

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
			var textOccurrences = project.CollectTexts(true).Occurrences;

			project.Settings.LanguageSettings.Languages.Select(l => (code: l.Code, fileName: $"translations_{l.Code}.properties"))
				.Append((code: project.Settings.LanguageSettings.DefaultLanguageCode, fileName: DEFAULT_TRANSLATION_FILE_NAME))
				.ForEach(x =>
				{
					// Keys are text IDs, so every file holds the same set of keys.
					var d = textOccurrences.ToDictionary(o => o.Text.ID.ToString(), o => GetTranslation(o, x.code));
					JavaPropertiesUtil.WritePropertiesFile(Path.Combine(i18nDir, x.fileName), d);
				});
		}
		
		private static string GetTranslation(TextOccurrence occurrence, string languageCode) {
			var documentModule = occurrence.Document.GetModule();
			// Texts from system modules use en_US unless the language is en_US or nl_NL. For
			// example, a system text in the de_DE file gets its en_US value.
			if (documentModule != null && documentModule.Type == ModuleType.System && languageCode is not ("en_US" or "nl_NL"))
			{
				return occurrence.Text.Get("en_US");
			}
			return occurrence.Text.Get(languageCode);
		}
	}
}
