/*
 * Static entry point that forwards each localization call to a single provider set through Init.
 * Init must run before any other member, because every method calls the stored provider directly
 * and would throw NullReferenceException while it is null.
 */
namespace Zenranix.StudioPro.ExtensionsAPI.Localization;

public static class Localizations
{
    /// <summary>
    /// Null until Init is called. A later Init call replaces it, so all callers use whichever
    /// provider was set last.
    /// </summary>
    private static ILocalizationProvider? localizationProvider;

    internal static void Init(ILocalizationProvider provider)
    {
        localizationProvider = provider;
    }

    public static LocalizableString I18n(string text, params object[] values)
    {
        return localizationProvider.I18n(text, values);
    }

    public static LocalizableString I18nWithContext(string text ,string context, params object[] values)
    {
        return localizationProvider.I18nWithContext(text, context, values);    
    }

    public static LocalizableString I18nPlural(string id, string pluralId, int count, params object[] values)
    {
        return localizationProvider.I18nPlural(id, pluralId, count, values);
    }

    public static LocalizableString I18nPluralWithContext(string id, string pluralId,  string context, int count, params object[] values)
    {
        return localizationProvider.I18nPluralWithContext(id, pluralId, context, count, values);
    }
}
