/*
 * Holds the project's language list and its default language code as one part of the project
 * settings. A new part starts with en_US as both its only language and its default. Check reports
 * an empty list, one error for each code that appears more than once, and one deprecation for each
 * language whose code is deprecated. The active language comes from the per-project current code
 * in the modeler settings manager. It falls back to the default language, and is null when neither
 * code is in the list. A service provider creates this part for a project's settings container.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Texts;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Collections;
using Zenranix.Modeler.Utility.DIContainer;
using Zenranix.Common;
using Object = System.Object;

namespace Zenranix.Modeler.Settings
{
    [SelectableElement]
    [ModelClass("Settings", "LanguageSettings", SdkName = "Settings$LanguageSettings")]
    public sealed class LanguageSettings : ProjectSettingsPart, ILanguageSettings
    {
        public const string DEFAULT_DEFAULT_LANGUAGE_CODE = "en_US";
        /// <summary>
        /// Resolved lazily, so the service locator is first asked for it when ActiveLanguage is
        /// first read.
        /// </summary>
        private static readonly Lazy<IModelerSettingsManager> modelerSettingsManager = new Lazy<IModelerSettingsManager>(ServiceLocator.ObsoleteResolve<IModelerSettingsManager>);

        private readonly UndoAware<string> _defaultLanguageCode;
        private readonly UndoAwareList<Language> languages;

        [ModelProperty(SdkName = "defaultLanguageCode")]
        public string DefaultLanguageCode
        {
            get { return this._defaultLanguageCode.Value; }
            set { this._defaultLanguageCode.Value = value; }
        }

        [ModelProperty(SdkName = "languages", Mergeable = true)]
        public IList<Language> Languages => languages;

        public Language ActiveLanguage => GetActiveLanguage();

        public void Check(IProblems problems)
        {
            if (this.languages.Count == 0)
            {
                problems.AddError(ProblemDescriptions.CE0094__THERE_MUST_BE_AT_LEAST_ONE_LANGUAGE).At(this);
            }

            // One error per duplicated code, named after the first language carrying that code.
            foreach (var duplicateForCode in this.languages.DuplicatesAsDictionary(l => l.Code))
            {
                problems.AddError(ProblemDescriptions.CE0095__DUPLICATE_LANGUAGE(duplicateForCode.Value.First().Description))
                    .At(this);
            }

            foreach (var language in this.languages)
            {
                // Checked per list entry, so a deprecated code listed twice yields two
                // deprecations.
                if (Locale.DeprecatedLocales.Contains(language.Code))
                {
                    problems.AddDeprecation(ProblemDescriptions.CE9600__DEPRECATED_LANGUAGE(language.Description)).At(this);
                }
            }
        }

        public Language FindLanguageByCode(string code)
        {
            // Returns null when no language in the list has the code.
            return this.Languages.FirstOrDefault(language => language.Code == code);
        }

        public IEnumerable<string> GetLanguageCodes()
        {
            // The default code comes first even when no language in the list has it, and Distinct
            // drops repeats. For example, default "en_US" with languages [nl_NL, en_US] gives
            // en_US, nl_NL.
            return this.Languages.Select(l => l.Code).Prepend(DefaultLanguageCode).Distinct().ToArray();
        }

        private Language GetActiveLanguage()
        {
            var project = GetProject();
            var currentLanguageCode = modelerSettingsManager.Value.Settings.GetCurrentLanguageCode(project);
            // The default language is used when the current code is not in the list. When the
            // default code is missing too, the result is null.
            return Languages.FirstOrDefault(l => l.Code == currentLanguageCode) 
                   ?? Languages.FirstOrDefault(l => l.Code == DefaultLanguageCode);
        }

        public LanguageSettings(IProjectSettings container) : base(container)
        {
            this._defaultLanguageCode = new UndoAware<string>(this, DEFAULT_DEFAULT_LANGUAGE_CODE);
            // The description passed here is not what Description shows; that comes from the
            // predefined table entry for en_US.
            this.languages = new UndoAwareList<Language>(this, new [] { new Language(this, Language.ENGLISH_LANGUAGE_CODE, "English, United States") });
        }
    }

    [Service]
    internal class LanguageSettingsPartProvider : IProjectSettingsPartProvider
    {
        public IProjectSettingsPart CreatePart(IProjectSettings container)
        {
            return new LanguageSettings(container);
        }
    }
}
