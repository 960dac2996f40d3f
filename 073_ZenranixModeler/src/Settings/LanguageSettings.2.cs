/*
 * Holds the project's language list and default language code, checks them, and provides the
 * settings-dialog tab that edits them. LanguageSettings resolves the active language from the
 * modeler's per-project current code, falling back to the default code. The two providers create
 * the settings part and its UI part. LanguagesUIPart snapshots the language list when it is built.
 * On commit it compares the snapshot with the edited list: it moves the current language to the
 * default if needed, and it offers to delete translations for removed languages. That deletion is
 * done document by document through one updater call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Tasks;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.VersionControl.Diffing;
using Zenranix.Modeler.Main;
using Zenranix.Common.Util;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Texts;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.UIFramework.Progress;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.DIContainer;
using Zenranix.Modeler.Utility.Grids;
using Zenranix.Modeler.Controls.Grids;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.ModelSDK.Structures;
using EnumerableUtil = Zenranix.Modeler.Utility.EnumerableUtil;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Settings
{
	[SelectableElement, ModelClass("Settings", "LanguageSettings", SdkName = "Settings$LanguageSettings")]
	public sealed class LanguageSettings : ProjectSettingsPart, ILanguageSettings, ICheckable
	{
		public const string DEFAULT_DEFAULT_LANGUAGE_CODE = "en_US";

		private readonly UndoAware<string> _defaultLanguageCode;
		private readonly UndoAwareList<Language> languages;

		public Language ActiveLanguage => GetActiveLanguage();

		public void Check(IProblems problems)
		{
			// An empty list is an error even though the constructor always seeds one language.
			if (Languages.Count == 0)
			{
				problems.AddError(ProblemDescriptions.CE0094__THERE_MUST_BE_AT_LEAST_ONE_LANGUAGE).At(this);
			}

			// Languages are grouped by Code, and one error is raised per duplicated code, named by
			// the description of the first language in that group.
			var duplicates = languages.DuplicatesAsDictionary(l => l.Code);
			foreach (var duplicate in duplicates)
			{
				problems.AddError(ProblemDescriptions.CE0095__DUPLICATE_LANGUAGE(duplicate.Value.First().Description)).At(this);
			}
		}

		public Language FindLanguageByCode(string code)
		{
			return Languages.FirstOrDefault(language => language.Code == code);
		}

		public IEnumerable<string> GetLanguageCodes()
		{
			// The default code is put first even if no language carries it, and Distinct drops its
			// later repeat. For example, languages [nl_NL, en_US] with default en_US give [en_US,
			// nl_NL].
			return Languages.Select(l => l.Code).Prepend(DefaultLanguageCode).Distinct().ToArray();
		}

		private Language GetActiveLanguage()
		{
			IProject project = GetProject();
			var settingsManager = ServiceLocator.Resolve<IModelerSettingsManager>();
			string currentLanguageCode = settingsManager.Settings.GetCurrentLanguageCode(project);
			// Tries the user's current code for this project first, then the default code. The
			// result is null when neither matches any language.
			return
				Languages.FirstOrDefault(l => l.Code == currentLanguageCode)
				?? Languages.FirstOrDefault(l => l.Code == DefaultLanguageCode);
		}

		#region ModelSDK plumbing

		public LanguageSettings(IProjectSettings container) : base(container)
		{
			_defaultLanguageCode = new UndoAware<string>(this, DEFAULT_DEFAULT_LANGUAGE_CODE);
			// New settings start with en_US as both the default code and the only language, so
			// both Check rules hold initially.
			languages = new UndoAwareList<Language>(this, new[] { new Language(this, DEFAULT_DEFAULT_LANGUAGE_CODE, "English, United States") });
		}

		[ModelProperty("DefaultLanguageCode", RetentionType.ClonedProperty, SdkName = "defaultLanguageCode")]
		public string DefaultLanguageCode
		{
			get { return _defaultLanguageCode.Value; }
			set { _defaultLanguageCode.Value = value; }
		}

		[ModelProperty("Languages", RetentionType.ClonedProperty, SdkName = "languages", Mergeable = true)]
		public IList<Language> Languages => languages;

		#endregion
	}

	[Service]
	class LanguageSettingsPartProvider: IProjectSettingsPartProvider
	{
		public IProjectSettingsPart CreatePart(IProjectSettings container)
		{
			return new LanguageSettings(container);
		}
	}

	[Service]
	class LanguageSettingsUIPartProvider : ProjectSettingsUIPartProviderBase
	{
		private readonly ITextContainerProvider textContainerProvider;
		private readonly IModelerSettingsManager modelerSettingsManager;
		private readonly IProjectManager projectManager;

		public override double Weight => 4;

		public LanguageSettingsUIPartProvider(
			ITextContainerProvider textContainerProvider,
			IModelerSettingsManager modelerSettingsManager, 
			IProjectManager projectManager)
		{
			this.textContainerProvider = textContainerProvider;
			this.modelerSettingsManager = modelerSettingsManager;
			this.projectManager = projectManager;
		}

		public override IProjectSettingsUIPart CreateUIPart(IProjectSettings projectSettings)
		{
			return new LanguagesUIPart(projectSettings.LanguageSettings, textContainerProvider, modelerSettingsManager, 
				projectManager.Project);
		}
	}

	class LanguagesUIPart : IProjectSettingsUIPart
	{
		private const string TAB_NAME = "Languages";

		private readonly ILanguageSettings languageSettings;
		private readonly ITextContainerProvider textContainerProvider;
		private readonly IModelerSettingsManager modelerSettingsManager;
		/// <summary>
		/// A separate list copied at construction, so adds and removes made in the dialog do not
		/// change it. BeforeCommit compares it against the edited list.
		/// </summary>
		private readonly IList<Language> initialLanguages;
		readonly IProject project;

		public LanguagesUIPart([NotNull] ILanguageSettings languageSettings, ITextContainerProvider textContainerProvider,
			IModelerSettingsManager modelerSettingsManager, IProject project)
		{
			this.languageSettings = languageSettings ?? throw new ArgumentNullException(nameof(languageSettings));
			this.textContainerProvider = textContainerProvider;
			this.modelerSettingsManager = modelerSettingsManager;
			this.project = project;
			initialLanguages = this.languageSettings.Languages.ToList();
		}

		public void CollectTabs(ITabCollection tabs)
		{
			tabs.AddTab(TAB_NAME, 4);
		}

		public void CollectControls(string tabName, IGroup grp)
		{
			if (tabName != TAB_NAME)
			{
				return;
			}

			// The getter yields null when no language has the default code. The setter stores only
			// the chosen language's code.
			grp.AddComboBox("Default language", languageSettings.Languages, l => l.Description).Get(
				() => languageSettings.FindLanguageByCode(languageSettings.DefaultLanguageCode)).Set(v => languageSettings.DefaultLanguageCode = v.Code);
			grp.AddGrid(TAB_NAME, () => languageSettings.Languages, InitLanguagesGrid, 160)
				.Resizable().Tag(languageSettings);
		}

		private void InitLanguagesGrid(IEtoGridConfig<Language> config)
		{
			config.AddTextColumn("Description", 100, l => l.DescriptionAndDefault);
			// The default language always shows Yes, whatever its own CheckCompleteness flag is.
			config.AddTextColumn("Check completeness", 50, l => l.CheckCompleteness || l.IsDefault ? "Yes" : "No");
			config.AddTextColumn("Date formatting", 50, l => l.HasCustomDateAndOrTimeFormatting() ? "Custom" : "Default");

			config.AddToolAddButton(AddLanguage);
			config.AddToolEditButton(EditLanguage);
			config.AddToolRemoveButton(RemoveLanguage);
		}

		/// <summary>
		/// Returns null when the dialog is cancelled. The language is added only on OK, and the
		/// form is disposed either way.
		/// </summary>
		private Language AddLanguage()
		{
			Language result = null;
			using (var f = new AddLanguageForm(languageSettings))
			{
				if (f.ShowDialog() == DialogResult.OK)
				{
					result = f.GetSelectedLanguage();
					languageSettings.Languages.Add(result);
				}
				return result;
			}
		}

		private static void EditLanguage(Language language)
		{
			new FormSpecFromFormObjectAndConfig(new EditLanguageForm(language), "Edit Language", width: 640).ShowDialog();
		}

		private void RemoveLanguage(Language language)
		{
			// The comparison is by code, so any entry sharing the default code is protected from
			// removal.
			if (language.Code == languageSettings.DefaultLanguageCode)
			{
				Dialogs.Error("The default language cannot be deleted. If you want to delete this language, make another language the default language first.");
				return;
			}
			languageSettings.Languages.Remove(language);
		}

		public bool BeforeCommit()
		{
			var project = languageSettings.GetProject();
			string currentLanguageCode = modelerSettingsManager.Settings.GetCurrentLanguageCode(project);
			// If the user's current language was removed, it is reset to the default code before
			// commit.
			if (languageSettings.Languages.All(l => l.Code != currentLanguageCode))
				modelerSettingsManager.Settings.SetCurrentLanguageCode(project, languageSettings.DefaultLanguageCode);

			// A language counts as removed only if no remaining language has its code. A language
			// removed and re-added with the same code is therefore not listed. The list is sorted
			// by description for the message.
			var languagesToClear = initialLanguages
				.Where(language => languageSettings.FindLanguageByCode(language.Code) == null)
				.OrderBy(language => language.Description)
				.ToList();
			if (languagesToClear.Any())
			{
				string newLine = Environment.NewLine;
				string removedLanguages = languagesToClear.Select(language => "[" + language.Description + "]").Separated(newLine);
				if (Dialogs.AskQuestion("The following languages have been removed. Do you want to delete all translations for these languages?" + newLine + newLine + removedLanguages + newLine + newLine +
					"You can also perform this action later in the Language Operations dialog."))
				{
					// The deletion runs under a progress dialog with errors shown and
					// afterSuccessCommit set to false.
					ProgressUtil.Do(showErrors: true, afterSuccessCommit: false, act: info => ClearTranslations(languagesToClear, info));
				}
			}
			// Always true, so the commit proceeds whether or not translations were cleared.
			return true;
		}

		/// <summary>
		/// First pass: for every text container of the project, collects texts and keeps only
		/// occurrences holding an item in any removed code, grouped by document. Second pass: one
		/// UpdateDocuments call over just those documents deletes every removed code from each kept
		/// occurrence. Documents without such texts are never updated.
		/// </summary>
		private void ClearTranslations(IEnumerable<Language> languages, IProgressInfo progressInfo)
		{
			Dictionary<IDocument, List<TextOccurrence>> occurrencesPerDocument = new Dictionary<IDocument, List<TextOccurrence>>();
			IList<string> languageCodes = languages.Select(language => language.Code).ToList();

			EnumerableUtil.ForEach(
				textContainerProvider.GetTextContainers(project),
				textContainer =>
				{
					var textOccurrences = new TextOccurrences();
					TextProviderUtil.CollectTexts(textContainer.Unit, textOccurrences);
					EnumerableUtil.ForEach(
						textOccurrences.Occurrences.Where(occurrence => occurrence.Text.Items.Any(i => languageCodes.Contains(i.LanguageCode))),
						occurrence =>
						{
							IList<TextOccurrence> occurrences = GetOccurrences(occurrence.Document);
							occurrences.Add(occurrence);
						});
				});

			var updaterFactory = ServiceLocator.Resolve<IUpdaterFactory>();

			Action<IDocument> updateDocument = doc =>
				occurrencesPerDocument[doc].ForEach(occurrence => EnumerableUtil.ForEach(languageCodes, occurrence.Text.Delete));
			updaterFactory.Create(project)
				.UpdateDocuments("Updating texts", occurrencesPerDocument.Keys, "Delete languages", updateDocument, progress: progressInfo);

			// Creates a document's list on first use so the grouping needs no separate check at
			// the call site.
			IList<TextOccurrence> GetOccurrences(IDocument document)
			{
				if (!occurrencesPerDocument.ContainsKey(document))
				{
					occurrencesPerDocument[document] = new List<TextOccurrence>();
				}
				return occurrencesPerDocument[document];
			}
		}
	}
}
