/*
 * Supplies translations from a PO catalog and tracks which UI culture they belong to.
 * LoadLocalization opens the culture's .po file from a Translations folder under the application
 * base directory, or else an embedded en-US resource from the localization source assembly. It
 * parses that file and switches CurrentUICulture only when parsing produced a catalog.
 * GetTranslation checks the plural arguments, asks the catalog, falls back to the singular or
 * plural id when there is no answer, and then applies string.Format with the values. The
 * missing-catalog error is logged once until a catalog is set or parsed again.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Karambolo.PO;
using Zenranix.Modeler.Utility.Logging;
using Zenranix.Modeler.Internationalization.CustomCatalogs;

namespace Zenranix.Modeler.Internationalization;

internal class LocalizationProvider : ILocalizationProvider
{
    private static readonly ILogger logger = LogManagerImpl.GetCurrentClassLoggerImpl();
    /// <summary>
    /// Null until a catalog is loaded or set, and reset to null when LoadLocalization fails to
    /// parse.
    /// </summary>
    private ITranslationCatalog? translationCatalog;
    private bool nullCatalogReported;

    private static readonly CultureInfo defaultCulture = CultureInfo.GetCultureInfo("en-US");

    private static readonly POParserSettings poParserSettings = new()
    {
        SkipComments = true,
        StringDecodingOptions = new POStringDecodingOptions
        {
            KeepKeyStringsPlatformIndependent = true
        }
    };

    public CultureInfo DefaultCulture => defaultCulture;

    public CultureInfo CurrentUICulture { get; private set; } = defaultCulture;

    public StringComparer DefaultCultureStringComparer { get; } =
        StringComparer.Create(defaultCulture, false);

    /// <summary>
    /// Built on each read, so it follows later culture changes.
    /// </summary>
    public StringComparer CurrentUICultureStringComparer =>
        StringComparer.Create(CurrentUICulture, false);

    public void LoadLocalization(CultureInfo culture)
    {
        // When the culture file is missing, the embedded en-US text is used, yet the requested
        // culture still becomes CurrentUICulture once that parse succeeds.
        using var stream = GetTranslationStream(culture.Name);

        translationCatalog = LoadFromStream(stream); // catalog is parsed here
        // On a parse failure the old catalog is already gone and CurrentUICulture stays unchanged.
        if (translationCatalog == null) return;

        CurrentUICulture = culture;
    }

    public void SetTranslationCatalog(ITranslationCatalog? catalog)
    {
        translationCatalog = catalog;
        nullCatalogReported = false;
    }

    private Stream? GetTranslationStream(string cultureCode)
    {
        // To get the correct result, we need to load the .po file from the Studio Pro installation folder.
        try
        {
            var zenranixInstallationDir = GetZenranixInstallDir();
            if (zenranixInstallationDir == null)
            {
                logger.Log(LogLevel.Debug, "Could not determine translation source directory.", null);
                return TryGetEmbeddedResourceStream();
            }

            var targetFile = Path.Combine(zenranixInstallationDir, "Translations", $"{cultureCode}.po");
            return File.Exists(targetFile) ? File.OpenRead(targetFile) : TryGetEmbeddedResourceStream();
        }
        catch (Exception ex)
        {
            logger.Log(LogLevel.Warning, "Could not open translation source stream.", ex);
            return TryGetEmbeddedResourceStream();
        }
    }

    private static string? GetZenranixInstallDir()
    {
        return new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory).FullName;
    }

    private Stream? TryGetEmbeddedResourceStream()
    {
        var localizationTextSourceAssembly = LocalizationSource.GetSourceAssembly();
        var localizationResourceName = $"{localizationTextSourceAssembly.GetName().Name}.Translations.en-US.po"; //Localization of Studio Pro source code, only en-US supported
        // GetManifestResourceStream gives null when the assembly has no such resource.
        return localizationTextSourceAssembly.GetManifestResourceStream(localizationResourceName);
    }

    /// <summary>
    /// Owns the stream and disposes it after parsing. Returns null after logging when parsing
    /// throws ArgumentException or reports failure, listing each diagnostic. On success it clears
    /// the missing-catalog flag but leaves storing the catalog to the caller.
    /// </summary>
    public ITranslationCatalog? LoadFromStream(Stream translationSourceStream)
    {
        POParseResult poParseResult;

        try
        {
            using (translationSourceStream)
                poParseResult = new POParser(poParserSettings).Parse(translationSourceStream);
        }
        catch (ArgumentException exception)
        {
            logger.Log(LogLevel.Error, "Could not parse translation source", exception);
            return null;
        }

        if (!poParseResult.Success)
        {
            var diagnostics = string.Join(Environment.NewLine, poParseResult.Diagnostics.Select(diagnostic => diagnostic.ToString()));
            logger.Log(LogLevel.Error, $"Could not parse translation source{Environment.NewLine}{diagnostics}", null);
            return null;
        }

        nullCatalogReported = false;
        return new PoTranslationCatalog(poParseResult.Catalog);
    }

    public string GetTranslation(string id, string? pluralId, string? context, int? count = null, params object[] values)
    {
        if (id == null) throw new ArgumentNullException(nameof(id), $"Translation Id cannot be null");
        if (id == string.Empty)
            return id;

        // pluralId and count must come together: the XOR of "pluralId empty" and "count present"
        // must be true. Example: "files" with count 2 passes, "files" without a count throws, and
        // count 2 without pluralId throws.
        if (!(string.IsNullOrEmpty(pluralId) ^ count.HasValue))
            throw new ArgumentException("Both pluralId and count must be present");

        var actualCount = count.GetValueOrDefault();
        string FormatLocalizedString(string localizedFormatString)
        {
            return values.Length == 0 ? localizedFormatString : string.Format(localizedFormatString, values);
        }

        string GetSingularOrPluralId()
        {
            // A missing count becomes 0 above, so counts of 0 and 1 fall back to the singular id
            // and only counts above 1 use pluralId.
            if (actualCount <= 1)
                return id;
            if (string.IsNullOrEmpty(pluralId))
                return id;
            return pluralId;
        }

        if (actualCount < 0)
            throw new ArgumentException("Count cannot be negative");

        if (translationCatalog == null && !nullCatalogReported)
        {
            logger.Log(LogLevel.Error, "Translation catalog was not initialized", null);
            nullCatalogReported = true;
        }

        var localizedString = count.HasValue
            ? translationCatalog?.GetTranslation(id, context, pluralId, actualCount)
            : translationCatalog?.GetTranslation(id, context, null);

        // The id is used whenever there is no catalog or the catalog returned null. Example: id
        // "{0} file", plural "{0} files", count 3, values [3] and no catalog give "3 files".
        localizedString ??= GetSingularOrPluralId();

        return FormatLocalizedString(localizedString);
    }

    public IEnumerable<CultureInfo> GetSupportedCultures()
    {
        var zenranixInstallationDir = GetZenranixInstallDir();
        if (zenranixInstallationDir == null)
        {
            logger.Log(LogLevel.Debug, "Could not determine translation source directory.", null);
            return new[] { DefaultCulture };
        }
        try
        {
            // Each .po name keeps only the part after its last dot, so "app.de-DE.po" yields
            // de-DE. Names are sorted, en-US is used when no file exists, and two files for one
            // culture give two entries.
            return Directory.GetFiles(Path.Combine(zenranixInstallationDir, "Translations"),
                    "*.po")
                .Select(Path.GetFileNameWithoutExtension)
                .Select(filename =>
                    filename.Split('.')
                        .Last())
                .Select(CultureInfo.GetCultureInfo)
                .Select(cultureInfo =>
                    cultureInfo.Name)
                .DefaultIfEmpty(DefaultCulture.Name)
                .OrderBy(cultureName => cultureName)
                .Select(cultureName => CultureInfo.GetCultureInfo(cultureName))
                .ToList();
        }
        catch (Exception exception) when (exception is DirectoryNotFoundException or CultureNotFoundException)
        {
            // A missing Translations folder, or a file name that is not a culture, falls back to
            // the default culture alone.
            logger.Log(LogLevel.Warning, "Could not retrieve the list of supported languages", exception);
            return new[] { DefaultCulture };
        }
    }
}
