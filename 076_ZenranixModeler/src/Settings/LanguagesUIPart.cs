/*
 * Adds a Languages tab to project settings where the default language is chosen and languages are
 * added, edited and removed. Analytics events are sent for additions and removals. The constructor
 * snapshots the language list so that BeforeCommit can tell which languages were removed during
 * the session. At commit, the user's current language falls back to the default if it no longer
 * exists. The user is then offered the option to delete translations of removed languages. If
 * accepted, ClearTranslations groups the text occurrences carrying those codes by document and
 * deletes them through a document updater under progress.
 */
using Eto.Drawing;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.Grids;
using Zenranix.Modeler.Core.View.Languages;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Texts;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.UIFramework.Progress;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.DIContainer;
using Zenranix.Modeler.Utility.Progress;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Zenranix.Modeler.Settings
{
    /// <summary>
    /// Controls are added only for its own tab and changes are applied in BeforeCommit; only
    /// languageSettings is required to be non-null.
    /// </summary>
    internal class LanguagesUIPart : IProjectSettingsUIPart
    {
        private readonly ILanguageSettings languageSettings;
        private readonly IModelerSettingsManager modelerSettingsManager;
        private readonly IList<Language> initialLanguages;
        private readonly Core.IProject project;
        private readonly IDialogManager dialogManager;
        private readonly IDialogs dialogs;
        private readonly IAnalyticsEventManager analyticsEventManager;

        public LanguagesUIPart([NotNull] ILanguageSettings languageSettings, IModelerSettingsManager modelerSettingsManager,
            Core.IProject project, IDialogManager dialogManager, IDialogs dialogs, IAnalyticsEventManager analyticsEventManager)
        {
            this.languageSettings = languageSettings ?? throw new ArgumentNullException(nameof(languageSettings));
            this.modelerSettingsManager = modelerSettingsManager;
            this.project = project;
            this.dialogManager = dialogManager;
            this.dialogs = dialogs;
            this.analyticsEventManager = analyticsEventManager;
            // A separate list taken before any edit, so later Add and Remove calls on the live
            // list do not change it.
            this.initialLanguages = this.languageSettings.Languages.ToList();
        }

        private readonly LocalizableString TAB_NAME = "Languages";

        public void CollectTabs(ITabCollection tabs)
        {
            tabs.AddTab(TAB_NAME, 4);
        }

        public void CollectControls(string tabName, IGroup grp)
        {
            if (tabName != TAB_NAME)
                return;
            
            // The combo box works through codes: it shows the language found for
            // DefaultLanguageCode and, on selection, stores the chosen language's Code.
            grp.AddComboBox<Language>("Default language", languageSettings.Languages, l => l.Description)
                .Get(() => languageSettings.FindLanguageByCode(languageSettings.DefaultLanguageCode))
                .Set(v => languageSettings.DefaultLanguageCode = v.Code);
            grp.AddGrid("Languages", () => languageSettings.Languages, InitLanguagesGrid)
                .Resizable()
                .Tag(languageSettings);
        }

        private void InitLanguagesGrid(IEtoGridConfig<Language> config)
        {
            config.AddTextColumn("Description", 100, l => l.DescriptionAndDefault);
            // The default language always shows Yes, whatever its own CheckCompleteness flag.
            config.AddTextColumn("Check completeness", 50, l => (string)BooleanUtil.ToYesNoLocalizableString(l.CheckCompleteness || l.IsDefault));
            config.AddTextColumn("Date formatting", 50, l => l.HasCustomDateAndOrTimeFormatting() ? "Custom" : "Default");

            config.AddToolAddButton(AddLanguage);
            config.AddToolEditButton(EditLanguage);
            config.AddToolRemoveButton(RemoveLanguage);
        }

        private Language AddLanguage()
        {
            Language selectedLanguage = null;

            AddLanguageForm form = new AddLanguageForm(languageSettings, dialogs);
            
            // A language is built from the form's selection and added only when the dialog returns
            // true; on cancel this returns null and no event is sent.
            if (dialogManager.ShowEtoDialog(form))
            {
                selectedLanguage = new Language(languageSettings, form.SelectedLanguage.Code, form.SelectedLanguage.Description, false);

                languageSettings.Languages.Add(selectedLanguage);

                analyticsEventManager.SendEvent(
                    () => new Core.View.Languages.AnalyticsEvents.LanguageConfiguredAnalyticsEvent(
                        selectedLanguage.ToString(),
                        Core.View.Languages.AnalyticsEvents.LanguageConfiguredAnalyticsEventAction.LanguageAdded));
            }

            return selectedLanguage;
        }

        private void EditLanguage(Language language)
        {
            var form = new Core.View.Languages.EditLanguageForm(language, dialogManager);

            // The dialog result is not used here.
            this.dialogManager.ShowEtoDialog(form);
        }

        private void RemoveLanguage(Language language)
        {
            // Comparison is by code: removing the default language is refused with an error, and
            // no event is sent.
            if (language.Code == languageSettings.DefaultLanguageCode)
            {
                dialogs.Error("The default language cannot be deleted. If you want to delete this language, make another language the default language first.");

                return;
            }

            languageSettings.Languages.Remove(language);

            analyticsEventManager.SendEvent(
                () => new Core.View.Languages.AnalyticsEvents.LanguageConfiguredAnalyticsEvent(
                    language.ToString(),
                    Core.View.Languages.AnalyticsEvents.LanguageConfiguredAnalyticsEventAction.LanguageRemoved));
        }

        public bool BeforeCommit()
        {
            var project = languageSettings.GetProject();
            var currentLanguageCode = modelerSettingsManager.Settings.GetCurrentLanguageCode(project);

            // If the user's current language code matches no remaining language, it is reset to
            // the default code. For example, with current code "de" and German removed, the
            // current code becomes DefaultLanguageCode.
            if (languageSettings.Languages.All(l => l.Code != currentLanguageCode))
            {
                modelerSettingsManager.Settings.SetCurrentLanguageCode(project, languageSettings.DefaultLanguageCode);
            }

            // Snapshot languages whose code no longer resolves; a language removed and then
            // re-added with the same code is not listed. The list is sorted by description for the
            // prompt.
            var languagesToClear = this.initialLanguages.Where(language => languageSettings.FindLanguageByCode(language.Code) == null)
                .OrderBy(language => language.Description).ToList();

            if (languagesToClear.Any())
            {
                var languageNames = StringUtil.Join(Environment.NewLine, languagesToClear.Select(language => "[" + language.Description + "]"));

                // If the user declines, translations stay in place; the commit goes ahead either
                // way.
                if(this.dialogs.AskQuestion(Localizations.I18n("The following languages have been removed. Do you want to delete all translations for these languages?").Concat($"\r\n\r\n{languageNames}\r\n\r\n{Localizations.I18n("You can also perform this action later in the Language Operations dialog.")}")))
                {
                    ProgressUtil.Do(
                        true,
                        false,
                        (IProgressInfo info) => ClearTranslations(languagesToClear, info));
                }
            }

            return true;
        }

        private void ClearTranslations(IEnumerable<Language> languages, IProgressInfo progressInfo)
        {
            var occurrencesPerDocument = new Dictionary<IDocument, List<TextOccurrence>>();

            // Codes are taken once so the occurrence filter and the final deletion use the same
            // set.
            var languageCodes = languages.ToList().Select(language => language.Code).ToList();

            Zenranix.Modeler.Utility.EnumerableUtil.ForEach(
                ProjectTexts.GetTextContainers(this.project),
                textContainer =>
                {
                    var texts = new TextOccurrences(null);
                    TextProviderUtil.CollectTexts(textContainer.Unit, texts);

                    // Keeps only occurrences with at least one text item in a removed language and
                    // files each under its document.
                    Zenranix.Modeler.Utility.EnumerableUtil.ForEach(
                        texts.Occurrences.Where(occurrence => occurrence.Text.Items.Any(i => languageCodes.Contains(i.LanguageCode))),
                        occurrence =>
                        {
                            Projections(occurrence.Document).Add(occurrence);
                        });

                    // Local helper that creates a document's list on first use, so each document
                    // key maps to a single shared list.
                    IList<TextOccurrence> Projections(IDocument document)
                    {
                        if (!occurrencesPerDocument.ContainsKey(document))
                        {
                            occurrencesPerDocument[document] = new List<TextOccurrence>();
                        }

                        return occurrencesPerDocument[document];
                    }
                });

            // Sends one TranslationsRemoved event per language before any document is updated.
            languages.ToList().ForEach(l => 
                this.analyticsEventManager.SendEvent(
                    () => new Core.View.Languages.AnalyticsEvents.LanguageConfiguredAnalyticsEvent(
                        l.ToString(),
                        Core.View.Languages.AnalyticsEvents.LanguageConfiguredAnalyticsEventAction.TranslationsRemoved)));

            // Only documents with matching occurrences are passed to the updater. For each of
            // them, Delete is called on every collected occurrence's text once per removed code.
            // The updater factory is resolved through the service locator rather than injected.
            ServiceLocator.ObsoleteResolve<IUpdaterFactory>().Create(this.project).UpdateDocuments(
                "Updating texts",
                occurrencesPerDocument.Keys,
                "Delete languages",
                doc => occurrencesPerDocument[doc].ForEach(occurrence => languageCodes.ForEach(occurrence.Text.Delete)),
                true,
                progressInfo,
                true);
        }
    }
}
