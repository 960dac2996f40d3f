using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Zenranix.Modeler.Internationalization.CustomCatalogs;

namespace Zenranix.Modeler.Internationalization;

/// <summary>
/// Contract for the translation layer. CurrentUICulture reports the culture actually loaded, which
/// can be DefaultCulture rather than the one requested, so read it back after LoadLocalization.
/// GetTranslation here takes pluralId before context, while ITranslationCatalog.GetTranslation
/// takes contextId before pluralId. Both are nullable strings, so swapping them still compiles when
/// forwarding calls. LoadFromStream takes ownership of the stream it is given, which is disposed
/// after reading.
/// </summary>
public interface ILocalizationProvider
{
    /// <summary>
    /// Gets the default culture, which is used when the specified culture to get the translation for is not
    /// supported by this specific instance of the localization provider.
    /// </summary>
    CultureInfo DefaultCulture { get; }

    /// <summary>
    /// Gets the currently active culture as set by LoadLocalization
    /// </summary>
    CultureInfo CurrentUICulture { get; }

    /// <summary>
    /// Gets the string comparer to perform case sensitive comparison of strings in DefaultCulture.
    /// </summary>
    StringComparer DefaultCultureStringComparer { get; }

    /// <summary>
    /// Gets the string comparer to perform case sensitive comparison of strings in currentUICulture.
    /// Can be necessary for cultures with culture-specific casing or where custom culture specific comparisons are necessary.
    /// </summary>
    StringComparer CurrentUICultureStringComparer { get; }

    /// <summary>
    /// Loads the provided culture. If the culture is not supported, the default culture is used instead.
    /// As a result, CurrentUICulture might differ from the culture.
    /// </summary>
    /// <param name="culture">The culture.</param>
    void LoadLocalization(CultureInfo culture);

    /// <summary>
    /// Loads a translation catalog from a stream.
    /// </summary>
    /// <param name="translationSourceStream">The translation source stream. The stream will be disposed after reading its contents.</param>
    ITranslationCatalog LoadFromStream(Stream translationSourceStream);

    /// <summary>
    /// Gets the translation.
    /// </summary>
    /// <param name="id">The identifier.</param>
    /// <param name="pluralId">The plural identifier.</param>
    /// <param name="context">The context.</param>
    /// <param name="count">The count.</param>
    /// <param name="values">Values to replace place holders.</param>
    /// <returns>the translated text</returns>
    string GetTranslation(string id, string? pluralId, string? context, int? count, params object[] values);

    /// <summary>
    /// Returns all the supported cultures
    /// </summary>
    /// <returns>An IEnumerable of culture infos</returns>
    IEnumerable<CultureInfo> GetSupportedCultures();

    /// <summary>
    /// Sets the translation catalog from an existing catalog.
    /// </summary>
    /// <param name="catalog">The catalog.</param>
    void SetTranslationCatalog(ITranslationCatalog catalog);
}
