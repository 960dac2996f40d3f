/*
 * A provider fixed to en-US that never loads or stores translations: culture changes and catalog
 * setting are ignored, and LoadFromStream hands back its own pass-through catalog without reading
 * the stream. GetTranslation formats the id with any values first and then passes it to that
 * catalog, which returns it unchanged, so plural ids and counts have no effect.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Zenranix.Modeler.Internationalization.CustomCatalogs;

namespace Zenranix.Modeler.Internationalization;

/// <summary>
/// Implementation of <see cref="ILocalizationProvider" />. This provider
/// always returns the original English versions of strings.
/// </summary>
public class OriginalTextProvider : ILocalizationProvider
{
    private static readonly CultureInfo enUSCulture = CultureInfo.GetCultureInfo("en-US");
    private static readonly StringComparer enUSStringComparer = StringComparer.Create(enUSCulture, false);

    private readonly ITranslationCatalog translationCatalog = new OriginalTextCatalog();

    public CultureInfo DefaultCulture => enUSCulture;

    public CultureInfo CurrentUICulture => enUSCulture;

    public StringComparer DefaultCultureStringComparer => enUSStringComparer;

    public StringComparer CurrentUICultureStringComparer => enUSStringComparer;

    public void LoadLocalization(CultureInfo culture)
    {
        // Don't load any locale since no translations/ language support needed
    }

    /// <summary>
    /// The stream is neither read nor disposed.
    /// </summary>
    public ITranslationCatalog LoadFromStream(Stream translationSourceStream)
    {
        return translationCatalog;
    }

    public string GetTranslation(string id, string? pluralId, string? context, int? count = null, params object[] values)
    {
        // Example: id "{0} items" with value 3 returns "3 items"; with no values, braces are left
        // alone.
        var formattedId = values.Length == 0 ? id : string.Format(id, values);
        var result = translationCatalog.GetTranslation(formattedId, context, pluralId, count);
        return result;
    }

    public IEnumerable<CultureInfo> GetSupportedCultures()
    {
        yield return enUSCulture;
    }

    public void SetTranslationCatalog(ITranslationCatalog? catalog)
    {
    }
}
