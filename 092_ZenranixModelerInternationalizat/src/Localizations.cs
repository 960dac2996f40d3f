/*
 * A static entry point that routes every translation request to one shared provider, a
 * LocalizationProvider by default, which a caller can replace. The I18n methods pass the text,
 * optional plural text, context and count to the provider and pair the original with the returned
 * translation in a LocalizableString. When values are given, the provider formats the translation,
 * while the original is formatted separately with localizable arguments reduced to their
 * originals. SetTargetCulture and LoadFromStream change the shared provider's state, so they
 * affect every later call.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace Zenranix.Modeler.Internationalization;

public static class Localizations
{
    /// <summary>
    /// Not readonly, so UseCustomLocalizationProvider can swap it.
    /// </summary>
    private static ILocalizationProvider localizationProvider = new LocalizationProvider();
    public static CultureInfo DefaultCulture => localizationProvider.DefaultCulture;
    internal static StringComparer DefaultCultureStringComparer => localizationProvider.DefaultCultureStringComparer;
    public static CultureInfo CurrentUICulture => localizationProvider.CurrentUICulture;
    internal static StringComparer CurrentUICultureStringComparer => localizationProvider.CurrentUICultureStringComparer;
    /// <summary>
    /// Asks the provider on every read; the default provider lists the Translations folder each
    /// time.
    /// </summary>
    public static IEnumerable<CultureInfo> SupportedCultures => localizationProvider.GetSupportedCultures();

    public static void SetTargetCulture(CultureInfo culture)
    {
        localizationProvider.LoadLocalization(culture);
    }

    public static void UseCustomLocalizationProvider(ILocalizationProvider customLocalizationProvider)
    {
        if (localizationProvider == null) throw new ArgumentNullException(nameof(localizationProvider));
        localizationProvider = customLocalizationProvider;
    }

    public static LocalizableString I18n(this string text, params object[] values)
    {
        var translation = localizationProvider.GetTranslation(text, null, null, null, values);
        return CreateLocalizableString(text, translation, values);
    }

    public static LocalizableString I18nWithContext(this string text, string context, params object[] values)
    {
        var translation = localizationProvider.GetTranslation(text, null, context, null, values);
        return CreateLocalizableString(text, translation, values);
    }

    public static LocalizableString I18nPlural(this string text, string pluralText, int count, params object[] values)
    {
        var translation = localizationProvider.GetTranslation(text, pluralText, null, count, values);
        return CreateLocalizableString(text, translation, values);
    }

    public static LocalizableString I18nPluralWithContext(this string text, string pluralText, string context, int count, params object[] values)
    {
        var translation = localizationProvider.GetTranslation(text, pluralText, context, count, values);
        return CreateLocalizableString(text, translation, values);
    }

    public static LocalizableString NotI18n(this string? text)
    {
        // Null and empty both map to LocalizableString.Empty; other text is used as both halves
        // without any lookup.
        return string.IsNullOrEmpty(text)
            ? LocalizableString.Empty
            : new LocalizableString(text, text);
    }

    static LocalizableString CreateLocalizableString(string original, string translation, params object[] values)
    {
        // Example: "{0} saved".I18n(3) gives original "3 saved" paired with the provider's already
        // formatted translation; with no values the original is kept untouched.
        return values.Length == 0
            ? new LocalizableString(original, translation)
            : new LocalizableString(LocalizableStringExtensions.FormatOriginalString(original, values), translation);
    }

    internal static void LoadFromStream(Stream stream)
    {
        // The parsed catalog, or null on a parse failure, replaces the provider's current catalog.
        localizationProvider.SetTranslationCatalog(localizationProvider.LoadFromStream(stream));
    }
}
