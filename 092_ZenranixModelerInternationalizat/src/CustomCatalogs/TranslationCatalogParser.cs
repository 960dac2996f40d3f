/*
 * Builds a translation catalog from a file or stream, accepts only the .po extension and wraps the
 * parsed PO catalog in a PoTranslationCatalog. The path overload opens the file, passes its path
 * as the name for the extension check, and disposes the stream after parsing.
 */
using System;
using System.IO;
using Karambolo.PO;

namespace Zenranix.Modeler.Internationalization.CustomCatalogs;

public class TranslationCatalogParser
{
    public ITranslationCatalog Parse(string fileName, Stream translationStream)
    {
        var catalog = ParseCatalog(fileName, translationStream);
        return catalog;
    }

    public ITranslationCatalog Parse(string filePath)
    {
        using var stream = File.OpenRead(filePath);

        return Parse(filePath, stream);
    }

    private ITranslationCatalog ParseCatalog(string fileName, Stream translationStream)
    {
        if (string.IsNullOrEmpty(fileName))
        {
            throw new ArgumentException(nameof(fileName));
        }

        // The extension is lower-cased first, so "de.PO" is also accepted; any other extension
        // throws.
        var extension = Path.GetExtension(fileName).ToLower();

        if (extension == ".po")
        {
            return ParsePoFile(translationStream);
        }

        throw new InvalidOperationException($"translation catalog extension '{extension}' is unknown.");
    }

    private ITranslationCatalog ParsePoFile(Stream translationStream)
    {
        var parser = new POParser(new POParserSettings { SkipComments = true, StringDecodingOptions = new POStringDecodingOptions { KeepKeyStringsPlatformIndependent = true, } });

        POParseResult poResult = parser.Parse(translationStream);
        if (!poResult.Success)
        {
            // A PO file that fails to parse gives an empty catalog, not an error.
            return new PoTranslationCatalog(new POCatalog());
        }

        return new PoTranslationCatalog(poResult.Catalog);
    }
}
