/*
 * Models one project language as an undo-aware document object that holds a language code, a
 * completeness-check flag and three custom date, time and date-time format strings. A static table
 * is built once from Locale.PredefinedLocales. Each entry in it carries a display description and
 * a deprecation flag. Any Language gets its description by looking up its own code in that table,
 * and falls back to the bare code when there is no match. Deprecated locales stay in the table, so
 * FromCode still finds them, but PredefinedLanguages filters them out.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Common;

namespace Zenranix.Modeler.Settings
{
    [SelectableElement]
    [DebuggerDisplay("Language {Code}")]
    [ModelClass("Texts", "Language", SdkName = "Settings$Language")]
    public sealed class Language : DocumentObject<ILanguageSettings>
    {
        public const string ENGLISH_LANGUAGE_CODE = "en_US";
        public const string DUTCH_LANGUAGE_CODE = "nl_NL";
        public const string CODE_PROPERTY_NAME = nameof(Code);

        /// <summary>
        /// Set only by the public constructor and read only by the PredefinedLanguages filter, so
        /// it matters only for entries in the static table.
        /// </summary>
        private readonly bool isDeprecated;

        /// <summary>
        /// Read only through FromCode. Description always takes the text of the predefined entry
        /// with the same code, so this field has effect only on instances in that table.
        /// </summary>
        private readonly string description = "";

        public const string DEFAULT_CODE = "";
        public const bool DEFAULT_CHECK_COMPLETENESS = false;
        public const string DEFAULT_CUSTOM_DATE_FORMAT = "";
        public const string DEFAULT_CUSTOM_TIME_FORMAT = "";
        public const string DEFAULT_CUSTOM_DATE_TIME_FORMAT = "";

        /// <summary>
        /// Built once when the type is first used, with a null container, and it includes
        /// deprecated locales. For example, a locale with EnglishName "English" and Country "United
        /// States" gets the description "English, United States".
        /// </summary>
        private static readonly List<Language> predefinedLanguages = Locale.PredefinedLocales
            .Select(locale => new Language(null, locale.Code, $"{locale.EnglishName}, {locale.Country}", Locale.DeprecatedLocales.Contains(locale.Code)))
            .ToList();

        private readonly UndoAware<string> _code;
        private readonly UndoAware<bool> _checkCompleteness;
        private readonly UndoAware<string> _customDateFormat;
        private readonly UndoAware<string> _customTimeFormat;
        private readonly UndoAware<string> _customDateTimeFormat;
        
        /// <summary>
        /// Chains to the private constructor, which creates every undo-aware field, and only then
        /// stores the description and the deprecation flag.
        /// </summary>
        public Language(ILanguageSettings container, string code, string description, bool isDeprecated = false) : this(container, code)
        {
            this.description = description;
            this.isDeprecated = isDeprecated;
        }

        [UINameProperty]
        public string Description => FromCode(Code)?.description ?? Code;

        [ModelProperty("Description", RetentionType.Removed, SdkName = "description")]
        private string RuntimeDescription => GetRuntimeDescription();

        private string GetRuntimeDescription()
        {
            return Description;
        }

        [ModelProperty("RightToLeft", RetentionType.Removed, SdkName = "isRightToLeft")]
        private bool IsRightToLeft => GetIsRightToLeft();

        private bool GetIsRightToLeft()
        {
            // True for any code with the "ar_" prefix and for exactly "iw_IL". For example,
            // "ar_SA" gives true and "he_IL" gives false.
            return Code.StartsWith("ar_") || Code == "iw_IL";
        }

        /// <summary>
        /// For example, the default en_US language shows as "English, United States (default)".
        /// </summary>
        public string DescriptionAndDefault => Description + (IsDefault ? " (default)" : "");

        public bool IsDefault
        {
            get
            {
                // GetProject can give null, for instance for table entries built with a null
                // container, and then the result is false.
                var project = GetProject();
                return project != null && project.Settings.LanguageSettings.DefaultLanguageCode == Code;
            }
        }

        [ModelProperty(SdkName = "code")] 
        public string Code
        {
            get { return this._code.Value; }
            set { this._code.Value = value; }
        }

        [ModelProperty(SdkName = "checkCompleteness")] 
        public bool CheckCompleteness
        {
            get { return this._checkCompleteness.Value; }
            set { this._checkCompleteness.Value = value; }
        }

        [ModelProperty(SdkName = "customDateFormat")]
        public string CustomDateFormat
        {
            get { return this._customDateFormat.Value; }
            set { this._customDateFormat.Value = value; }
        }

        [ModelProperty(SdkName = "customTimeFormat")]
        public string CustomTimeFormat
        {
            get { return this._customTimeFormat.Value; }
            set { this._customTimeFormat.Value = value; }
        }

        [ModelProperty(SdkName = "customDateTimeFormat")]
        public string CustomDateTimeFormat
        {
            get { return this._customDateTimeFormat.Value; }
            set { this._customDateTimeFormat.Value = value; }
        }

        internal bool HasCustomDateAndOrTimeFormatting()
        {
            // Compares with "", so a single non-empty format among the three is enough to return
            // true.
            return CustomDateFormat != "" || CustomTimeFormat != "" || CustomDateTimeFormat != "";
        }

        /// <summary>
        /// Re-evaluated on each enumeration; deprecated entries are skipped but stay reachable
        /// through FromCode.
        /// </summary>
        public static IEnumerable<Language> PredefinedLanguages => predefinedLanguages.Where(language => !language.isDeprecated);

        public static Language FromCode(string languageCode)
        {
            // The first entry with that code wins, and the result is null when no entry matches.
            return predefinedLanguages.FirstOrDefault(language => language.Code == languageCode);
        }

        public override string GetHelpPageName()
        {
            return "project-settings";
        }

        public override string ToString()
        {
            return Description + " (" + Code + ")";
        }

        /// <summary>
        /// Both other constructors chain here, so every instance gets its undo-aware fields
        /// registered with itself as owner, with defaults equal to the DEFAULT_ constants.
        /// </summary>
        private Language(ILanguageSettings container, string code) : base(container)
        {
            this._code = new UndoAware<string>(this, code);
            this._checkCompleteness = new UndoAware<bool>(this, false);
            this._customDateFormat = new UndoAware<string>(this, "");
            this._customTimeFormat = new UndoAware<string>(this, "");
            this._customDateTimeFormat = new UndoAware<string>(this, "");
        }

        /// <summary>
        /// Starts with the empty DEFAULT_CODE. Description gives the bare code until Code is set to
        /// a predefined code.
        /// </summary>
        [UsedImplicitly]
        private Language(ILanguageSettings container) : this(container, DEFAULT_CODE)
        {
        }
    }
}
