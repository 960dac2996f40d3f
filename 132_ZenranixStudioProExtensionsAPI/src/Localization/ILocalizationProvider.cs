/*
 * Internal contract that turns source text into LocalizableString values, with variants that add a
 * disambiguating context or pick singular or plural forms by a count.
 */
namespace Zenranix.StudioPro.ExtensionsAPI.Localization
{
    internal interface ILocalizationProvider
    {
        public LocalizableString I18n(string text, params object[] values);
        public LocalizableString I18nWithContext(string text, string context, params object[] values);
        public LocalizableString I18nPlural(string id, string pluralId, int count, params object[] values);
        public LocalizableString I18nPluralWithContext(string id, string pluralId, string context, int count, params object[] values);
    }
}
