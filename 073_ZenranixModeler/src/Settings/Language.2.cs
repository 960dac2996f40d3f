using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Settings
{
    // Note: This class has a odd relation to 'ILanguageSettings' and 'LanguageSettings', which will most likely change
    // when the data is moved to the language document.
    // For now, either creating a model wide unit or using a static unit will not work, because:
    // 1. A language setting can not be referenced from the language document, because the language document is container
    // of the language settings and therefore already loaded internally when referencing the setting.
    // 2. Language must be usable without a model and therefore static methods and properties are used.
    [Storage.ModelClass(DocumentType.Texts, "Language", SdkName = "Settings$Language"), DebuggerDisplay("Language {Code}"), SelectableElement]
    public sealed class Language : DocumentObject<ILanguageSettings>
    {
        /// <summary>
        /// Set only through the public constructor; Description reads it from the predefined
        /// language with the same code, not from this instance.
        /// </summary>
        private readonly string description = "";

        /// <summary>
        /// Creates a default language container.
        /// </summary>
        /// <param name="container"> Language settings, which will be set as the Container property.</param>
        /// <param name="code"> Language code (as in the locale 'en_GB'). </param>
        /// <param name="description"> Language description. </param>
        public Language(ILanguageSettings container, string code, string description)
            : this(container, code)
        {
            this.description = description;
        }

        public const string ENGLISH_LANGUAGE_CODE = "en_US";
        public const string DUTCH_LANGUAGE_CODE = "nl_NL";

        public const string CODE_PROPERTY_NAME = "Code";

        // Language code (ISO 639 + "_" + ISO 3166); international English for instance will be "en_US".
        public const string DEFAULT_CODE = "";
        public const bool DEFAULT_CHECK_COMPLETENESS = false;
        public const string DEFAULT_CUSTOM_DATE_FORMAT = "";
        public const string DEFAULT_CUSTOM_TIME_FORMAT = "";
        public const string DEFAULT_CUSTOM_DATE_TIME_FORMAT = "";

        private readonly UndoAware<string> _code;
        private readonly UndoAware<bool> _checkCompleteness;
        private readonly UndoAware<string> _customDateFormat;
        private readonly UndoAware<string> _customTimeFormat;
        private readonly UndoAware<string> _customDateTimeFormat;

        [UsedImplicitly]
        private Language(ILanguageSettings container)
            : this(container, DEFAULT_CODE)
        {
        }

        /// <summary>
        /// Custom formats start empty, and empty means default formatting for the language.
        /// </summary>
        private Language(ILanguageSettings container, string code)
            : base(container)
        {
            _code = new UndoAware<string>(this, code);
            _checkCompleteness = new UndoAware<bool>(this, DEFAULT_CHECK_COMPLETENESS);
            _customDateFormat = new UndoAware<string>(this, DEFAULT_CUSTOM_DATE_FORMAT);
            _customTimeFormat = new UndoAware<string>(this, DEFAULT_CUSTOM_TIME_FORMAT);
            _customDateTimeFormat = new UndoAware<string>(this, DEFAULT_CUSTOM_DATE_TIME_FORMAT);
        }

        [ModelProperty(CODE_PROPERTY_NAME, SdkName = "code")]
        public string Code
        {
            get => _code.Value;
            set => _code.Value = value;
        }

        [UINameProperty]
        public string Description => FromCode(Code)?.description ?? Code;

        [ModelProperty("Description", RetentionType.Runtime, SdkName = "description")]
        private string RuntimeDescription => GetRuntimeDescription();

        private string GetRuntimeDescription() => Description;

        [ModelProperty("RightToLeft", RetentionType.Runtime, SdkName = "isRightToLeft")]
        private bool IsRightToLeft => GetIsRightToLeft();

        private bool GetIsRightToLeft() =>
            // ar_* language codes are right-to-left languages
            // iw-IL is a Hebrew language code used wrongly by the W3C HTML language specification
            // he-IL is the valid code used in the .NET framework
            Code.StartsWith("ar_") || Code == "iw_IL";

        public string DescriptionAndDefault => $"{Description}{(IsDefault ? " (default)" : "")}";

        [ModelProperty("CheckCompleteness", SdkName = "checkCompleteness")]
        public bool CheckCompleteness
        {
            get => _checkCompleteness.Value;
            set => _checkCompleteness.Value = value;
        }

        [ModelProperty("CustomDateFormat", SdkName = "customDateFormat")]
        public string CustomDateFormat
        {
            get => _customDateFormat.Value;
            set => _customDateFormat.Value = value;
        }

        [ModelProperty("CustomTimeFormat", SdkName = "customTimeFormat")]
        public string CustomTimeFormat
        {
            get => _customTimeFormat.Value;
            set => _customTimeFormat.Value = value;
        }

        [ModelProperty("CustomDateTimeFormat", SdkName = "customDateTimeFormat")]
        public string CustomDateTimeFormat
        {
            get => _customDateTimeFormat.Value;
            set => _customDateTimeFormat.Value = value;
        }

        /// <summary>
        /// Needs a project, so it cannot be used on the predefined languages, which have no
        /// container.
        /// </summary>
        public bool IsDefault => GetProject().Settings.LanguageSettings.DefaultLanguageCode == Code;

        internal bool HasCustomDateAndOrTimeFormatting()
        {
            // Any one non-empty format counts as custom formatting.
            return CustomDateFormat != "" || CustomTimeFormat != "" || CustomDateTimeFormat != "";
        }

        public override string GetHelpPageName()
        {
            return "project-settings";
        }

        // Static members

        private static readonly List<Language> predefinedLanguages = Locale.PredefinedLocales
            .Select(locale => new Language(null, locale.code, $"{locale.description}, {locale.country}")).ToList();

        public static IEnumerable<Language> PredefinedLanguages => predefinedLanguages;

        /// <summary>
        /// Exact, case-sensitive code match; returns null when no predefined language has the code.
        /// </summary>
        public static Language FromCode(string languageCode) => predefinedLanguages.FirstOrDefault(language => language.Code == languageCode);
    }
}
