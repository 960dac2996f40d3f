/*
 * Routes the Extensions API's localization calls to the IDE: Init registers one shared provider
 * with the API, and each I18n method passes its arguments unchanged to the IDE method of the same
 * name, then converts the IDE's result into the API's LocalizableString.
 */
using Zenranix.StudioPro.ExtensionsAPI.Localization;
using IdeLocalizations = Zenranix.Modeler.Internationalization.Localizations;
using IdeLocalizableString = Zenranix.Modeler.Internationalization.LocalizableString;

namespace Zenranix.Modeler.Extensibility
{
    /// <summary>
    /// The Extensions API's translated texts (its Localizations) are the IDE's: each call hands on to
    /// the IDE's Localizations. Set once, before the first extension is composed.
    /// </summary>
    internal class ExtensionLocalizationProvider : ILocalizationProvider
    {
        /// <summary>
        /// The provider has no state of its own, so this one instance serves every call.
        /// </summary>
        private static readonly ExtensionLocalizationProvider Instance = new ExtensionLocalizationProvider();

        public static void Init() => Localizations.Init(Instance);

        public LocalizableString I18n(string text, params object[] values) => Api(IdeLocalizations.I18n(text, values));

        public LocalizableString I18nWithContext(string text, string context, params object[] values) => Api(IdeLocalizations.I18nWithContext(text, context, values));

        public LocalizableString I18nPlural(string id, string pluralId, int count, params object[] values) => Api(IdeLocalizations.I18nPlural(id, pluralId, count, values));

        public LocalizableString I18nPluralWithContext(string id, string pluralId, string context, int count, params object[] values) =>
            Api(IdeLocalizations.I18nPluralWithContext(id, pluralId, context, count, values));

        /// <summary>
        /// The IDE's and the API's string types are separate, so the original and localized texts
        /// are copied across.
        /// </summary>
        private static LocalizableString Api(IdeLocalizableString text) => new LocalizableString(text.OriginalValue, text.LocalizedValue);
    }
}
