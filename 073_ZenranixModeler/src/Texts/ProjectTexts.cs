/*
 * Gathers a project's translatable texts. FromProject records every configured language except the
 * source language. It then walks each text container, first the project documents that carry
 * interface texts and then the source modules. Every IHasTexts object in a container adds its
 * texts to one shared TextOccurrences created for the source language.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Texts {
	public static class TextProviderUtil {
		public static void CollectTexts(IStorageUnit root, TextOccurrences occurrences) {
			// Visits the IHasTexts objects under root and lets each add its texts to the shared
			// occurrences; the callback returns true for every object.
			StorageUtil.ForEachStorageObjectDo<IHasTexts>(root, provider => {
				provider.CollectTexts(occurrences);
				return true;
			}, true);
		}
	}

	public class ProjectTexts {
		/// <summary>
		/// A set, so a language listed twice is kept once. Its comparison is case-sensitive, unlike
		/// the source-language filter in FromProject.
		/// </summary>
		private readonly HashSet<string> languageCodes = new HashSet<string>();
		private readonly TextOccurrences occurrences;

		public IEnumerable<string> TranslatableLanguageCodes => this.languageCodes.AsEnumerable();

		public IEnumerable<TextOccurrence> Occurrences => this.occurrences.Occurrences;

		public IEnumerable<TextOccurrence> OccurrencesWithSourceText => this.occurrences.Occurrences.Where(o => !String.IsNullOrEmpty(o.SourceText));

		public string SourceLanguageCode { get; }

		private ProjectTexts(string sourceLanguageCode) {
			this.SourceLanguageCode = sourceLanguageCode;
			this.occurrences = new TextOccurrences(sourceLanguageCode);
		}

		/// <summary>
		/// Gathers all model texts and their translations from the provided Project.
		/// </summary>
		/// <returns>All texts found in current Project.</returns>
		public static ProjectTexts FromProject(IProject project, string sourceLanguageCode, AppStoreModuleFilter moduleFilter = AppStoreModuleFilter.Both) {
			var projectTexts = new ProjectTexts(sourceLanguageCode);
			// The source language is compared ignoring case, so with source "en_US" a configured
			// "EN_US" is skipped too.
			foreach (string languageCode in project.Settings.LanguageSettings.GetLanguageCodes().Where(c => !c.Equals(sourceLanguageCode, StringComparison.OrdinalIgnoreCase))) {
				projectTexts.AddLanguageCode(languageCode);
			}

			foreach (TextContainer textContainer in GetTextContainers(project, moduleFilter)) {
				TextProviderUtil.CollectTexts(textContainer.Unit, projectTexts.occurrences);
			}

			return projectTexts;
		}

		public static IEnumerable<TextContainer> GetTextContainers(IProject project, AppStoreModuleFilter moduleFilter = AppStoreModuleFilter.Both) {
			// Documents are yielded before modules, and the sequence is produced lazily as the
			// caller enumerates it.
			foreach (ProjectDocument document in project.ProjectDocuments.Where(d => d.Type.HasUserInterfaceTexts)) {
				yield return new TextContainer(document, Description.Type(document, false));
			}

			foreach (IModule module in project.GetOrderedModules(ModuleTypeFilter.Source, moduleFilter)) {
				yield return new TextContainer(module, module.Name);
			}
		}

		private void AddLanguageCode(string languageCode) {
			this.languageCodes.Add(languageCode);
		}
	}
}
