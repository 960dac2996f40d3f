/*
 * Adapts a parsed PO catalog to the translation catalog interface and chooses a singular or plural
 * lookup depending on whether a count is given.
 */
using Karambolo.PO;

namespace Zenranix.Modeler.Internationalization.CustomCatalogs;

public class PoTranslationCatalog : ITranslationCatalog
{
    private readonly POCatalog catalog;

    public PoTranslationCatalog(POCatalog catalog)
    {
        this.catalog = catalog;
    }

    public string GetTranslation(string id, string? contextId = null, string? pluralId = null, int? count = null)
    {
        // A null count uses a key with no plural id; otherwise the count selects the plural form.
        return count == null ?
            catalog.GetTranslation(new POKey(id, null, contextId)) :
            catalog.GetTranslation(new POKey(id, pluralId, contextId), count.Value);
    }
}
